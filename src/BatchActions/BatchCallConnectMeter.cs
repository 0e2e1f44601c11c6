/*
 * Batch action that calls ConnectMeter on every meter it runs over.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallConnectMeter : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.ConnectMeter();
		}
	}
}
