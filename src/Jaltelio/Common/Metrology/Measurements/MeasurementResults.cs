namespace Jaltelio.Common.Metrology.Measurements
{
	/// <summary>
	/// Result of one measurement, as IMeter's measurement calls hand it back.
	/// </summary>
	public class MeasurementResults
	{
	}
}
