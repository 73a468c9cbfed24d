using System.Runtime.Serialization;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    /// <summary>
    /// Check MaxNum &gt; 0 before dividing. With current 3 and max 400, the integer result 300/400
    /// is 0, which the special case raises to 1.
    /// </summary>
    public interface ISupplyStatus
    {
        /// <summary>
        /// Returns maximum number of supply units.
        /// 
        /// max >0 or max = -1, -2, -3
        /// supported: max > 0 
        ///   calicurate percentage : current * 100/max
        ///                       Special case
        ///                         current > 0 and percentage == 0 -> percentage = 1
        ///                         current == 0 and percentage != 0 -> percentage = 0
        /// Unsupported: max = -1
        ///   CurrentLevel cannot be output, but StatuMessage can be output
        /// No restriction: max = -2, -3
        ///   CurrentLevel cannot be output, StatuMessage cannot be output
        ///   Other data can be output
        /// </summary>
        [DataMember]
        int MaxNum { get; set; }

        /// <summary>
        /// Returns remain number of supply units.
        /// 
        /// current >0 or current = -1, -2, -3
        /// supported : current > 0
        /// Unsupported:  current = -1
        ///     the status message "Unknown" will be displayed
        /// No restriction : current = -2, -3
        ///     the status message "Unknown" will be displayed
        /// </summary>
        [DataMember]
        int CurrentNum { get; set; }
    }
}
