using System.Collections.Generic;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// 수신 정보
    /// </summary>
    public class FaxMemoryReceivedModeInformation
    {
        /// <summary>
        /// 지원하는 수신모드 목록
        /// </summary>
        public IEnumerable<FaxMemoryReceivedModeType> SupportedModes { get; }
        /// <summary>
        /// 현재 선택된 모드
        /// </summary>
        public FaxMemoryReceivedModeType CurrentMode { get; }

        /// <summary>
        /// 수신 정보 클래스 생성자
        /// </summary>
        /// <param name="currentMode"></param>
        /// <param name="supportedModes"></param>
        public FaxMemoryReceivedModeInformation(FaxMemoryReceivedModeType currentMode , IEnumerable<FaxMemoryReceivedModeType> supportedModes)
        {
            this.CurrentMode = currentMode;
            // A null list is replaced by an empty one, so SupportedModes is never null.
            this.SupportedModes = supportedModes ?? new List<FaxMemoryReceivedModeType>();
        }

        /// <summary>
        /// 지원하지 않음 정보 객체를 생성
        /// </summary>
        /// <returns></returns>
        public static FaxMemoryReceivedModeInformation CreateNotSupport()
        {
            // The mode is NotSupported and the supported-mode list is empty.
            return new FaxMemoryReceivedModeInformation(currentMode: FaxMemoryReceivedModeType.NotSupported, supportedModes: null);
        }
    }
}
