/*
 * Batch action calling StartCalibration, which stays reachable from .NET although IMeter hides it
 * from COM.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallStartCalibration : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.StartCalibration();
		}
	}
}
