/*
 * Batch action that calls StopMeasurement on every meter it runs over.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallStopMeasurement : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.StopMeasurement();
		}
	}
}
