using Norvirex.AppDevKit.Query2.ETC.EnumExtension;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability
{
    /// <summary>
    /// Each member's text form is its StringValue token, not its name, e.g. SupplyMethodType
    /// carries SUPPLYTYPE.
    /// </summary>
    public enum DeviceFunctionCapability
    {
        /// <summary>
        /// [USB device only]
        /// Host Application can set time to device.
        /// </summary>
        [StringValue("TIMESYNC")]
        TimeSync,

        /// <summary>
        /// [USB device only]
        /// Host Application can get printing paper count.
        /// </summary>
        [StringValue("PAGECNTFUNC")]
        LifePageCountFunction,

        /// <summary>
        /// [USB device only]
        /// Host Application can get ink/toner count declared with each method.
        /// </summary>
        [StringValue("SUPPLYTYPE")]
        SupplyMethodType,
    }
}
