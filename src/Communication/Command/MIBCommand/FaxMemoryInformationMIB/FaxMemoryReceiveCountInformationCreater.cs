namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// 팩스메모리 수신 정보 클래스를 생성하는 클래스
    /// </summary>
    public class FaxMemoryReceiveCountInformationCreater
    {
        /// <summary>
        /// 팩스 메모리 수신 정보 클래스 생성 메서드
        /// </summary>
        /// <param name="currentCount">현재 팩스 수신 정보</param>
        /// <param name="maxCount">최대 팩스 수신 가능 정보</param>
        /// <param name="newReceiveCount">신규 팩스 수신 정보</param>
        /// <param name="nearFaxFullCount">팩스 Full이라고 판단할 수신 갯수</param>
        /// <param name="isFull">팩스 꺼득참</param>
        /// <returns></returns>
        public FaxMemoryReceiveCountInformation Create(int currentCount, int maxCount, int newReceiveCount, int nearFaxFullCount, bool isFull)
        {
            // The state is worked out from the raw counts before the result object is built.
            var state = this.CreateFaxMemoryState(currentCount, maxCount, nearFaxFullCount, isFull);
            return new FaxMemoryReceiveCountInformation(
                currentCount: currentCount,
                maxCount: maxCount,
                newReceiveCount: newReceiveCount,
                state: state);
        }

        /// <summary>
        /// 팩스 메모리 상태 생성 메서드
        /// </summary>
        /// <param name="currentCount"></param>
        /// <param name="maxCount"></param>
        /// <param name="nearFaxFullCount"></param>
        /// <param name="isFull"></param>
        /// <returns></returns>
        public FaxMemoryState CreateFaxMemoryState(int currentCount, int maxCount, int nearFaxFullCount, bool isFull)
        {
            // The device's full flag takes priority over the count-based near-full check.
            if (isFull)
            {
                return FaxMemoryState.Full;

            }

            if (this.IsNearFull(currentCount, maxCount, nearFaxFullCount))
            {
                return FaxMemoryState.NearFull;
            }

            return FaxMemoryState.Normal;
        }

        private bool IsNearFull(int currentCount, int maxCount, int nearFaxFullCount)
        {
            // Near full means the free slots are at or below the threshold. Example: max 100,
            // current 95, threshold 5 gives 5 free slots, which counts as NearFull. A current
            // count above max gives a negative free count, which is also NearFull.
            return (maxCount - currentCount) <= nearFaxFullCount;
        }
    }
}
