/*
 * Batch action calling the parameterless Login on each meter and ignoring its bool result.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallLogin : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.Login();
		}
	}
}
