/*
 * Declares the late-bound COM contract for one water meter: connection and login, measurement and
 * calibration runs with their result and state queries, process codes and LCD text, logging and
 * disposal. MeterBatch drives it by calling ConnectMeter when a meter is added, then the BatchCall
 * actions for group steps, and DisposeMeter when a meter is removed. The completion and status
 * events let callers follow progress without polling.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts;
using Jaltelio.Common.Metrology.Measurements;
using Jaltelio.Common.Metrology.Measurements.Consts;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore
{
	/// <summary>
	/// A dispatch-only interface, so COM clients bind members by name at run time; the fixed GUID
	/// is how they identify it.
	/// </summary>
	[ComVisible(true)]
	[Guid("7BD20046-DF8C-44A6-8F6B-687FAA26FA71")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IMeter : IDisposable
	{
		event EventHandler? OnProcessStatusChanged;

		event EventHandler? OnErrorStatusChanged;

		event EventHandler? OnInitCompleted;

		event EventHandler? OnMeasurementInitCompleted;

		event EventHandler? OnMeasurementCompleted;

		event EventHandler? OnCalibInitCompleted;

		event EventHandler? OnCalibCompleted;

		/// <summary>
		/// This event is declared here but is absent from IMeterEvents.
		/// </summary>
		event EventHandler? OnDisposeCompleted;

		string SerialNumber { get; set; }

		ProcessState ProcessStatus { get; }

		int Slot { get; set; }
		int IntermediateUpdateTimeS { get; set; }
		bool SkipPreparationForTestBench { get; set; }
		string CurrentActionText { get; set; }

		string GetPcbId();

		void ConnectMeter();

		/// <summary>
		/// With only a slot given, corrupted data is ignored and both request and streaming modes
		/// are on.
		/// </summary>
		void SetupFromConfigFile(int slot, bool ignoreCorruptedData = true,
			bool useRequest = true, bool useStreaming = true);

		bool Logout();

		bool Login();

		bool Login(string password, bool runImmediately = true, bool skipReadMeterFwAndAssignRegisters = false);

		void InitMeasurement();

		/// <summary>
		/// Hidden from COM clients; .NET code reaches it directly or through
		/// BatchCallStartMeasurement.
		/// </summary>
		[ComVisible(false)]
		void StartMeasurement();

		void StopMeasurement();

		MeasurementResults GetMainMeasurementResult(double? refVolume,
			double? refTimeS, bool intermediateMeasurement = false,
			MeasurementDirection dir = MeasurementDirection.Forward);

		List<MeasurementResults> GetAllMeasurementResults(double? refVolume,
			double? refTimeS, bool intermediateMeasurement = false, int? channel = null,
			MeasurementDirection dir = MeasurementDirection.Forward);

		MeasurementStates GetMeasurementState(int? onlyChannelNr = null);

		bool RequestIntermediateMeasurementState(int? onlyChannelNr = null);

		void InitCalibration();

		[ComVisible(false)]
		void StartCalibration();

		void StopCalibration();

		MeasurementStates GetCalibrationState();

		void BuildAndCheckCalibFactorsAllChannels(double refVolumeCm,
			double? refTimeS = null, double reqDeviationPercent = 0, double maxCalibFactorTolerancePercent = 0);

		void SetCalibFactorsAllChannels(bool justLog = false);

		void SetLcdText(bool release, byte[] textInHex);

		void SetProcessState(DisplayCodes newState, bool webRequest = true);

		DisplayCodes GetLastProcessState();


		void WriteLog(string text);

		void LogRawData(bool on);
		bool CheckStateAfterMeasurement();
		void DisposeMeter();
		void TestBenchDispose();
	}
}
