using System;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// Fax Memory 정보를 담은 클래스
    /// </summary>
    public class FaxMemoryInformation
    {
        /// <summary>
        /// Fax 지원 여부
        /// </summary>
        public bool IsFaxSupported { get; }
        /// <summary>
        /// 수신 정보
        /// </summary>
        public FaxMemoryReceivedModeInformation FaxMemoryReceivedMode { get; }
        /// <summary>
        /// 수신 갯수 정보
        /// </summary>
        public FaxMemoryReceiveCountInformation FaxMemoryReceiveCount { get; }

        /// <summary>
        /// Fax Memory 클래스 생성자
        /// </summary>
        /// <param name="isFaxSupported">Fax 지원 여부</param>
        /// <param name="faxMemoryReceivedMode">수신 정보</param>
        /// <param name="faxMemoryReceiveCount">수신 갯수 정보</param>
        public FaxMemoryInformation(bool isFaxSupported, FaxMemoryReceivedModeInformation faxMemoryReceivedMode, FaxMemoryReceiveCountInformation faxMemoryReceiveCount)
        {
            // The fields are set once here, so the object cannot be changed afterwards.
            this.IsFaxSupported = isFaxSupported;
            this.FaxMemoryReceivedMode = faxMemoryReceivedMode;
            this.FaxMemoryReceiveCount = faxMemoryReceiveCount;
        }

        /// <summary>
        /// Fax를 지원하지 않는 모델에 대한 FaxMemory 정보를 생성하는 팩토리 메서드
        /// </summary>
        /// <returns></returns>
        public static FaxMemoryInformation CreateNotSupported()
        {
            // Builds the not-supported result, with both parts also set to their not-supported
            // forms.
            return new FaxMemoryInformation(
                isFaxSupported: false,
                faxMemoryReceivedMode: FaxMemoryReceivedModeInformation.CreateNotSupport(),
                faxMemoryReceiveCount:FaxMemoryReceiveCountInformation.CreateNotSupport());
        }
    }
}
