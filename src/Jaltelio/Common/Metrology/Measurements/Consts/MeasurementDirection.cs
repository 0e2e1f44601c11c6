namespace Jaltelio.Common.Metrology.Measurements.Consts
{
	/// <summary>
	/// Flow direction a measurement result is asked for.
	/// </summary>
	public enum MeasurementDirection
	{
		Forward,
	}
}
