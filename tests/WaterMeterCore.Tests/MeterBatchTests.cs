using System;
using System.IO;
using System.Linq;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Stubs;
using Xunit;

namespace WaterMeterCore.Tests
{
	public class MeterBatchTests
	{
		/// <summary>
		/// A stand-in whose Login throws, for the batch's error path.
		/// </summary>
		private class FailingLoginMeter(int slot) : StandInMeter(slot, "failing")
		{
			protected override void Record(string name = "")
			{
				base.Record(name);
				// base.Record runs first, so Login is recorded on this meter before the throw,
				// which the failure test relies on.
				if (name == nameof(Login)) throw new InvalidOperationException("login failed");
			}
		}

		/// <summary>
		/// A second meter type, for configuration loaded once per type.
		/// </summary>
		private class OtherTypeMeter(int slot) : StandInMeter(slot, "other");

		private static MeterBatch NewBatch(params StandInMeter[] meters)
		{
			var batch = new MeterBatch("config-folder");
			foreach (var meter in meters) batch.AddMeter(meter);
			return batch;
		}

		private static StandInMeter[] Meters(params int[] slots) =>
			slots.Select(slot => new StandInMeter(slot, $"SN-{slot}")).ToArray();

		[Fact]
		public void SetUpConnectsEachMeterAndAnswersQueries()
		{
			var meters = Meters(3, 1, 2);
			var batch = NewBatch(meters);

			Assert.All(meters, m => Assert.Contains(nameof(IMeter.ConnectMeter), m.Calls));
			Assert.Equal("config-folder", meters[0].ConfigurationLocation);
			// Slots come back in insertion order, not sorted, and GetMeter returns the same
			// instance, or null for an unknown slot.
			Assert.Equal([3, 1, 2], batch.GetCurrentMeterSlots());
			Assert.Equal(meters, batch.GetCurrentMeter());
			Assert.Same(meters[2], batch.GetMeter(2));
			Assert.Null(batch.GetMeter(9));

			var empty = new MeterBatch();
			Assert.Empty(empty.GetCurrentMeter());
			Assert.Empty(empty.GetCurrentMeterSlots());
			var meter = new StandInMeter(1, "SN-1");
			empty.AddMeter(meter);
			// Without a folder argument, the configuration location falls back to the directory of
			// the assembly holding MeterBatch.
			Assert.Equal(Path.GetDirectoryName(typeof(MeterBatch).Assembly.Location), meter.ConfigurationLocation);
		}

		[Fact]
		public void ConfigurationLoadsOnceForEachMeterType()
		{
			var meters = new[] { new StandInMeter(1, "SN-1"), new StandInMeter(2, "SN-2"), new OtherTypeMeter(3) };
			NewBatch(meters);

			Assert.Equal("config-folder", meters[0].ConfigurationLocation);
			// The second meter has the same type as the first, so it gets no LoadConfiguration
			// call; the third, of another type, gets its own load.
			Assert.DoesNotContain(nameof(StandInMeter.LoadConfiguration), meters[1].Calls);
			Assert.Equal("config-folder", meters[2].ConfigurationLocation);
		}

		[Theory]
		[InlineData(nameof(MeterBatch.MetersLogin), nameof(IMeter.Login))]
		[InlineData(nameof(MeterBatch.MetersInit), nameof(IMeter.ConnectMeter))]
		[InlineData(nameof(MeterBatch.MetersInitCalibration), nameof(IMeter.InitCalibration))]
		[InlineData(nameof(MeterBatch.MetersStartCalibration), nameof(IMeter.StartCalibration))]
		[InlineData(nameof(MeterBatch.MetersStopCalibration), nameof(IMeter.StopCalibration))]
		[InlineData(nameof(MeterBatch.MetersSaveCalculatedCalibration), nameof(IMeter.SetCalibFactorsAllChannels))]
		[InlineData(nameof(MeterBatch.MetersInitMeasurement), nameof(IMeter.InitMeasurement))]
		[InlineData(nameof(MeterBatch.MetersStartMeasurement), nameof(IMeter.StartMeasurement))]
		[InlineData(nameof(MeterBatch.MetersStopMeasurement), nameof(IMeter.StopMeasurement))]
		public void EachStepReachesEveryMeterWithItsOwnCall(string step, string expectedCall)
		{
			var meters = Meters(1, 2, 3);
			var batch = NewBatch(meters);
			// Adding already recorded ConnectMeter, so clearing leaves only the step's own call;
			// for MetersInit the expected ConnectMeter is that fresh call.
			foreach (var meter in meters) meter.Calls.Clear();

			// The step is found by name through reflection, so renaming a MeterBatch method breaks
			// its InlineData row only at run time.
			typeof(MeterBatch).GetMethod(step)!.Invoke(batch, null);

			Assert.All(meters, m => Assert.Equal([expectedCall], m.Calls));
		}

		[Fact]
		public void RemovalDisposesOnlyThatMeterAndDisposeEmptiesTheBatch()
		{
			var meters = Meters(1, 2, 3);
			var batch = NewBatch(meters);

			batch.RemoveMeter(meters[1]);
			// Removing null raises no exception and leaves the other slots untouched.
			batch.RemoveMeter(null!);

			Assert.Equal([1, 3], batch.GetCurrentMeterSlots());
			Assert.Contains(nameof(IMeter.DisposeMeter), meters[1].Calls);
			Assert.DoesNotContain(nameof(IMeter.DisposeMeter), meters[0].Calls);

			batch.Dispose();

			Assert.Empty(batch.ListOfMeters);
			// The removed meter still has exactly one DisposeMeter call, so Dispose disposes only
			// meters still in the batch.
			Assert.All(meters, m => Assert.Single(m.Calls, nameof(IMeter.DisposeMeter)));
		}

		[Fact]
		public void DisposeTestBenchShutsDownEveryMeterAndKeepsThem()
		{
			var meters = Meters(1, 2, 3);
			var batch = NewBatch(meters);

			batch.DisposeTestBench();

			Assert.All(meters, m => Assert.Equal(nameof(IMeter.TestBenchDispose), m.Calls.Last()));
			Assert.Equal(meters, batch.GetCurrentMeter());
		}

		[Fact]
		public void OneFailingMeterGivesAggregateExceptionAfterTheOthersGotTheCall()
		{
			var meters = new[] { new StandInMeter(1, "SN-1"), new FailingLoginMeter(2), new StandInMeter(3, "SN-3") };
			var batch = NewBatch(meters);

			// The error surfaces after every meter was called, wrapping one inner exception, and
			// the meters on both sides of the failing one still logged in.
			var error = Assert.Throws<AggregateException>(batch.MetersLogin);

			Assert.IsType<InvalidOperationException>(Assert.Single(error.InnerExceptions));
			Assert.All(meters, m => Assert.Contains(nameof(IMeter.Login), m.Calls));
		}

		[Fact]
		public void EveryBatchWritesToTheOneMeterBatchLog()
		{
			NewBatch(new StandInMeter(4711, "SN-4711"));
			NewBatch(new StandInMeter(4712, "SN-4712"));
			// Flushing pushes buffered entries to the file before reading, and ReadWrite sharing
			// lets it open while the logger may still hold it.
			NLog.LogManager.Flush();

			using var stream = new FileStream(Path.Combine(AppContext.BaseDirectory, "MeterBatch.log"),
				FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			var log = new StreamReader(stream).ReadToEnd();

			Assert.Contains("Slot:4711 - Meter assigned to batch", log);
			Assert.Contains("Slot:4712 - Meter assigned to batch", log);
		}
	}
}
