// Does NAnt's part for the time-keeper task: sets its attributes from the arguments, as NAnt would
// from the build file, and runs it.
using System;
using Brarito.NAnt.TimeKeeper.Tasks;

namespace TimeKeeperExample
{
    public static class Program
    {
        // TimeKeeperExample.exe URL TIMEOUT KIOSKID
        public static void Main(string[] args)
        {
            TimeKeeperTask task = new TimeKeeperTask();
            // Fewer than three arguments throw IndexOutOfRangeException, and a non-numeric TIMEOUT
            // or KIOSKID throws FormatException, before Execute runs.
            task.URL = args[0];
            task.TimeOut = Int32.Parse(args[1]);
            task.KioskId = Int64.Parse(args[2]);
            task.Execute();
        }
    }
}
