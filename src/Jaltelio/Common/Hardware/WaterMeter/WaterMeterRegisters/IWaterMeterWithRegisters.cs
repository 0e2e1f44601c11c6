namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterRegisters
{
	/// <summary>
	/// A meter whose type has a register configuration, loaded once per type by MeterBatch.
	/// </summary>
	public interface IWaterMeterWithRegisters
	{
		/// <summary>
		/// Loads the register configuration of this meter type from the given folder.
		/// </summary>
		void LoadConfiguration(string sourceLocation);
	}
}
