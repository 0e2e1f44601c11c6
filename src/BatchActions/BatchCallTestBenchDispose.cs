/*
 * Batch action calling TestBenchDispose on each meter; MeterBatch.DisposeTestBench runs it.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallTestBenchDispose : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.TestBenchDispose();
		}
	}
}
