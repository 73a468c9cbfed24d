namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo
{
    /// <summary>
    /// What a device in subscription mode shows of its supplies.
    /// <para>Layout of the subscription-capability value (the project's own): the first byte holds
    /// one flag a bit, bit 0 subscription mode, bit 1 show ink low, bit 2 show the supply e-commerce
    /// site, bit 3 show the life-page status, bit 4 show the life-page annotation. Further bytes are
    /// ignored. No value (null or empty) means no flag is set.</para>
    /// </summary>
    public class SubscInformation
    {
        /// <summary>
        /// Reads the flags from the raw subscription-capability value.
        /// </summary>
        /// <param name="raw">The device's value, or null when it has none.</param>
        public SubscInformation(byte[] raw)
        {
            var flags = (raw == null || raw.Length == 0) ? 0 : raw[0];
            IsInSubscriptionMode = (flags & 0x01) != 0;
            ShouldDisplayInkLow = (flags & 0x02) != 0;
            ShouldDisplaySupplyEcomSite = (flags & 0x04) != 0;
            ShouldDisplayLifePageStatus = (flags & 0x08) != 0;
            ShouldDisplayLifePageAnnotation = (flags & 0x10) != 0;
        }

        /// <summary>
        /// Sets each flag.
        /// </summary>
        public SubscInformation(bool isInSubscriptionMode, bool shouldDisplayInkLow, bool shouldDisplaySupplyEcomSite, bool shouldDisplayLifePageStatus, bool shouldDisplayLifePageAnnotation)
        {
            IsInSubscriptionMode = isInSubscriptionMode;
            ShouldDisplayInkLow = shouldDisplayInkLow;
            ShouldDisplaySupplyEcomSite = shouldDisplaySupplyEcomSite;
            ShouldDisplayLifePageStatus = shouldDisplayLifePageStatus;
            ShouldDisplayLifePageAnnotation = shouldDisplayLifePageAnnotation;
        }

        /// <summary>
        /// The device is in subscription mode.
        /// </summary>
        public bool IsInSubscriptionMode { get; }

        /// <summary>
        /// Ink low is shown.
        /// </summary>
        public bool ShouldDisplayInkLow { get; }

        /// <summary>
        /// The supply e-commerce site is shown.
        /// </summary>
        public bool ShouldDisplaySupplyEcomSite { get; }

        /// <summary>
        /// The life-page status is shown.
        /// </summary>
        public bool ShouldDisplayLifePageStatus { get; }

        /// <summary>
        /// The life-page annotation is shown.
        /// </summary>
        public bool ShouldDisplayLifePageAnnotation { get; }
    }
}
