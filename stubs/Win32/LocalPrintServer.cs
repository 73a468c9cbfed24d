// Stand-in for System.Printing.LocalPrintServer (WPF System.Printing, Windows only): only the print
// queues with their names and ports, taken from the printer list file of the print-system
// stand-in (see PrinterListFile.cs, setting QUERY2_PRINTERS_FILE).

using System.Collections.Generic;
using System.Linq;
using Norvirex.Platform.Win32;

namespace System.Printing
{
    /// <summary>
    /// The local print server.
    /// </summary>
    public class LocalPrintServer
    {
        /// <summary>
        /// Gets the print queues of the installed printers whose details can be read, in file order.
        /// </summary>
        /// <returns>The print queues.</returns>
        public List<PrintQueue> GetPrintQueues()
        {
            return PrinterListFile.Read()
                .Where(entry => entry.HasDetails)
                .Select(entry => new PrintQueue(entry.Name, new PrintPort(entry.PortName)))
                .ToList();
        }
    }

    /// <summary>
    /// A print queue (an installed printer).
    /// </summary>
    public class PrintQueue
    {
        /// <summary>
        /// Initializes a print queue.
        /// </summary>
        public PrintQueue(string fullName, PrintPort queuePort)
        {
            FullName = fullName;
            QueuePort = queuePort;
        }

        /// <summary>
        /// Printer name.
        /// </summary>
        public string FullName { get; }

        /// <summary>
        /// Port the queue prints to.
        /// </summary>
        public PrintPort QueuePort { get; }
    }

    /// <summary>
    /// A print port.
    /// </summary>
    public class PrintPort
    {
        /// <summary>
        /// Initializes a print port.
        /// </summary>
        public PrintPort(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Port name.
        /// </summary>
        public string Name { get; }
    }
}
