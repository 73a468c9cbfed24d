namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// Fax메모리 수신 정보
    /// </summary>
    public class FaxMemoryReceiveCountInformation
    {
        /// <summary>
        /// 현재 Fax 수신 갯수
        /// </summary>
        public int CurrentReceiveCount { get; }
        /// <summary>
        /// Fax 최대 수신 가능 갯수
        /// </summary>
        public int MaxReceiveCount { get; }
        /// <summary>
        /// 신규 Fax 수신 갯수
        /// </summary>
        public int NewReceiveCount { get; }
        /// <summary>
        /// Fax메모리 상태
        /// </summary>
        public FaxMemoryState State { get; }

        /// <summary>
        /// Fax 메모리 수신 정보 클래스 생성자
        /// </summary>
        /// <param name="currentCount">현재 수신한 팩스 갯수</param>
        /// <param name="maxCount">최대 수신 가능 팩스 갯수</param>
        /// <param name="newReceiveCount">미리보기 하지 않은 팩스 갯수</param>
        /// <param name="state">Fax메모리 상태</param>
        public FaxMemoryReceiveCountInformation(int currentCount, int maxCount, int newReceiveCount, FaxMemoryState state)
        {
            // The counts are stored as passed, with no range check; State is expected to already
            // match them.
            this.CurrentReceiveCount = currentCount;
            this.MaxReceiveCount = maxCount;
            this.NewReceiveCount = newReceiveCount;
            this.State = state;
        }
        /// <summary>
        /// Fax메모리 수신 정보 지원하지 않음 객체 팩토리 메서드
        /// </summary>
        /// <returns></returns>
        public static FaxMemoryReceiveCountInformation CreateNotSupport()
        {
            // All counts are zero and the state is Unknown.
            return new FaxMemoryReceiveCountInformation(currentCount: 0, maxCount: 0, newReceiveCount: 0, state: FaxMemoryState.Unknown);
        }
    }
}
