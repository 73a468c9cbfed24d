/*
 * Reads a device's firmware version table over SNMP and parses it with FirmwareVersionParser.
 * QueryAsync first walks the standard indexed table. If that yields no rows, it switches to a
 * second layout, labeled ADS3, which reads a separate main-version value plus its own indexed
 * table and reports only the main version. Each table walk issues one request per index from 1 up
 * to 32 and stops at the first empty answer, so at most 32 rows are read.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Firmversion;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.ETC.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FirmVersionMIB
{
    public class FirmVersionMibCommand
    {
        public async Task<List<string>> QueryRawDataMibDataAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var result = new List<string>();

            
            // Enumerable.Range(1, 0x20) yields indexes 1 through 32; a device that answers all 32
            // never has a 33rd index read.
            foreach (var num in Enumerable.Range(1, 0x20))
            {
                var oid = new OID_FirmwareVersionBase(index: num);

                var versionContents = 
                    await new SingleMibCommand()
                        .SendAsync(
                            factory,
                            ipAddress,
                            oid,
                            token)
                        .ConfigureAwait(false);

                // Only a null answer ends this walk; an empty string is kept as a row and the walk
                // goes on to the next index.
                if (versionContents == null) break;

                QueryDebug.WriteLine(versionContents);
                result.Add(versionContents);
            }

            return result;
        }

        public async Task<List<string>> QueryRawDataMibDataForADS3Async(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var result = new List<string>();

            
            foreach (var num in Enumerable.Range(1, 0x20))
            {
                var oid = new OID_FirmwareVersionBaseForADS3(index: num);

                var versionContents = 
                    await new SingleMibCommand()
                        .SendAsync(
                            factory,
                            ipAddress,
                            oid,
                            token)
                        .ConfigureAwait(false);

                // Unlike the standard walk, an empty string also ends this one, so such a row is
                // never passed to the parser.
                if (string.IsNullOrEmpty(versionContents)) break;

                QueryDebug.WriteLine(versionContents);
                result.Add(versionContents);
            }

            return result;
        }

        private async Task<string> QueryMainFirmVersionForADS3Async(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_MainFirmwareVersionForADS3();

            var mainFirmVersion =
                await new SingleMibCommand()
                        .SendAsync(
                            factory,
                            ipAddress,
                            oid,
                            token)
                        .ConfigureAwait(false);

            QueryDebug.WriteLine(mainFirmVersion);

            return mainFirmVersion;
            
        }

        /// <summary>
        /// The main version and the table are read in that order. The table is parsed only for its
        /// model name, type, serial number, spec and the main entry's ID, and every other parsed
        /// firmware entry is dropped from the result.
        /// </summary>
        public async Task<FirmwareInformation> QueryAsyncForADS3(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            // 펌웨어 버전 조회 => 사실상 Main만 조회
            var mainVersion = await QueryMainFirmVersionForADS3Async(factory, ipAddress, token).ConfigureAwait(false);

            // OID 별 데이터 조회
            var data = await QueryRawDataMibDataForADS3Async(factory, ipAddress, token).ConfigureAwait(false);

            // 값 파싱
            var firmVersionInfo = new FirmwareVersionParser().Parse(data);

            // If no entry has the ID "MAIN" (compared case-insensitively), the main version is
            // reported under the ID "MAIN".
            var mainInfo = firmVersionInfo.FirmVersions.FirstOrDefault(f => f.FirmID.ToUpper() == "MAIN");

            // The ID keeps the parsed entry's own casing, so a row with ID "Main" is reported as
            // "Main", while the version comes from the separate main-version read.
            return new FirmwareInformation(
                modelName: firmVersionInfo.ModelName,
                cType: firmVersionInfo.CType,
                serialNumber: firmVersionInfo.SerialNumber,
                spec: firmVersionInfo.Spec,
                firmVersions: new List<FirmwareVersion>
                {
                    new FirmwareVersion(
                        firmID: mainInfo?.FirmID ?? "MAIN",
                        firmVersion: mainVersion)
                });
        }

        public async Task<FirmwareInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var data = await QueryRawDataMibDataAsync(factory, ipAddress, token).ConfigureAwait(false);
            // An empty standard table is the only trigger for the ADS3 fallback, which costs up to
            // 33 further requests: one main-version read plus the table walk.
            return data.Count() > 0 ? new FirmwareVersionParser().Parse(data) : await QueryAsyncForADS3(factory, ipAddress, token).ConfigureAwait(false);
        }
    }
}
