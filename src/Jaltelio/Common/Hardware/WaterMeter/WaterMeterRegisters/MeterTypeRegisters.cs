using System;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterRegisters
{
	/// <summary>
	/// Marks a meter type whose register configuration a batch has loaded.
	/// </summary>
	public class MeterTypeRegisters
	{
		public MeterTypeRegisters(Type meterType)
		{
			MeterType = meterType;
		}

		public Type MeterType { get; }
	}
}
