using System;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Consts {
    /// <summary>
    /// Defines the error state of the WMC.
    /// </summary>
    [Flags]
	public enum ErrorState {
        /// <summary>
        /// Indicates, that WMC is in normal state (no errors).
        /// </summary>
		None = 0x00,
        /// <summary>
        /// WMC is not initialized.
        /// </summary>
		InitFailed = 0x01, 
        /// <summary>
        /// Indicates, that measurement failed.
        /// </summary>
        MeasurementFailed = 0x02,
        /// <summary>
        /// The com error request port
        /// </summary>
        ComErrorRequestPort = 0x04, // could not send request to request-port
        /// <summary>
        /// The com error led
        /// </summary>
        ComErrorLed = 0x08, // read communication error with led
        /// <summary>
        /// Indicates, that reading pulses from meter controller failed.
        /// </summary>
		ComErrorPulse = 0x10,
		/// <summary>
		/// Reference flow error bit; as a single bit it can be combined with the other flags, so
		/// test it with HasFlag or a mask rather than equality.
		/// </summary>
		ErrorQRef = 0x20,
		/// <summary>
		/// Calibration failure bit, kept apart from CalibrationOutOfRange so callers can tell a
		/// failed run from a result outside limits.
		/// </summary>
		CalibrationFailed = 0x40,
        /// <summary>
        /// Highest single-byte bit; FatalError needs a ninth bit, so storing these flags in a byte
        /// would drop it.
        /// </summary>
        CalibrationOutOfRange = 0x80,
        /// <summary>
        /// Indicates fatal WMC error.
        /// </summary>
        FatalError = 0x100
    }
}
