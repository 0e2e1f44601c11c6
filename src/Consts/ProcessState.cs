namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts
{
	/// <summary>
	/// Process state a meter reports through IMeter.ProcessStatus.
	/// </summary>
	public enum ProcessState
	{
	}
}
