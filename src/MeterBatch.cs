/*
 * Keeps an ordered list of meters and drives them as a group for COM and .NET callers. AddMeter
 * loads register configuration once for each concrete meter type, appends the meter and connects
 * it. Each Meters method then builds a BatchCall subclass and runs its action on all listed meters
 * in parallel, returning only when every meter has finished. Removal and disposal call
 * DisposeMeter on each meter before dropping it from the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions;
using System.Reflection;
using System.Runtime.InteropServices;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterRegisters;
using Jaltelio.Common.Utils.Logging;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore
{
	/// <summary>
	/// COM dispatch contract for the batch; MeterBatch also exposes ListOfMeters and
	/// DisposeTestBench, which are outside this interface.
	/// </summary>
	[ComVisible(true)]
	[Guid("3E6F2741-00D3-42FC-9F86-09065D03E35B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMeterBatch : IDisposable
	{
		void AddMeter(IMeter meterToAdd);
		void RemoveMeter(IMeter meterToRemove);
		IMeter GetMeter(int slot);
		void RemoveAllMeters();
		IMeter[] GetCurrentMeter();
		int[] GetCurrentMeterSlots();
		void MetersLogin();
		void MetersInit();
		void MetersInitCalibration();
		void MetersInitMeasurement();
		void MetersSaveCalculatedCalibration();
		void MetersStartCalibration();
		void MetersStartMeasurement();
		void MetersStopCalibration();
		void MetersStopMeasurement();
	}

	/// <summary>
	/// With ClassInterfaceType.None, COM clients reach the class only through its declared
	/// interfaces, not through a generated class interface.
	/// </summary>
	[ComVisible(true)]
	[Guid("CC3D4FEF-3EA6-47B2-9916-6F9AD4AE1F4B")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(IMeterBatch))]
	public class MeterBatch : IMeterBatch
	{
		#region Variable

		private readonly NLog.ILogger _logger;
		private readonly string _sourceLocation;
		/// <summary>
		/// Holds one entry per concrete meter type already configured, and serves only to decide
		/// whether a new meter's type still needs LoadConfiguration.
		/// </summary>
		private readonly List<MeterTypeRegisters> _meterTypeRegistersCollection = new();

		/// <summary>
		/// Meters in insertion order; every batch action and lookup walks this list. ListOfMeters
		/// returns this same instance, so changes made through it alter the batch.
		/// </summary>
		private readonly List<IMeter> _listOfMeters = new();

		#endregion Variable

		#region Main

		/// <summary>
		/// When sourceLocation is empty, AddMeterTypeToBatch falls back to the executing assembly's
		/// folder to load configuration.
		/// </summary>
		public MeterBatch(string sourceLocation = "")
		{
			_sourceLocation = sourceLocation;
			_logger = NLogHelper.CreateOrGetLogger("MeterBatch");
			_logger.Info("Meter batch created");
		}

		#endregion Main

		#region Properties

		public List<IMeter> ListOfMeters => _listOfMeters;

		#endregion Properties

		#region VirtualMeter function

		/// <summary>
		/// Method to transfer an already connected or created meter to the batch, after this is done, the
		/// batch assumes its the owner of the meter, so batch execute reset(), connect(), dispose etc.
		/// </summary>
		/// <param name="meterToAdd">Active and configured meter in one of our meter classes.</param>
		public void AddMeter(IMeter meterToAdd)
		{
			_logger.Info($"Slot:{meterToAdd.Slot} - Meter assigned to batch");
			// Only meters that also implement IWaterMeterWithRegisters take part in per-type
			// configuration; any other meter is added without it.
			if (meterToAdd is IWaterMeterWithRegisters mr)
			{
				AddMeterTypeToBatch(mr);
			}

			// The meter is listed before ConnectMeter runs, so if connecting throws, it stays in
			// the batch unconnected.
			_listOfMeters.Add(meterToAdd);
			meterToAdd.ConnectMeter();
		}

		private void AddMeterTypeToBatch(IWaterMeterWithRegisters meterToAdd)
		{
			// Only the first meter of each type loads that type's configuration.
			if (!_meterTypeRegistersCollection.Any(mtr => mtr.MeterType == meterToAdd.GetType()))
			{
				// The type is recorded before LoadConfiguration runs, so if loading throws, later
				// meters of that type skip loading.
				_meterTypeRegistersCollection.Add(new MeterTypeRegisters(meterToAdd.GetType()));
				// Path.Combine with a single argument returns it unchanged, so the fallback is
				// just the folder of the assembly running this code.
				meterToAdd.LoadConfiguration(!string.IsNullOrEmpty(_sourceLocation)
					? _sourceLocation
					: Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
			}
		}

		/// <summary>
		/// returns list of all meters connected
		/// </summary>
		public IMeter[] GetCurrentMeter()
		{
			// Returns a copy, so changing the array does not change the batch; an empty batch
			// gives an empty array.
			if (_listOfMeters is null || _listOfMeters.Count == 0)
				return Array.Empty<IMeter>();

			return _listOfMeters.ToArray();
		}

		/// <summary>
		/// Returns an array of meter slots
		/// </summary>
		public int[] GetCurrentMeterSlots()
		{
			if (_listOfMeters is null || _listOfMeters.Count == 0)
				return Array.Empty<int>();

			// Slots follow list order: meters added in slots 3 and then 1 give [3, 1], and
			// duplicate slots are kept.
			var currentMeterSlots = new int[_listOfMeters.Count];
			for (var i = 0; i < _listOfMeters.Count; i++) currentMeterSlots[i] = _listOfMeters[i].Slot;

			return currentMeterSlots;
		}

		/// <summary>
		/// Remove meter from the current batch
		/// </summary>
		public void RemoveMeter(IMeter meterToRemove)
		{
			// The meter is disposed first and then removed. A null meter is skipped by the null
			// check and Remove(null) returns false, while a meter that is not in the list still
			// gets disposed.
			meterToRemove?.DisposeMeter();

			_listOfMeters.Remove(meterToRemove);
			_logger.Info($"Slot:{meterToRemove?.Slot} - Meter removed from batch");
		}


		#endregion VirtualMeter function

		#region Batch functions

		/// <summary>
		/// Every batch method is synchronous: it returns only after the action has finished on all
		/// meters, and an exception from any meter surfaces as an AggregateException.
		/// </summary>
		public void MetersLogin()
		{
			_logger.Info("Batch call Login to all meters");
			BatchCallLogin action = new();
			action.RunAction(ListOfMeters);
		}

		/// <summary>
		/// Calls ConnectMeter on every meter again, although AddMeter already connected each meter
		/// once when adding it.
		/// </summary>
		public void MetersInit()
		{
			_logger.Info("Batch call to init  all meters");
			BatchCallConnectMeter action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersInitCalibration()
		{
			_logger.Info("Batch call to init calibration all meters");
			BatchCallInitCalibration action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersInitMeasurement()
		{
			_logger.Info("Batch call to init measurement all meters");
			BatchCallInitMeasurement action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersSaveCalculatedCalibration()
		{
			_logger.Info("Batch call to save calculated calibration on all meters");
			BatchCallSetCalibrationFactor action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersStartCalibration()
		{
			_logger.Info("Batch call to start calibration on all meters");
			BatchCallStartCalibration action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersStartMeasurement()
		{
			_logger.Info("Batch call to start measurement on all meters");
			BatchCallStartMeasurement action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersStopCalibration()
		{
			_logger.Info("Batch call to stop calibration on all meters");
			BatchCallStopCalibration action = new();
			action.RunAction(ListOfMeters);
		}

		public void MetersStopMeasurement()
		{
			_logger.Info("Batch call to stop measurement on all meters");
			BatchCallStopMeasurement action = new();
			action.RunAction(ListOfMeters);
		}

		#endregion Batch functions

		public IMeter GetMeter(int slot)
		{
			// Returns the first meter in list order whose Slot matches, or null when none does.
			return ListOfMeters.Find(f => f.Slot == slot);
		}

		public void RemoveAllMeters()
		{
			try
			{
				// If a meter's DisposeMeter throws, the loop stops and Clear is skipped, so every
				// meter stays listed, including those already disposed; the error is only logged.
				foreach (var meter in ListOfMeters)
				{
					_logger.Info($"Slot:{meter.Slot} - Meter disposed");
					meter.DisposeMeter();
				}

				ListOfMeters.Clear();
			}
			catch (Exception e)
			{
				_logger.Error(e, $"Error on RemoveAllMeters, prop. not all comports are closed");
			}
		}

		#region IDisposable

		/// <summary>
		/// Runs RemoveAllMeters and then forces a garbage collection; any exception is logged and
		/// not rethrown.
		/// </summary>
		public void Dispose()
		{
			try
			{
				_logger.Info("Dispose batch");
				RemoveAllMeters();
				GC.Collect();
			}
			catch (Exception e)
			{
				_logger.Error(e, $"Error on batch disposing, possible comport error");
			}
		}

		/// <summary>
		/// Runs the test-bench shutdown on all meters to turn the LED off; it neither disposes nor
		/// removes them.
		/// </summary>
		public void DisposeTestBench()
		{
			_logger.Info("Dispose batch make sure green LED is off");
			BatchCallTestBenchDispose action = new();
			action.RunAction(ListOfMeters);
		}

		#endregion IDisposable
	}
}
