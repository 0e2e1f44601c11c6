namespace Jaltelio.Common.Metrology.Measurements
{
	/// <summary>
	/// State of a running measurement or calibration, as IMeter reports it.
	/// </summary>
	public class MeasurementStates
	{
	}
}
