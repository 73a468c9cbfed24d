// Printer stand-in: the program entry; starts the stand-in with the settings and runs until Ctrl+C.
using System;
using System.Threading;

namespace Norvirex.StandIn
{
    /// <summary>
    /// Runs the printer stand-in from the command line.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (PrinterStandIn standIn = new PrinterStandIn())
            using (ManualResetEventSlim stop = new ManualResetEventSlim())
            {
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                standIn.Start();
                Console.WriteLine($"Printer stand-in on {standIn.Address}: SNMP UDP {PrinterStandIn.SnmpPort}, "
                    + $"PJL TCP {PrinterStandIn.PjlPort}, data {standIn.DataFile}. Ctrl+C stops it.");
                stop.Wait();
            }
        }
    }
}
