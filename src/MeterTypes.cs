namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore
{
	/// <summary>
	/// The meter families this code can identify.
	/// </summary>
	public enum MeterTypes
	{
		Cordonel,
		MagFlux,
		eRegister,
	}
}
