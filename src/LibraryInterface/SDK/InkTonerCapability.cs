namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    /// <summary>
    /// Starts at 0, one lower than InkTonerColorType, so conversion needs an offset: Black 1
    /// becomes 0.
    /// </summary>
    public enum SdkInkTonerColorType
    {
        /// <summary>
        /// BLACK
        /// </summary>
        Black = 0,

        /// <summary>
        /// CYAN
        /// </summary>
        Cyan = 1,

        /// <summary>
        /// MAGENTA
        /// </summary>
        Magenta = 2,

        /// <summary>
        /// YELLOW
        /// </summary>
        Yellow = 3,
    }

    /// <summary>
    /// Uses the same numbers as SuppliesStatusType for the members both define.
    /// </summary>
    public enum SdkInkTonerStatusType
    {
        Ready = 1,
        NearEmpty = 2,
        Empty =3,
        NoCartridge  = 4,
        CartridgeError = 7,
        Unknown = -1,
    }
}
