// Stand-in for a water meter on the test bench. A meter is a device and is not rebuilt here: this
// plain stand-in only records the name of each member called on it, in order, so the example and
// the tests can see what MeterBatch asked of each meter. Nothing in src/ uses it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterRegisters;
using Jaltelio.Common.Metrology.Measurements;
using Jaltelio.Common.Metrology.Measurements.Consts;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Stubs
{
	/// <summary>
	/// Stand-in meter: records each call, answers plainly and raises no event.
	/// </summary>
	public class StandInMeter : IMeter, IWaterMeterWithRegisters
	{
#pragma warning disable CS0067 // the stand-in raises no event
		public event EventHandler? OnProcessStatusChanged;
		public event EventHandler? OnErrorStatusChanged;
		public event EventHandler? OnInitCompleted;
		public event EventHandler? OnMeasurementInitCompleted;
		public event EventHandler? OnMeasurementCompleted;
		public event EventHandler? OnCalibInitCompleted;
		public event EventHandler? OnCalibCompleted;
		public event EventHandler? OnDisposeCompleted;
#pragma warning restore CS0067

		private DisplayCodes _lastProcessState;

		public StandInMeter(int slot, string serialNumber)
		{
			Slot = slot;
			SerialNumber = serialNumber;
		}

		/// <summary>
		/// Names of the members called on this meter, in order.
		/// </summary>
		public List<string> Calls { get; } = new();

		/// <summary>
		/// The folder LoadConfiguration got, or null before it is called.
		/// </summary>
		public string? ConfigurationLocation { get; private set; }

		public string SerialNumber { get; set; }
		public ProcessState ProcessStatus { get; }
		public int Slot { get; set; }
		public int IntermediateUpdateTimeS { get; set; }
		public bool SkipPreparationForTestBench { get; set; }
		public string CurrentActionText { get; set; } = "";

		/// <summary>
		/// Every recorded call passes here; batch steps run on several threads at once.
		/// </summary>
		protected virtual void Record([CallerMemberName] string name = "")
		{
			lock (Calls) Calls.Add(name);
		}

		public void LoadConfiguration(string sourceLocation)
		{
			Record();
			ConfigurationLocation = sourceLocation;
		}

		public string GetPcbId() { Record(); return SerialNumber; }
		public void ConnectMeter() => Record();
		public void SetupFromConfigFile(int slot, bool ignoreCorruptedData = true,
			bool useRequest = true, bool useStreaming = true) => Record();
		public bool Logout() { Record(); return true; }
		public bool Login() { Record(); return true; }
		public bool Login(string password, bool runImmediately = true, bool skipReadMeterFwAndAssignRegisters = false)
		{
			Record();
			return true;
		}
		public void InitMeasurement() => Record();
		public void StartMeasurement() => Record();
		public void StopMeasurement() => Record();
		public MeasurementResults GetMainMeasurementResult(double? refVolume, double? refTimeS,
			bool intermediateMeasurement = false, MeasurementDirection dir = MeasurementDirection.Forward)
		{
			Record();
			return new MeasurementResults();
		}
		public List<MeasurementResults> GetAllMeasurementResults(double? refVolume, double? refTimeS,
			bool intermediateMeasurement = false, int? channel = null,
			MeasurementDirection dir = MeasurementDirection.Forward)
		{
			Record();
			return [new MeasurementResults()];
		}
		public MeasurementStates GetMeasurementState(int? onlyChannelNr = null) { Record(); return new MeasurementStates(); }
		public bool RequestIntermediateMeasurementState(int? onlyChannelNr = null) { Record(); return true; }
		public void InitCalibration() => Record();
		public void StartCalibration() => Record();
		public void StopCalibration() => Record();
		public MeasurementStates GetCalibrationState() { Record(); return new MeasurementStates(); }
		public void BuildAndCheckCalibFactorsAllChannels(double refVolumeCm, double? refTimeS = null,
			double reqDeviationPercent = 0, double maxCalibFactorTolerancePercent = 0) => Record();
		public void SetCalibFactorsAllChannels(bool justLog = false) => Record();
		public void SetLcdText(bool release, byte[] textInHex) => Record();
		public void SetProcessState(DisplayCodes newState, bool webRequest = true)
		{
			Record();
			_lastProcessState = newState;
		}
		public DisplayCodes GetLastProcessState() { Record(); return _lastProcessState; }
		public void WriteLog(string text) => Record();
		public void LogRawData(bool on) => Record();
		public bool CheckStateAfterMeasurement() { Record(); return true; }
		public void DisposeMeter() => Record();
		public void TestBenchDispose() => Record();
		public void Dispose() => Record();
	}
}
