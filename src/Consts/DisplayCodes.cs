/*
 * Process codes for a meter, each packing a low byte plus a high byte times 256; for example
 * PickingFailed = 119 + 255 * 256 = 65399. Every failed variant shares high byte 255, and
 * PressureTestedPending = 17 has high byte 0.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts
{
	public enum DisplayCodes
	{
		None = 0 + 0 * 256,
		Error = 255 + 255 * 256,
		PickingStarted = 119 * 256,
		PickingTested = 119 + 119 * 256,
		PickingFailed = 119 + 255 * 256,
		PressureTested = 17 + 17 * 256,
		PressureTestedFailed = 17 + 255 * 256,
		PressureTestedPending = 17 * 1,
		Mounted = 34 + 34 * 256,
		ZeroFlow = 51 + 51 * 256,
		ZeroFlowFailed = 51 + 255 * 256,
		FlowCalibrated = 68 + 68 * 256,
		FlowCalibrationOurOfRange = 68 + 255 * 256,
		FlowTested = 85 + 85 * 256,
		FlowTestFailed = 85 + 255 * 256,
		FinalTestFailed = 102 + 255 * 256,
		FwUpdateActive = 136 + 136 * 256,
		FwUpdateFailed = 136 + 255 * 256,
		FwUpToDate = 153 + 153 * 256,
	}
}
