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
    /// Job 16: device discovery.
    /// </summary>
    [Collection("devices")]
    public class DiscoveryTests
    {
        private const string AddressesSetting = "QUERY2_DISCOVERY_ADDRESSES";

        [Fact]
        public async Task NetworkSearchReportsTheAnsweringDeviceOnceAndNothingAfterStop()
        {
            var previous = Environment.GetEnvironmentVariable(AddressesSetting);
            Environment.SetEnvironmentVariable(AddressesSetting, $"{Devices.Silent}, {Devices.Full}");
            try
            {
                var found = new ConcurrentQueue<QuerySdkDeviceInformation>();
                var first = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                using var discovery = new DiscoveryDevice();
                await discovery.StartAsync(device => { found.Enqueue(device); first.TrySetResult(true); },
                    new List<ConnectionType> { ConnectionType.IPv4Network });
                await first.Task.WaitAsync(TimeSpan.FromSeconds(10));
                await discovery.StopAsync();
                var reported = found.Count;
                await Task.Delay(1500);

                Assert.Equal(1, reported);
                var device = Assert.Single(found);
                Assert.Equal(("Norvirex QX-100", Devices.Serial), (device.ModelName, device.SerialNumber));
                Assert.Equal((ConnectionType.IPv4Network, Devices.Full), (device.ConnectionInfo.Interface, device.ConnectionInfo.IPAddress));
                Assert.Equal(QuerySdkDeviceInformation.DeviceCategory.LaserOrLED, device.Category);
                Assert.Equal(new[] { QuerySdkDeviceInformation.SupportFunction.Print, QuerySdkDeviceInformation.SupportFunction.Scan },
                    device.SupportedFunctions.ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable(AddressesSetting, previous);
            }
        }
    }
}
