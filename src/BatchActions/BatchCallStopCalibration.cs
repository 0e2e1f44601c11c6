/*
 * Batch action that calls StopCalibration on every meter it runs over.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallStopCalibration : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.StopCalibration();
		}
	}
}
