// The bench program's part: hand stand-in meters to a batch and run every step on them.
using System;
using System.Linq;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore;
using Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.Stubs;

var meters = args.Select(int.Parse).Select(slot => new StandInMeter(slot, $"SN-{slot}")).ToList();

using (var batch = new MeterBatch())
{
	// Adding a meter already connects it, so ConnectMeter is in each meter's calls before the
	// first step below.
	meters.ForEach(batch.AddMeter);

	batch.MetersLogin();
	batch.MetersInit();
	batch.MetersInitCalibration();
	batch.MetersStartCalibration();
	batch.MetersStopCalibration();
	batch.MetersSaveCalculatedCalibration();
	batch.MetersInitMeasurement();
	batch.MetersStartMeasurement();
	batch.MetersStopMeasurement();
	batch.DisposeTestBench();

	// Slots print in the order the meters were added.
	Console.WriteLine($"Slots: {string.Join(" ", batch.GetCurrentMeterSlots())}");
	foreach (var meter in meters)
		Console.WriteLine($"Slot {meter.Slot}: {string.Join(", ", meter.Calls)}");
}
