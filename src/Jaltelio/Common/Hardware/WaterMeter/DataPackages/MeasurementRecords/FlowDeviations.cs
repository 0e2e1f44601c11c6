/*
 * Plain record pairing a required flow and time with measured Ref and Dut flows and times, without
 * validation.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.DataPackages.MeasurementRecords;

public class FlowDeviations
{
    public double RequierdFlowQmPerH { get; set; }
    public double RequierdTimeS { get; set; }
    public double MeasuredRefFlowQmPerH { get; set; }
    public double RefTimeS { get; set; }
    public double MeasuredDutFlowQmPerH { get; set; }
    public double DutTimeS { get; set; }
}
