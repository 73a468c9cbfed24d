/*
 * Takes one device address, creates a query service for it and prints every report that service
 * supports, then opens a simpler service on the same address and prints firmware, diagnosis and
 * the clock-sync result. Exit code 2 means a wrong argument count, 1 means the query service could
 * not be created, and 0 means both passes ran.
 */
using System;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using Norvirex.AppDevKit.Query2.LibraryInterface.Real;

namespace Query2.Example
{
    /// <summary>
    /// Prints each report that a network device supports, then its firmware, diagnosis and
    /// clock-sync result. Usage: dotnet run --project example -- DEVICE_ADDRESS
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Example DEVICE_ADDRESS");
                return 2;
            }

            var created = await QueryServiceEx.CreateServiceAsync(args[0]).ConfigureAwait(false);
            // Any result other than Success ends the run before Value is touched, printing the
            // result with its error detail.
            if (created.Result != QueryState.Success)
            {
                Console.Error.WriteLine($"{created.Result}: {created.ErrorInformation.Detail}");
                return 1;
            }
            // The using block disposes the first service before the simple service is created, so
            // the two are never open together.
            using (var service = created.Value)
            {
                foreach (var param in service.SupportParams)
                {
                    var report = await service.QueryDeviceInformationXmlAsync(param).ConfigureAwait(false);
                    // The result is printed for each parameter, and the report value is printed
                    // after it whatever that result is.
                    Console.WriteLine($"== {param}: {report.Result}");
                    Console.WriteLine(report.Value);
                }
            }

            using (var simple = SimpleQueryService.CreateService(args[0]))
            {
                var firmware = await simple.QueryFirmwareInformation().ConfigureAwait(false);
                // Each firmware entry is written as its ID and version joined by "=", and the
                // entries are separated by ", ".
                Console.WriteLine($"== Firmware: {firmware.ModelName} {firmware.SerialNumber} {string.Join(", ", firmware.FirmVersions.ConvertAll(f => f.FirmID + "=" + f.Version))}");
                var diagnosis = await simple.QueryDiagnosisInformation().ConfigureAwait(false);
                Console.WriteLine($"== Diagnosis: {diagnosis.ModelName} {diagnosis.Serial} {diagnosis.FirmVersion} {diagnosis.Country}");
                Console.WriteLine($"== Clock sync: {await simple.SetCurrentTime().ConfigureAwait(false)}");
            }
            return 0;
        }
    }
}
