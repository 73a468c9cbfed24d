/*
 * Reads and writes a device's system date and time over SNMP, converting between DateTime and a
 * big-endian byte layout. QueryAsync fetches the raw bytes and decodes them; SetAsync encodes a
 * DateTime and sends it as a set request.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDSetter;
using System;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SyncDeviceDateTimeMIB
{
    public class DeviceDateTimeMibCommand
    {
        public async Task<DateTime?> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var mib = new Network.Snmp.MIB.BrOIDs.OID_HrSystemDate();
            var date = await new SingleMibCommand().SendAsync(factory, ipAddress, mib, token).ConfigureAwait(false);
            return ConvertToDateTime(date);
        }
        public Task<bool> SetAsync(DateTime date, IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var mib = new OID_BrSyncStstemDate(ConvertToDateTime(date));
            return new SingleMibCommand().SendAsync(factory, ipAddress, mib, token);
        }
        private DateTime? ConvertToDateTime(byte[] resoponseData)
        {
            // A null reply or one shorter than five bytes returns null at once; five or six bytes
            // reach the try, where reading the seventh byte throws and the catch returns null.
            if(resoponseData == null || resoponseData.Count() < 5)
            {
                return null;
            }

            try
            {
                int pos = 0;
                // Year is two bytes, high byte first: bytes 7 and 208 give 7*256 + 208 = 2000.
                var upper = resoponseData[pos++] * 16 * 16;
                var lower = resoponseData[pos++];
                var year = upper + lower;
                var  month = resoponseData[pos++];
                var  day = resoponseData[pos++];
                var  hour = resoponseData[pos++];
                var minute = resoponseData[pos++];
                var second = resoponseData[pos++];
                // Out-of-range fields such as month 0 or 13 make the constructor throw, which the
                // catch turns into null; any bytes after the seventh are ignored.
                return new DateTime(year, month, day, hour, minute, second);
            }
            catch
            {
                return null;
            }
        }

        private byte[] ConvertToDateTime(DateTime date)
        {
            // Eight bytes: year high and low byte, month, day, hour, minute, second, then a
            // trailing zero; milliseconds and DateTimeKind are not encoded.
            byte[] requestData = new byte[8];
            int pos = 0;
            requestData[pos++] = (byte)(date.Year >> 8);
            requestData[pos++] = (byte)date.Year;
            requestData[pos++] = (byte)date.Month;
            requestData[pos++] = (byte)date.Day;
            requestData[pos++] = (byte)date.Hour;
            requestData[pos++] = (byte)date.Minute;
            requestData[pos++] = (byte)date.Second;
            requestData[pos++] = 0;
            return requestData;
        }
    }
}
