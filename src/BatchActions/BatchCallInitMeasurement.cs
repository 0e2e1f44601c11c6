/*
 * Batch action that calls InitMeasurement on every meter it runs over.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallInitMeasurement : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.InitMeasurement();
		}
	}
}
