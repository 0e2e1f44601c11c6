/*
 * Declares a COM dispatch interface for meter event notifications, repeating seven of IMeter's
 * events, all except OnDisposeCompleted, each a plain EventHandler with no typed arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;

[ComVisible(true)]
[Guid("205F5E52-8929-4C69-B270-1B57FC3F5A92")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface IMeterEvents
{
	event EventHandler? OnProcessStatusChanged;

	event EventHandler? OnErrorStatusChanged;

	event EventHandler? OnInitCompleted;

	event EventHandler? OnMeasurementInitCompleted;

	event EventHandler? OnMeasurementCompleted;

	event EventHandler? OnCalibInitCompleted;

	event EventHandler? OnCalibCompleted;
}
