/*
 * Runs device discovery and reports each found device to a caller's callback as a
 * QuerySdkDeviceInformation. StartAsync stops any previous run and then starts a new one under a
 * lock shared by all instances, keeping the running task so StopAsync can await it. The callback
 * adapter drops failed results and devices whose category or connection type has no SDK
 * equivalent. The helper class does the mapping from discovery types to SDK types, including
 * filtering unknown supported functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Discovery;
using Norvirex.AppDevKit.Query2.ETC.Lock;

using BrConnectionType = Norvirex.AppDevKit.Common.ConnectionType;
using BrDeviceCategory = Norvirex.AppDevKit.Common.DeviceCategory;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation
{
    public class DiscoveryDevice : IDisposable
    {
        /// <summary>
        /// Static, so starts and stops on every DiscoveryDevice instance are serialized against
        /// each other, not just per object.
        /// </summary>
        private static          AsyncLock                   _AsyncLock    = new Query2.ETC.Lock.AsyncLock();

        private         Discovery.Discovery                 _Discovery { get; }       = new Discovery.Discovery();
        private         Task                                _DiscoveryTask  = null;

        /// <summary>
        /// StopAsync releases the lock before this method takes it, so another call can run in
        /// between. Once the lock is held, the code waits one second and then starts the new run.
        /// </summary>
        public  async Task StartAsync(Action<QuerySdkDeviceInformation> callback, List<ConnectionType> connectionTypes)
        {
            await StopAsync().ConfigureAwait(false);

            using (await _AsyncLock.LockAsync().ConfigureAwait(false))
            {
                await Task.Delay(1000).ConfigureAwait(false);
                // The returned task is kept so that a later StopAsync can wait for this run to
                // finish.
                _DiscoveryTask = _Discovery.Start(CreateDiscoverCondition(connectionTypes), new DiscoverCallback(callback), false);
            }
        }
        public  async Task StopAsync()
        {
            // Stop is signalled once the lock is held, so it also ends a run that a pending
            // StartAsync starts. The previous run is then awaited, so the method returns only after
            // it has ended; it is forgotten first, so a run that failed is not awaited again.
            using (await _AsyncLock.LockAsync().ConfigureAwait(false))
            {
                _Discovery.Stop();
                var discoveryTask   = _DiscoveryTask;
                _DiscoveryTask      = null;
                if (discoveryTask != null)
                {
                    await discoveryTask.ConfigureAwait(false);
                }
            }
        }

        private DiscoverCondition   CreateDiscoverCondition(List<ConnectionType> connectionTypes)
        {
            // Only IPv4Network maps to Ethernet; every other value, including USB, maps to Usb.
            // Duplicates in the list are kept as given.
            var brConnectionTypes  = connectionTypes.Select(t => t == ConnectionType.IPv4Network ? BrConnectionType.Ethernet : BrConnectionType.Usb).ToList();

            return new DiscoverCondition()
            {
                ConnectionTypes      = brConnectionTypes,
            };
        }


        /// <summary>
        /// Only signals the stop. It neither takes the lock nor waits for the running task, unlike
        /// StopAsync.
        /// </summary>
        public void Dispose()
        {
            _Discovery.Stop();
        }
    }

    /// <summary>
    /// Adapts the SDK-side Action to the discovery library's callback interface.
    /// </summary>
    internal class DiscoverCallback : DeviceDiscoverCallback
    {
        public  Action<QuerySdkDeviceInformation> _Action { get; }

        public  DiscoverCallback(Action<QuerySdkDeviceInformation> action)
        {
            _Action = action;
        }

        #region implements DeviceDiscoverCallback
        public void DeviceDiscoverCallback(DiscoveryResult result, DeviceInfo device)
        {
            // Failed discovery results are ignored rather than reported to the caller.
            if (result.State != DiscoveryState.Success) return;

            var deviceInfo  = device.ToQuerySdkDeviceInformation();
            // A device whose category or connection interface cannot be mapped returns null and is
            // silently skipped.
            if (deviceInfo == null) return;

            _Action?.Invoke(deviceInfo);
        }
        #endregion
    }

    internal static class DiscoveryDeviceHelper
    {
        /// <summary>
        /// Category is checked before the connection info, and either one being unmappable yields
        /// null.
        /// </summary>
        public static QuerySdkDeviceInformation ToQuerySdkDeviceInformation(this DeviceInfo device)
        {
            var category        = device.Category.ToDeviceCategory();
            if (category == null) return null;

            var connectionInfo  = device.ConnectionInfo.ToConnectionInformation();
            if (connectionInfo == null) return null;

            return new QuerySdkDeviceInformation(
                device.ModelName, 
                device.SerialNumber, 
                connectionInfo, 
                device.SupportedFunctions.ToSupportedFunctions(), 
                category.Value);
        }


        /// <summary>
        /// Returns null for any interface other than Ethernet or Usb, which makes the whole device
        /// record null.
        /// </summary>
        private static ConnectionInformation    ToConnectionInformation(this DeviceConnectionInfo   connectionInfo)
        {
            return connectionInfo.Interface == BrConnectionType.Ethernet
                ? new ConnectionInformation(connectionInfo.IPAddress, connectionInfo.NodeName)
                : connectionInfo.Interface == BrConnectionType.Usb
                ? new ConnectionInformation(connectionInfo.VendorID, connectionInfo.ProductID)
                : null;
        }

        /// <summary>
        /// Lazy; unknown functions are filtered out. The sequence is materialized once by the
        /// QuerySdkDeviceInformation constructor.
        /// </summary>
        private static IEnumerable<QuerySdkDeviceInformation.SupportFunction>   ToSupportedFunctions(this List<SupportFunction>  supportedFunctions)
        {
            return supportedFunctions.Select(f => f.ToSupportFunction()).Where(f => f.HasValue).Select(f => f.Value);
        }
        private static QuerySdkDeviceInformation.SupportFunction?   ToSupportFunction(this SupportFunction  supportedFunction)
        {
            switch (supportedFunction)
            {
                case SupportFunction.Print:      return QuerySdkDeviceInformation.SupportFunction.Print;
                case SupportFunction.Scan:       return QuerySdkDeviceInformation.SupportFunction.Scan;
                default: return null;
            }
        }
        private static  QuerySdkDeviceInformation.DeviceCategory?   ToDeviceCategory(this BrDeviceCategory  category)
        {
            switch (category)
            {
                case BrDeviceCategory.DocumentScanner: return QuerySdkDeviceInformation.DeviceCategory.DocumentScanner;
                case BrDeviceCategory.LaserOrLED:      return QuerySdkDeviceInformation.DeviceCategory.LaserOrLED;
                case BrDeviceCategory.Inkjet:          return QuerySdkDeviceInformation.DeviceCategory.Inkjet;
                default: return null;
            }
        }
    }
}
