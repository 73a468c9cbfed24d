/*
 * Runs device discovery twice on one DiscoveryDevice: first a network-only search over a silent
 * and an answering address, then a network and USB search. Reports from the callback are collected
 * in a thread-safe queue. Each round waits on a TaskCompletionSource that the callback completes,
 * then waits a further 1.5 seconds so that late or repeated reports would show in the counts. The
 * addresses to probe come from a process-wide environment variable that is restored in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// Device discovery, on the network and USB.
    /// </summary>
    [Collection("devices")]
    public class DiscoveryTests
    {
        private const string AddressesSetting = "QUERY2_DISCOVERY_ADDRESSES";

        [Fact]
        public async Task SearchReportsEachAnsweringDeviceOnceAndNothingAfterStop()
        {
            var previous = Environment.GetEnvironmentVariable(AddressesSetting);
            // Nothing answers at the silent address, so only the full model should be reported.
            Environment.SetEnvironmentVariable(AddressesSetting, $"{Devices.Silent}, {Devices.Full}");
            try
            {
                var found = new ConcurrentQueue<QuerySdkDeviceInformation>();
                // RunContinuationsAsynchronously keeps the code after the await from running
                // inline on the thread that invokes the callback.
                var first = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                using var discovery = new DiscoveryDevice();
                await discovery.StartAsync(device => { found.Enqueue(device); first.TrySetResult(true); },
                    new List<ConnectionType> { ConnectionType.IPv4Network });
                await first.Task.WaitAsync(TimeSpan.FromSeconds(10));
                await discovery.StopAsync();
                // The count taken at stop is compared with the queue after the delay, so a report
                // arriving after StopAsync makes Assert.Single fail.
                var reported = found.Count;
                await Task.Delay(1500);

                Assert.Equal(1, reported);
                var device = Assert.Single(found);
                Assert.Equal(("Norvirex QX-100", Devices.Serial), (device.ModelName, device.SerialNumber));
                Assert.Equal((ConnectionType.IPv4Network, Devices.Full), (device.ConnectionInfo.Interface, device.ConnectionInfo.IPAddress));
                Assert.Equal(QuerySdkDeviceInformation.DeviceCategory.LaserOrLED, device.Category);
                Assert.Equal(new[] { QuerySdkDeviceInformation.SupportFunction.Print, QuerySdkDeviceInformation.SupportFunction.Scan },
                    device.SupportedFunctions.ToArray());

                // A search over both: the network device, then the attached USB printer, once each.
                Environment.SetEnvironmentVariable(AddressesSetting, Devices.Full);
                found.Clear();
                var both = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Completes once two reports are in; a third arriving within the next 1.5 seconds
                // fails the count check.
                await discovery.StartAsync(device => { found.Enqueue(device); if (found.Count == 2) both.TrySetResult(true); },
                    new List<ConnectionType> { ConnectionType.IPv4Network, ConnectionType.USB });
                await both.Task.WaitAsync(TimeSpan.FromSeconds(10));
                await Task.Delay(1500);
                await discovery.StopAsync();

                Assert.Equal(2, found.Count);
                // The USB device is reported after the network one and carries vendor and product
                // IDs with no IP address.
                var usb = found.Last();
                Assert.Equal((ConnectionType.USB, Devices.Vid, Devices.Pid, null), (usb.ConnectionInfo.Interface, usb.ConnectionInfo.VendorID, usb.ConnectionInfo.ProductID, usb.ConnectionInfo.IPAddress));
                Assert.Equal(("Norvirex QX-100", Devices.Serial), (usb.ModelName, usb.SerialNumber));
            }
            finally
            {
                Environment.SetEnvironmentVariable(AddressesSetting, previous);
            }
        }
    }
}
