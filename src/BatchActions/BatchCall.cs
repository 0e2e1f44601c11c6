/*
 * Base for batch actions: RunAction starts DoSingleAction for each meter as its own task and waits
 * for all of them.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.WaterMeterCore.BatchActions;

using System.Collections.Generic;
using System.Threading.Tasks;

public abstract class BatchCall
{
    public abstract void DoSingleAction(IMeter meter);

    public void RunAction(IEnumerable<IMeter> meters)
    {
        List<Task> tasks = [];

        foreach (var meter in meters)
        {
            tasks.Add( 
                Task.Factory.StartNew(() => DoSingleAction(meter)));
        }

        // Blocks the caller until every task ends; if any meter threw, WaitAll rethrows the
        // failures together as an AggregateException.
        Task.WaitAll(tasks.ToArray());
    }
}
