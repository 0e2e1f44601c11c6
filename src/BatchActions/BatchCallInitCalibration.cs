/*
 * Batch action that calls InitCalibration on every meter it runs over.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallInitCalibration : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.InitCalibration();
		}
	}
}
