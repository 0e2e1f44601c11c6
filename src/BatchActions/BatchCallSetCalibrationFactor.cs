/*
 * Batch action calling SetCalibFactorsAllChannels on each meter, with justLog left at its default
 * of false.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions
{
	public class BatchCallSetCalibrationFactor : BatchCall
	{
		public override void DoSingleAction(IMeter meter)
		{
			meter.SetCalibFactorsAllChannels();
		}
	}
}
