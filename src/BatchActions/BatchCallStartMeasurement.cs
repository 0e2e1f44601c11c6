/*
 * Batch action calling StartMeasurement, which stays reachable from .NET although IMeter hides it
 * from COM.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallStartMeasurement : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.StartMeasurement();
		}
	}
}
