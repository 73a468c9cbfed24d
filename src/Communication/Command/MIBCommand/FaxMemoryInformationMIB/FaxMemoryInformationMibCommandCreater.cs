using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// Fax Memory 정보를 얻는 IFaxMemoryInformationMibCommand 인스턴스 생성 클래스
    /// </summary>
    public class FaxMemoryInformationMibCommandCreater
    {
        /// <summary>
        /// IFaxMemoryInformationMibCommand 코맨드를 지원하는지 검색후에 IFaxMemoryInformationMibCommand 못하면 지원하지 않음 인스턴스 생성
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="ipAddress"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static async Task<IFaxMemoryInformationMibCommand> CreateAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            // Support is decided by running one full live query against the device.
            var faxMemoryInformation = await new FaxMemoryInformationMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            
            if(!faxMemoryInformation.IsFaxSupported)
                return new NotSupportedFaxMemoryInformationMibCommand();

            // A device can report fax support yet have no receive mode; that case is also treated
            // as not supported.
            if (faxMemoryInformation.FaxMemoryReceivedMode.CurrentMode == FaxMemoryReceivedModeType.NotSupported)
                return new NotSupportedFaxMemoryInformationMibCommand();

            return new FaxMemoryInformationMibCommand();

        }

        /// <summary>
        /// 개체 구렬화
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static FaxMemoryInformationMIBSerializableObject CreateSerializableObject(IFaxMemoryInformationMibCommand command)
        {
            // Only the type name is stored, so renaming a command class changes what is written.
            return new FaxMemoryInformationMIBSerializableObject() { ClassName = command.GetType().Name };
        }

        /// <summary>
        /// 개체 역 구렬화
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IFaxMemoryInformationMibCommand Create(FaxMemoryInformationMIBSerializableObject obj)
        {
            // Compares against the type's actual name, so renaming the class keeps this check
            // consistent; any other value, including null, restores the not-supported variant.
            return obj.ClassName == typeof(FaxMemoryInformationMibCommand).Name
                ? new FaxMemoryInformationMibCommand()
                : new NotSupportedFaxMemoryInformationMibCommand();
        }
    }

    /// <summary>
    /// FaxMemoryInformationMibCommand 개체 구렬화를 위한 클래스
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class FaxMemoryInformationMIBSerializableObject : Norvirex.AppDevKit.Common.SerializableObject
    {
        /// <summary>
        /// 클래스 이름
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ClassName { get; set; }
    }
}
