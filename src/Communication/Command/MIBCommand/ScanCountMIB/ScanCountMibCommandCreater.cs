/*
 * Chooses between the working and the not-supported scan count command, and converts that choice
 * to and from a serializable object holding only the class name.
 */
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB
{
    public class ScanCountMibCommandCreater
    {
        public static async Task<IScanCountMibCommand> CreateAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var information = await new ScanCountMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);

            // Support is decided by a full live query: at least one source with a readable counter
            // selects ScanCountMibCommand, and the probed counts themselves are discarded.
            return information.Count > 0
                ? new ScanCountMibCommand()
                : new NotSupportedScanCountMibCommand();
        }
        public static ScanCountMIBSerializableObject CreateSerializableObject(IScanCountMibCommand command)
        {
            return new ScanCountMIBSerializableObject() { ClassName = command.GetType().Name };
        }
        public static IScanCountMibCommand Create(ScanCountMIBSerializableObject obj)
        {
            // The name is compared with a fixed string, so renaming ScanCountMibCommand would turn
            // every stored object into the not-supported command; any other or null name also
            // gives not supported.
            return obj.ClassName == "ScanCountMibCommand"
                ? new ScanCountMibCommand()
                : new NotSupportedScanCountMibCommand();
        }
    }

    [System.Runtime.Serialization.DataContract]
    public class ScanCountMIBSerializableObject : SerializableObject
    {
        [System.Runtime.Serialization.DataMember]
        public string ClassName { get; set; }
    }
}
