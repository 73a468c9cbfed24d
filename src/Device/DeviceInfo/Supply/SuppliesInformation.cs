using System;
using System.CodeDom;

namespace Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply
{
    /// <summary>
    /// Colors are 1 to 4 and trays are 201 to 207, but PaperTray5 is 206, not 205, so a tray value
    /// cannot be computed as 200 + N.
    /// </summary>
    public enum SuppliesDetailedType
    {
        /// <summary>
        /// = SupplyBaseInformation.Type.Ink
        /// </summary>
        BlackInkToner = 1,

        /// <summary>
        /// = SupplyBaseInformation.Type.Ink
        /// </summary>
        CyanInkToner = 2,

        /// <summary>
        /// = SupplyBaseInformation.Type.Ink
        /// </summary>
        MagentaInkToner = 3,

        /// <summary>
        /// = SupplyBaseInformation.Type.Ink
        /// </summary>
        YellowInkToner = 4,

        /// <summary>
        /// PT1
        /// </summary>
        PaperTray1 = 201,

        /// <summary>
        /// PT2
        /// </summary>
        PaperTray2 = 202,

        /// <summary>
        /// PT3
        /// </summary>
        PaperTray3 = 203,

        /// <summary>
        /// PT4
        /// </summary>
        PaperTray4 = 204,

        /// <summary>
        /// PT5
        /// </summary>
        PaperTray5 = 206,

        /// <summary>
        /// PT6
        /// </summary>
        PaperTray6 = 207,

        Unknown = -1,
    }

    /// <summary>
    /// The numbers match the color members of SuppliesDetailedType; SdkInkTonerColorType starts at
    /// 0 instead.
    /// </summary>
    public enum InkTonerColorType
    {
        ///Unknown
        Unknown = 0,

        ///BLACK
        Black = 1,

        ///CYAN
        Cyan = 2,

        ///MAGENTA
        Magenta = 3,

        ///YELLOW
        Yellow = 4,
    }

    /// <summary>
    /// Uses the same numbers as the tray members of SuppliesDetailedType, so a cast between the two
    /// keeps the tray.
    /// </summary>
    public enum PaperTrayType
    {
        /// <summary>
        /// PT1
        /// </summary>
        PaperTray1 = 201,

        /// <summary>
        /// PT2
        /// </summary>
        PaperTray2 = 202,

        /// <summary>
        /// PT3
        /// </summary>
        PaperTray3 = 203,

        /// <summary>
        /// PT4
        /// </summary>
        PaperTray4 = 204,

        /// <summary>
        /// PT5
        /// </summary>
        PaperTray5 = 206,

        /// <summary>
        /// PT6
        /// </summary>
        PaperTray6 = 207,

        Unknown = -1,
    }

    /// <summary>
    /// Ink_Toner is 0, so an unset value reads as Ink_Toner, not Unknown.
    /// </summary>
    public enum SuppliesType
    {
        Ink_Toner,

        Paper,

        Unknown,
    }

    /// <summary>
    /// Offline is 0, so an unset status reads as Offline. Values 1 to 4 and 7 match
    /// SdkInkTonerStatusType.
    /// </summary>
    public enum SuppliesStatusType
    {
        Ready = 1,
        NearEmpty = 2,
        Empty =3,
        NoCartridge = 4,
        Empty_Warning = 5,      //指定用紙切れ
        Toner_Ended = 6,        //終了間近
        CartridgeError = 7,     //カートリッジ異常 or 用紙引き抜き（手差しトレイの場合のみ）
        Full = 8,               // scanner part, not yet used up
        Used = 9,               // scanner part, used up

        Offline = 0,
        Unknown = -1,
    }

    /// <summary>
    /// Cartridge is 0, so an unset method reads as Cartridge, not Unknown.
    /// </summary>
    public enum SuppliesMethodType
    {
        Unknown = -1,
        Cartridge = 0,
        SimpleCartridge = 1,    //S:1 C:1 K:2
        Tank = 2,       //S:3 K:4
    }
}
