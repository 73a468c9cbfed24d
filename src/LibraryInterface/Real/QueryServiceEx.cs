/*
 * Wraps one device object behind IQueryServiceEx and returns its query results as XML strings.
 * Async factories build that device in one of four ways: from a network address, a USB printer or
 * fax by printer name, a USB scanner by VID and PID, or a device behind an HTTP-over-USB bridge.
 * These factories report failures as a QueryServiceExResult carrying a QueryState instead of
 * throwing. GetQueryCapabilities saves the device's class name with its serialized state, and
 * RestoreService reads that back to rebuild the same kind of device. Status queries cache
 * subscription information and use it to mask the status type and supply life-page data.
 */
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real;
using Norvirex.AppDevKit.Query2.Device;
using Norvirex.AppDevKit.Query2.Device.Network;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.Device.USB;
using Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Norvirex.AppDevKit.Query2.LibraryInterface.Real.DeviceInfoEx;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.Real
{
    public class QueryServiceEx : IQueryServiceEx
    {
        //-------------------------------------------------------------------------------------------------------
        //Initializer
        //-------------------------------------------------------------------------------------------------------
        public static Task<QueryServiceExResult<IQueryServiceEx>> CreateServiceAsync(
            DeviceInfo deviceInfo,
            CultureInfo culture = null,
            CancellationToken? token = null,
            TimeSpan? connectionTimeout = null
         )
        {
            // The checks run in order: network first, then bridge support, then category. A USB
            // printer whose SupportedFunctions lists USBDeviceViaMFPBridge therefore takes the
            // bridge path, not the printer-name path. Anything unmatched throws
            // NotSupportedException synchronously rather than returning an error result.
            if (deviceInfo.ConnectionInfo.Interface == ConnectionType.Network)
            {
                return CreateServiceAsync(deviceInfo.ConnectionInfo.IPAddress, culture, token, connectionTimeout);
            }
            else if (deviceInfo.SupportedFunctions.Contains(SupportFunction.USBDeviceViaMFPBridge))
            {
                return CreateServiceForUsbDeviceViaHttpOverUSBBridgeAsync(deviceInfo, culture, token, connectionTimeout);
            }
            else if(deviceInfo.Category == DeviceCategory.Printer || deviceInfo.Category == DeviceCategory.Fax)
            {
                return CreateServiceForUsbDeviceAsync(DeviceInfoEx.ResolvePrinterName(deviceInfo), culture, token, connectionTimeout);
            }
            else if(deviceInfo.Category == DeviceCategory.Scanner)
            {
                return CreateServiceForUsbScannerDeviceAsync(deviceInfo.ConnectionInfo.VendorID, deviceInfo.ConnectionInfo.ProductID, culture, token, connectionTimeout);
            }

            throw new NotSupportedException();
        }

        public static QueryServiceEx RestoreService(QueryCapabilities capabilities)
        {
            // DeviceClassName holds the simple type name written by GetQueryCapabilities, so it is
            // compared with typeof(...).Name. Each branch deserializes ExtraData into the matching
            // serializable object. For a network device, the client factory is rebuilt from the
            // stored CommunicationTimeout.
            var data = capabilities.SerializedData;

            if (data.DeviceClassName == typeof(NetworkDevice).Name)
            {
                var content = SerializableObject.DeserializeFrom<NetworkDeviceDeviceSerializableObject>(data.ExtraData);

                return new QueryServiceEx(
                    NetworkDeviceCreater.Create(new BrNetworkClientFactory(content.CommunicationTimeout), content)
                );
            }
            else if(data.DeviceClassName == typeof(USBDevice).Name)
            {
                var content = SerializableObject.DeserializeFrom<USBDeviceDeviceSerializableObject>(data.ExtraData);

                return new QueryServiceEx(USBDeviceCreater.Create(content));
            }

            // Any other class name ends in a plain Exception. This includes the name saved for a
            // device type that GetQueryCapabilities stored without data.
            throw new Exception();
        }

        public static async Task<QueryServiceExResult<IQueryServiceEx>> CreateServiceAsync(
            string destination,
            CultureInfo culture = null,
            CancellationToken? token = null,
            TimeSpan? connectionTimeout = null
        )
        {

            // Every exception is returned as ErrorOthers with the exception attached, including
            // one from BrIPAddress.Create on a bad destination. ConfigureAwait(false) keeps the
            // continuation off the caller's synchronization context.
            try
            {
                var factory = new BrNetworkClientFactory(connectionTimeout);
                var address = BrIPAddress.Create(destination);

                return new QueryServiceExResult<IQueryServiceEx>(new QueryServiceEx(
                    await NetworkDeviceCreater.CreateDeviceAsync(factory, address, culture, token).ConfigureAwait(false)
                ));
            }
            catch (Exception e)
            {
                return new QueryServiceExResult<IQueryServiceEx>(QueryState.ErrorOthers, e);
            }
        }

        public static async Task<QueryServiceExResult<IQueryServiceEx>> CreateServiceForUsbDeviceAsync(
            string printerName,
            CultureInfo culture = null,
            CancellationToken? token = null,
            TimeSpan? connectionTimeout = null
        )
        {
            // Only a PJLCommandException whose Result is ErrorExcludedByOtherCommunication maps to
            // OtherAppliConnection, and that result carries no exception object. Other PJL results
            // fall to the general catch as ErrorOthers. The creater takes connectionTimeout before
            // token.
            try
            { 
                return new QueryServiceExResult<IQueryServiceEx>(new QueryServiceEx(
                    await USBDeviceCreater.CreatePrinterDeviceAsync(printerName, culture, connectionTimeout, token).ConfigureAwait(false)
                ));
            }
            catch (Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common.PJLCommandException e) when (
                e.Result == Query2.Communication.USB.Connection.IF.BrCommunicationResult.ErrorExcludedByOtherCommunication
            )
            {
                  return new QueryServiceExResult<IQueryServiceEx>(QueryState.OtherAppliConnection);
            }
            catch (Exception e)
            {
                return new QueryServiceExResult<IQueryServiceEx>(QueryState.ErrorOthers, e);
            }
        }

        public static async Task<QueryServiceExResult<IQueryServiceEx>> CreateServiceForUsbScannerDeviceAsync(
            int vid,
            int pid,
            CultureInfo culture = null,
            CancellationToken? token = null,
            TimeSpan? connectionTimeout = null
        )
        {
            // Errors map as in CreateServiceForUsbDeviceAsync.
            try
            {
                // Scanners are always opened with ScannerWinUSBGuids.FitModelWinUSBGuid, unlike
                // SimpleQueryService.CreateServiceForWinUsbDevice, where the caller passes the
                // GUID.
                return new QueryServiceExResult<IQueryServiceEx>(new QueryServiceEx(
                    await USBDeviceCreater.CreateDocumentScannerDeviceAsync(vid, pid, ScannerWinUSBGuids.FitModelWinUSBGuid, culture, connectionTimeout, token).ConfigureAwait(false)
                ));
            }
            catch (Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common.PJLCommandException e) when (
                e.Result == Query2.Communication.USB.Connection.IF.BrCommunicationResult.ErrorExcludedByOtherCommunication
            )
            {
                  return new QueryServiceExResult<IQueryServiceEx>(QueryState.OtherAppliConnection);
            }
            catch (Exception e)
            {
                return new QueryServiceExResult<IQueryServiceEx>(QueryState.ErrorOthers, e);
            }
        }

        public static async Task<QueryServiceExResult<IQueryServiceEx>> CreateServiceForUsbDeviceViaHttpOverUSBBridgeAsync(
            DeviceInfo deviceInfo,
            CultureInfo culture = null,
            CancellationToken? token = null,
            TimeSpan? connectionTimeout = null
        )
        {
            // An HttpOverUSBBridgeException thrown while creating the device becomes ErrorOthers
            // here, because only the query method maps it to ErrorBridgeHasProblem.
            try
            { 
                return new QueryServiceExResult<IQueryServiceEx>(new QueryServiceEx(
                    await USBDeviceCreater.CreateHttpOverUSBDeviceAsync(deviceInfo, culture, connectionTimeout, token).ConfigureAwait(false)
                ));
            }
            catch (Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common.PJLCommandException e) when (
                e.Result == Query2.Communication.USB.Connection.IF.BrCommunicationResult.ErrorExcludedByOtherCommunication
            )
            {
                  return new QueryServiceExResult<IQueryServiceEx>(QueryState.OtherAppliConnection);
            }
            catch (Exception e)
            {
                return new QueryServiceExResult<IQueryServiceEx>(QueryState.ErrorOthers, e);
            }
        }

        public QueryServiceEx(Device.IDevice device)
        {
            _Device = device;
            // Subscription info starts empty and is filled by the first GetStatus query.
            _SubscInformation = null;
        }

        public static string GetOfflineStatusXml(CultureInfo culture = null)
        { 
            // Builds an offline status without any device. The message comes from
            // LocalStatusMessage for DeviceType.All in the given culture, looked up by
            // OFFLINE_StatusCode. No lock or subscription data is added.
            var status = Device.StatusInfo.StatusInformation.CreateOfflineStatus(statusMessage: new StatusMessageResourceLib.StatusMessage.LocalStatusMessage(Query2.BRDevKitQueryCommonDataLib.CommonData.DeviceType.All, culture).GetMessage(Device.StatusInfo.StatusInformation.OFFLINE_StatusCode));
            return StatusInformationXmlHelper.ToXMLString(status, null, null);
        }
        //-------------------------------------------------------------------------------------------------------


        public async Task<QueryServiceExResult<string>> QueryDeviceInformationXmlAsync(QueryParam target, CancellationToken? token = null)
        {
            // Each QueryParam is answered by the matching device query followed by its XML helper,
            // and unmatched values return ErrorInvalidParam. Failures map in catch order:
            // NotSupportedException to ErrorUnavaliableFunction, the PJL exclusion to
            // OtherAppliConnection, HttpOverUSBBridgeException to ErrorBridgeHasProblem, and the
            // rest to ErrorOthers.
            try
            {
                switch (target)
                {
                    case QueryParam.GetFirmwareInfo:
                        return new QueryServiceExResult<string>((await _Device.QueryFirmwareInformation(token).ConfigureAwait(false)).ToXMLString());

                    case QueryParam.GetStatus:
                        var status = await _Device.QueryStatus(token).ConfigureAwait(false);
                        
                         

                        // Secure function lock info is fetched only when the device advertises
                        // GetSecureFunctionLockInfo. Otherwise null goes to the XML helper and the
                        // status is still returned.
                        Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB.SecureFucntionLockInformation secureFunctionLockInfo = _Device.QueryCapabilities.Contains(QueryParam.GetSecureFunctionLockInfo) ? await _Device.QuerySecureFunctionLockInformation(token) : null;

                        // Once a non-null value is stored, QuerySubscInfo is not called again for
                        // this service. A null reply leaves the field null, so the next GetStatus
                        // asks again.
                        _SubscInformation = _SubscInformation ?? await _Device.QuerySubscInfo().ConfigureAwait(false);
                        // The null-conditional with == true treats missing subscription info as
                        // not subscribed.
                        if(_SubscInformation?.IsInSubscriptionMode == true)
                        {
                            // Copies code, message, method type and supplies from the device
                            // status. The status type is replaced by Ready unless
                            // ShouldDisplayInkLow is set.
                            var subscStatus = new Device.StatusInfo.StatusInformation(
                                status.StatusCode,
                                status.StatusMessage,
                                _SubscInformation.ShouldDisplayInkLow ? status.StatusType : Query2.BRDevKitQueryCommonDataLib.CommonData.StatusType.Ready,
                                status.MethodType, 
                                status.Supplies
                            );

                            // Edits the supply objects reached through status.Supplies, the same
                            // collection passed to subscStatus above. Each ink or toner supply
                            // gets both life-page statuses marked unsupported and its status type
                            // set to Ready.
                            if (!_SubscInformation.ShouldDisplayLifePageStatus)
                            {
                                foreach(var supply in status.Supplies)
                                {
                                    if(supply is Device.DeviceInfo.Supply.InkTonnerSupplyStatus inkTonnerSupplyStatus)
                                    {
                                        inkTonnerSupplyStatus.IsoLifePageStatus.IsSupported = false;
                                        inkTonnerSupplyStatus.CoverageLifePageStatus.IsSupported = false;
                                        inkTonnerSupplyStatus.StatusType = Device.DeviceInfo.Supply.SuppliesStatusType.Ready;
                                    }
                                }
                            }
                            return new QueryServiceExResult<string>(StatusInformationXmlHelper.ToXMLString(subscStatus, secureFunctionLockInfo, _SubscInformation));
                        }
                        else
                        {
                            // Outside subscription mode the cached field is not used. A new
                            // SubscInformation built with fixed arguments goes to the helper, and
                            // the status is sent unchanged.
                            return new QueryServiceExResult<string>(StatusInformationXmlHelper.ToXMLString(status, secureFunctionLockInfo, new Device.DeviceInfo.SubscInfo.SubscInformation(false, true, true, true, false)));
                        }


                    case QueryParam.GetScanCount:
                        return new QueryServiceExResult<string>((await _Device.QueryScanCount(token).ConfigureAwait(false)).ToXMLString());

                    case QueryParam.GetFaxMemoryInfo:
                        return new QueryServiceExResult<string>((await _Device.QueryFaxMemoryInformation(token).ConfigureAwait(false)).ToXmlString());

                    case QueryParam.GetSecureFunctionLockInfo:
                        // Unlike the GetStatus branch, this one does not check QueryCapabilities
                        // before asking the device.
                        return new QueryServiceExResult<string>((await _Device.QuerySecureFunctionLockInformation(token)).ToXMLString());

                    default:
                        return new QueryServiceExResult<string>(QueryState.ErrorInvalidParam);
                }
            }
            catch (NotSupportedException e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                return new QueryServiceExResult<string>(QueryState.ErrorUnavaliableFunction, e);
            }
            catch (Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common.PJLCommandException e) when (
                e.Result == Query2.Communication.USB.Connection.IF.BrCommunicationResult.ErrorExcludedByOtherCommunication
            )
            {
                System.Diagnostics.Debug.WriteLine(e);
                return new QueryServiceExResult<string>(QueryState.OtherAppliConnection, e);
            }
            catch (Device.USB.HttpOverUSBBridgeException e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                return new QueryServiceExResult<string>(QueryState.ErrorBridgeHasProblem, e);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                return new QueryServiceExResult<string>(QueryState.ErrorOthers, e);
            }
        }

        public List<QueryParam> SupportParams
        {
            get
            {
                // Builds a new list from the device's capabilities on every read.
                return _Device.QueryCapabilities.ToList();
            }
        }

        public QueryCapabilities GetQueryCapabilities()
        {
            // Compares exact runtime types, so only NetworkDevice and USBDevice themselves get
            // serialized data. A subclass or any other IDevice stores null under its own type
            // name, and RestoreService throws for that name.
            SerializableObject serializedData =
                (_Device.GetType() == typeof(NetworkDevice))   ? NetworkDeviceCreater.CreateSerializableObject(_Device as NetworkDevice) :
                (_Device.GetType() == typeof(USBDevice))       ? USBDeviceCreater.CreateSerializableObject(_Device as USBDevice) :
                                                                 null;

            var serializedObject = new QuerySerializableObject(_Device.GetType().Name, serializedData);
            return new QueryCapabilities(SupportParams) { SerializedData = serializedObject };
        }

        private Device.IDevice _Device { get; }
        private Device.DeviceInfo.SubscInfo.SubscInformation _SubscInformation { get; set; }


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Disposes the wrapped device once. The disposing argument is not consulted, so the
        /// finalizer path also disposes the device.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                _Device?.Dispose();
                disposedValue = true;
            }
        }

        ~QueryServiceEx()
        {
            Dispose(false);
        }

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            Dispose(true);
            // The device is already released at this point, so finalization is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
