/*
 * Defines the XML shape of a device status report and converts the device's status objects into
 * it. StatusInformationXmlHelper.ToXML builds a DeviceStatusInformationXml from a
 * StatusInformation, turns each supply into a SupplyStatusXml by dispatching on its runtime type,
 * and maps enum values to fixed ID and label pairs. The secure function lock and subscription
 * sections are added only when their arguments are given. ToXMLString passes the finished object
 * to IXmlHelper.Serialize. Converters return null for values they do not recognize, and a null
 * property leaves its element out of the serialized document.
 */
using System.Collections.Generic;
using System;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using System.Xml.Serialization;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML
{
    /// <summary>
    /// Status type as an ID string and an English label; the values come from the fixed table in
    /// ToXML(StatusType).
    /// </summary>
    [XmlRoot(ElementName = "StatusType")]
    public class StatusTypeXml
    {
        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }

        [XmlElement(ElementName = "String")]
        public string String { get; set; }
    }

	[XmlRoot(ElementName = "SupplyType")]
	public class SupplyTypeXml
	{
		[XmlElement(ElementName = "ID")]
		public string ID { get; set; }

		[XmlElement(ElementName = "String")]
		public string String { get; set; }
	}

	/// <summary>
	/// Unlike the other ID and label types, ID here is an int, so it is always written, even when
	/// it is 0.
	/// </summary>
	public class IDValueTypeXml
	{
		[XmlElement(ElementName = "ID")]
		public int ID { get; set; }

		[XmlElement(ElementName = "String")]
		public string String { get; set; }
	}

    [XmlRoot(ElementName = "SupplyStatusType")]
    public class SupplyStatusTypeXml
    {
        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }

        [XmlElement(ElementName = "String")]
        public string String { get; set; }
    }

    /// <summary>
    /// IsLowLifePage is a bool, so every counter writes it as true or false, while null count
    /// strings are left out.
    /// </summary>
    [XmlRoot(ElementName = "LifePageCount")]
    public class LifePageCountXml
    {
        [XmlElement(ElementName = "CurrentNum")]
        public string CurrentNum { get; set; }

        [XmlElement(ElementName = "MaxNum")]
        public string MaxNum { get; set; }

        [XmlElement(ElementName = "IsLowLifePage")]
        public bool IsLowLifePage { get; set; }
    }

    /// <summary>
    /// Either child may be null when only one counting method is supported; ToLifePageCountsXml
    /// returns null instead of an empty wrapper when neither is supported.
    /// </summary>
    [XmlRoot(ElementName = "LifePageCounts")]
    public class LifePageCountsXml
    {
        [XmlElement(ElementName = "Coverage")]
        public LifePageCountXml Coverage { get; set; }

        [XmlElement(ElementName = "ISO")]
        public LifePageCountXml ISO { get; set; }
    }

    /// <summary>
    /// Filled only for SimpleCartridgeStatus supplies, and holds the cartridge and tank remaining
    /// amounts side by side.
    /// </summary>
    [XmlRoot(ElementName = "SimpleCartridge")]
    public class SimpleCartridgeXml
    {
        [XmlElement(ElementName = "Cartridge")]
        public LifeInkTonerXml Cartridge { get; set; }

        [XmlElement(ElementName = "Tank")]
        public LifeInkTonerXml Tank { get; set; }
    }

    [XmlRoot(ElementName = "LifeInkToner")]
    public class LifeInkTonerXml
    {
        [XmlElement(ElementName = "CurrentNum")]
        public string CurrentNum { get; set; }

        [XmlElement(ElementName = "MaxNum")]
        public string MaxNum { get; set; }
    }

    /// <summary>
    /// One record type serves every supply kind, and each converter fills only its own subset: a
    /// genuine-status entry carries only GenuineColor and GenuineType, and a paper tray carries
    /// only the counts and SupplyType.
    /// </summary>
    [XmlRoot(ElementName = "SupplyStatus")]
    public class SupplyStatusXml
    {
        [XmlElement(ElementName = "SupplyType")]
        public SupplyTypeXml SupplyType { get; set; }

        [XmlElement(ElementName = "CurrentNum")]
        public string CurrentNum { get; set; }

        [XmlElement(ElementName = "MaxNum")]
        public string MaxNum { get; set; }

        [XmlElement(ElementName = "SimpleCartridge")]
        public SimpleCartridgeXml SimpleCartridge { get; set; }

        [XmlElement(ElementName = "SupplyStatusType")]
        public SupplyStatusTypeXml SupplyStatusType { get; set; }

		[XmlElement(ElementName = "LifePageCounts")]
		public LifePageCountsXml LifePageCounts { get; set; }

        [XmlElement(ElementName = "SupplyModelNumber")]
        public string SupplyModelNumber { get; set; }

        [XmlElement(ElementName = "GenuineColor")]
        public string GenuineColor { get; set; }

        [XmlElement(ElementName = "GenuineType")]
        public string GenuineType { get; set; }
    }

    [XmlRoot(ElementName = "Supplies")]
    public class SuppliesXml
    {
        /// <summary>
        /// With XmlElement on a list, each item is written as a repeated SupplyStatus element
        /// directly inside Supplies, with no extra wrapper.
        /// </summary>
        [XmlElement(ElementName = "SupplyStatus")]
        public List<SupplyStatusXml> SupplyStatus { get; set; }
    }

    [XmlRoot(ElementName = "LockedFunctions")]
    public class LockedFunctionsXml
    {
        /// <summary>
        /// Each locked function becomes its own Function element that holds the enum member name.
        /// </summary>
        [XmlElement(ElementName = "Function")]
        public List<string> Functions { get; set; }
    }

    [XmlRoot(ElementName = "SecureFunctionLock")]
    public class SecureFunctionLockXml : IXml
    {
        [XmlElement(ElementName = "State")]
        public string State { get; set; }

        [XmlElement(ElementName = "LockedFunctions")]
        public LockedFunctionsXml LockedFunctions { get; set; }
    }

    /// <summary>
    /// Each flag is written as the string On or Off rather than as a bool; ToXML(SubscInformation)
    /// decides the defaults used when information is missing.
    /// </summary>
    [XmlRoot(ElementName = "SubscInformation")]
    public class SubscInformationXml : IXml
    {
        [XmlElement(ElementName = "InSubscriptionMode")]
        public string InSubscriptionMode { get; set; }

        [XmlElement(ElementName = "ShouldDisplayInkLow")]
        public string ShouldDisplayInkLow { get; set; }

        [XmlElement(ElementName = "ShouldDisplaySupplyEcomSite")]
        public string ShouldDisplaySupplyEcomSite { get; set; }

        [XmlElement(ElementName = "ShouldDisplayLifePageStatus")]
        public string ShouldDisplayLifePageStatus { get; set; }

        [XmlElement(ElementName = "ShouldDisplayLifePageAnnotation")]
        public string ShouldDisplayLifePageAnnotation { get; set; }
    }

    [XmlRoot(ElementName = "DeviceStatusInformation")]
    public class DeviceStatusInformationXml : IXml
    {
        [XmlElement(ElementName = "StatusCode")]
        public string StatusCode { get; set; }

        [XmlElement(ElementName = "StatusMessage")]
        public string StatusMessage { get; set; }

        [XmlElement(ElementName = "StatusType")]
        public StatusTypeXml StatusType { get; set; }

		[XmlElement(ElementName = "SupplyMethodType")]
		public IDValueTypeXml SupplyMethodType { get; set; }

		[XmlElement(ElementName = "Supplies")]
        public SuppliesXml Supplies { get; set; }

        //SecureFunctionLock
        [XmlElement(ElementName = "SecureFunctionLock")]
        public SecureFunctionLockXml SecureFunctionLock { get; set; }

        [XmlElement(ElementName = "SubscInformation")]
        public SubscInformationXml SubscInformation { get; set; }

        /// <summary>
        /// ToXML never sets this, so every generated document carries the default 1.0.
        /// </summary>
        [XmlElement(ElementName = "FormatVersion")]
        public string FormatVersion { get; set; } = "1.0";
    }

    /// <summary>
    /// Extension methods that map device status types onto the XML classes above; only the
    /// StatusInformation and secure function lock entry points, plus ToXML(StatusType), are public.
    /// </summary>
    public static class StatusInformationXmlHelper
    {
        /// <summary>
        /// 各情報をXMLファイルのデータに変換します。
        /// </summary>
        /// <param name="self">変換するデバイスのステータス情報</param>
        /// <param name="secureFunctionLockInfo">変換するシークレット機能ロックの情報</param>
        /// <param name="subscInformation">変換するサブスク契約の情報</param>
        /// <returns>XMLデータ</returns>
        public static string ToXMLString(this StatusInformation self, SecureFucntionLockInformation secureFunctionLockInfo = null, SubscInformation subscInformation = null)
            => IXmlHelper.Serialize(self.ToXML(secureFunctionLockInfo, subscInformation));

        /// <summary>
        /// 各情報をXMLデータのデータに変換します。
        /// </summary>
        /// <param name="self">変換するデバイスのステータス情報</param>
        /// <param name="secureFunctionLockInfo">変換するシークレット機能ロックの情報</param>
        /// <returns>XMLデータ</returns>
        public static DeviceStatusInformationXml ToXML(this StatusInformation self, SecureFucntionLockInformation secureFunctionLockInfo = null, SubscInformation subscInformation = null)
        {
            // Supplies are converted eagerly into a list, and a supply whose type no converter
            // knows becomes a null entry. The two optional sections stay null unless their
            // arguments are passed, so their elements are then left out.
            var supplies = self.Supplies.Select(s => s.ToXML()).ToList();
            return new DeviceStatusInformationXml
            {
                StatusCode = self.StatusCode.ToString(),
                StatusMessage = self.StatusMessage,
                StatusType = self.StatusType.ToXML(),
                Supplies = new SuppliesXml() { SupplyStatus = supplies },
                SecureFunctionLock = secureFunctionLockInfo != null ? secureFunctionLockInfo.ToXML() : null,
                SupplyMethodType = self.MethodType.ToXML(),
                SubscInformation = subscInformation != null ? subscInformation.ToXML() : null
            };
        }

        /// <summary>
        /// サプライ情報をXMLのサプライデータに変換します。
        /// </summary>
        /// <param name="self">サプライの情報</param>
        /// <returns>XMLのサプライデータ</returns>
        private static SupplyStatusXml ToXML(this ISupplyStatus self)
        {
            // Pattern matching picks the converter by runtime type, and the static type of each
            // pattern variable selects the matching ToXML overload. SimpleCartridgeStatus must
            // convert to InkTonnerSupplyStatus, since it is passed to ToLifePageCountsXml, so its
            // case has to stay above the ink and toner case or simple cartridges would lose their
            // SimpleCartridge element.
            switch (self)
            {
                case SimpleCartridgeStatus simpleCartridgeStatus:
                    return simpleCartridgeStatus.ToXML();
                case InkTonnerSupplyStatus inkTonerStatus:
                    return inkTonerStatus.ToXML();
                case PaperSupplyStatus paperSupplyStatus:
                    return paperSupplyStatus.ToXML();
                case SupplyGenuineStatus supplyGenuineStatus:
                    return supplyGenuineStatus.ToXML();
                default:
                    return null;
            }
        }

        /// <summary>
        /// カセットタンク方式サプライ情報をXMLのサプライデータに変換します
        /// </summary>
        /// <param name="self">カセットタンク方式サプライの情報</param>
        /// <returns></returns>
        private static SupplyStatusXml ToXML(this SimpleCartridgeStatus self)
        {
            // Has the same fields as the ink and toner converter, plus the SimpleCartridge block
            // with separate cartridge and tank amounts.
            return new SupplyStatusXml()
            {
                CurrentNum = self.CurrentNum.ToString(),
                MaxNum = self.MaxNum.ToString(),
                SupplyStatusType = self.StatusType.ToXML(),
                SupplyType = self.Color.ToXML(),
                SupplyModelNumber = self.ModelNumber,
                LifePageCounts = self.ToLifePageCountsXml(),
                SimpleCartridge = self.ToSimpleCartridgeXML(),
            };
        }

        /// <summary>
        /// カセットタンク方式サプライ情報をSimpleCartridgeXMLデータに変換します
        /// </summary>
        /// <param name="self">カセットタンク方式サプライの情報</param>
        /// <returns>SimpleCartridge</returns>
        private static SimpleCartridgeXml ToSimpleCartridgeXML(this SimpleCartridgeStatus self)
        {
            // Both children are always present: a null remain object still yields a
            // LifeInkTonerXml, only with empty counts.
            return new SimpleCartridgeXml()
            {
                Cartridge = self.Cartridge.ToXML(),
                Tank = self.Tank.ToXML(),
            };
        }

        /// <summary>
        /// トナー(インク)残量情報をXMLのサプライデータに変換します
        /// 値がNullのときは空の要素を返します。
        /// </summary>
        /// <param name="self">トナー(インク)残量情報の情報</param>
        private static LifeInkTonerXml ToXML(this InkTonnerRemainInformation self)
        {
            // The ?. also covers the ToString call, so a null self yields null strings instead of
            // throwing.
            return new LifeInkTonerXml()
            {
                CurrentNum = self?.CurrentNum.ToString(),
                MaxNum = self?.MaxNum.ToString()
            };
        }

        /// <summary>
        /// インク・トナー方式サプライ情報をXMLのサプライデータに変換します
        /// </summary>
        /// <param name="self">インク・トナー方式サプライの情報</param>
        private static SupplyStatusXml ToXML(this InkTonnerSupplyStatus self)
        {
            // The status ID and label come from ToXML(SuppliesStatusType) and the color comes from
            // ToXML(InkTonerColorType); an unknown value in either leaves that element out.
            return new SupplyStatusXml()
            {
                CurrentNum = self.CurrentNum.ToString(),
                MaxNum = self.MaxNum.ToString(),
                SupplyStatusType = self.StatusType.ToXML(),
                SupplyType = self.Color.ToXML(),
                SupplyModelNumber = self.ModelNumber,
                LifePageCounts = self.ToLifePageCountsXml(),
            };
        }

        /// <summary>
        /// 純正サプライ情報をXMLのサプライデータに変換します。
        /// </summary>
        /// <param name="self">純正サプライの情報</param>
        private static SupplyStatusXml ToXML(this SupplyGenuineStatus self)
        {
            // Both enums are written in numeric form, so a member with value 2 becomes the text 2;
            // no count, status or model fields are set.
            return new SupplyStatusXml()
            {
                GenuineColor = ((int)self.GenuineColorType).ToString(),
                GenuineType = ((int)self.GenuineType).ToString()
            };
        }

        /// <summary>
        /// サプライ方式情報をXMLのサプライ方式データに変換します。
        /// </summary>
        /// <param name="self">サプライ方式の情報</param>
        private static IDValueTypeXml ToXML(this SuppliesMethodType self)
        {
            // The IDs 0, 1 and 2 are fixed here rather than taken from the enum's numeric values,
            // so the output does not depend on how the enum is numbered.
            switch (self)
            {
                case SuppliesMethodType.Cartridge: return new IDValueTypeXml() { ID = 0, String = "Cartridge" };
                case SuppliesMethodType.SimpleCartridge: return new IDValueTypeXml() { ID = 1, String = "SimpleCartridge" };
                case SuppliesMethodType.Tank: return new IDValueTypeXml() { ID = 2, String = "Tank" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// インク・トナーのライフページカウント情報をLifePageCountsXmlデータに変換します
        /// 対象の情報がそもそも存在しない場合にはnullを返します。
        /// </summary>
        /// <param name="self">インク・トナー方式サプライの情報</param>
        /// <returns>LifePageCounts</returns>
        private static LifePageCountsXml ToLifePageCountsXml(this InkTonnerSupplyStatus self)
        {
            // Both statuses are converted first, and each is null when its counter is unsupported.
            var isoLifePageCount = self.IsoLifePageStatus.ToXML();
            var coverageLifePageCount = self.CoverageLifePageStatus.ToXML();
            // The whole LifePageCounts element is dropped only when neither counter is supported;
            // with ISO supported and coverage not, the wrapper is kept with just an ISO child.
            if (isoLifePageCount == null && coverageLifePageCount == null)
            {
                return null;
            }
            return new LifePageCountsXml() { ISO = isoLifePageCount, Coverage = coverageLifePageCount };
        }

        /// <summary>
        /// LifePage情報をLifePageCountXmlデータに変換します
        /// 対象の情報が未サポートの場合はnullを返します。
        /// </summary>
        /// <param name="self">ライフページの情報</param>
        /// <returns>LifeCount</returns>
        private static LifePageCountXml ToXML(this LifePageStatus self)
        {
            //対象の情報が未サポートの場合はnullを返す。
            if (!self.IsSupported)
            {
                return null;
            }

            // IsLowLifePage is copied from the status as it is and is not derived from CurrentNum
            // and MaxNum.
            return new LifePageCountXml
            {
                CurrentNum = self.CurrentNum.ToString(),
                MaxNum = self.MaxNum.ToString(),
                IsLowLifePage = self.IsLowLifePage
            };
        }

        /// <summary>
        /// 用紙サプライの情報をXMLのサプライデータに変換します。
        /// </summary>
        /// <param name="self">用紙サプライの情報</param>
        private static SupplyStatusXml ToXML(this PaperSupplyStatus self)
        {
            // Paper trays carry only counts and a tray ID, with no status type, model number or
            // life page data.
            return new SupplyStatusXml()
            {
                CurrentNum = self.CurrentNum.ToString(),
                MaxNum = self.MaxNum.ToString(),
                SupplyType = self.PaperTray.ToXML(),
            };
        }

        /// <summary>
        /// ステータス種類の情報をXMLのステータス種類データに変換します。
        /// 上記以外の値の時、IDが-1の情報を作成する仕様です。
        /// </summary>
        /// <param name="self">ステータス種類の情報</param>
        public static StatusTypeXml ToXML(this StatusType self)
        {
            // Offline maps to ID 0, while Ready, Warning and Error take IDs 1 to 3.
            switch (self)
            {
                case StatusType.Ready:
                    return new StatusTypeXml { ID = "1", String = "Ready" };
                case StatusType.Warning:
                    return new StatusTypeXml { ID = "2", String = "Warning" };
                case StatusType.Error:
                    return new StatusTypeXml { ID = "3", String = "Error" };
                case StatusType.Offline:
                    return new StatusTypeXml { ID = "0", String = "Offline" };
                default:
                    // An unlisted value still produces an element, with the label Offline, so
                    // StatusType is never null in the output, unlike the results of the other enum
                    // converters.
                    return new StatusTypeXml { ID = "-1", String = "Offline" };
            }
        }  

        /// <summary>
        /// インク・トナー情報の種類をXMLのサプライ種類みデータに変換します。
        /// </summary>
        /// <param name="self">インク・トナーの種類</param>
        private static SupplyTypeXml ToXML(this InkTonerColorType self)
        {
            // Any color beyond the four listed returns null, which leaves SupplyType out of that
            // supply's record.
            switch (self)
            {
                case InkTonerColorType.Black: return new SupplyTypeXml() { ID = "1", String = "Black Ink/Toner" };
                case InkTonerColorType.Cyan: return new SupplyTypeXml() { ID = "2", String = "Cyan Ink/Toner" };
                case InkTonerColorType.Magenta: return new SupplyTypeXml() { ID = "3", String = "Magenta Ink/Toner" };
                case InkTonerColorType.Yellow: return new SupplyTypeXml() { ID = "4", String = "Yellow Ink/Toner" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// 用紙サプライ情報の種類をXMLのサプライ種類みデータに変換します。
        /// </summary>
        /// <param name="self">用紙サプライ情報の種類</param>
        private static SupplyTypeXml ToXML(this PaperTrayType self)
        {
            // Tray IDs run from 201 to 206 for trays 1 to 6, and any other tray gives null.
            switch (self)
            {
                case PaperTrayType.PaperTray1: return new SupplyTypeXml() { ID = "201", String = "Tray 1" };
                case PaperTrayType.PaperTray2: return new SupplyTypeXml() { ID = "202", String = "Tray 2" };
                case PaperTrayType.PaperTray3: return new SupplyTypeXml() { ID = "203", String = "Tray 3" };
                case PaperTrayType.PaperTray4: return new SupplyTypeXml() { ID = "204", String = "Tray 4" };
                case PaperTrayType.PaperTray5: return new SupplyTypeXml() { ID = "205", String = "Tray 5" };
                case PaperTrayType.PaperTray6: return new SupplyTypeXml() { ID = "206", String = "Tray 6" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// サプライ状態の情報をXMLのサプライ状態種類データに変換します。
        /// </summary>
        /// <param name="self">サプライ状態の情報</param>
        /// <remarks>
        /// サプライ状態の情報が以下の通りで変換する仕様です。
        ///     NearEmpty, Empty_Warning -> Near Empty/Warning
        ///     Ready                    -> No Error
        ///     Empty, Toner_Ended       -> Empty/Error
        ///     CartridgeError           -> Cartridge Error
        ///     NoCartridge              -> No Cartridge
        /// </remarks>
        private static SupplyStatusTypeXml ToXML(this SuppliesStatusType self)
        {
            // Unlike the other converters, ID is the enum's own numeric value, so Empty and
            // Toner_Ended share the label Empty/Error but keep distinct IDs.
            var id = $"{(int)self}";
            switch (self)
            {
                case SuppliesStatusType.Empty_Warning:
                case SuppliesStatusType.NearEmpty:
                    return new SupplyStatusTypeXml { ID = id, String = "Near Empty/Warning" };
                case SuppliesStatusType.Ready:
                    return new SupplyStatusTypeXml { ID = id, String = "No Error" };
                case SuppliesStatusType.Empty:
                case SuppliesStatusType.Toner_Ended:
                    return new SupplyStatusTypeXml { ID = id, String = "Empty/Error" };
                case SuppliesStatusType.CartridgeError:
                    return new SupplyStatusTypeXml { ID = id, String = "Cartridge Error" };
                case SuppliesStatusType.NoCartridge:
                    return new SupplyStatusTypeXml { ID = id, String = "No Cartridge" };
                // Unlisted statuses give null even though an ID was already computed, so
                // SupplyStatusType is then left out.
                default:
                    return null;
            }
        }

        /// <summary>
        /// セキュア機能情報をXMLデータに変換します。
        /// </summary>
        /// <param name="self">セキュア機能情報</param>
        /// <returns>XMLデータ</returns>
        private static SecureFunctionLockXml ToXML(this SecureFucntionLockInformation self)
        {
            // Anything other than a true flag, including a null self, gives State Off;
            // LockedFunctions stays null, so its element is left out, when either self or its list
            // is null.
            return new SecureFunctionLockXml
            {
                State = self?.IsSecureFucntionLockOn == true ? "On" : "Off",
                LockedFunctions = self?.LockedFunctions?.ToXML(),
            };
        }

        /// <summary>
        /// サブスク情報をXMLデータに変換します。
        /// </summary>
        /// <param name="self">サブスク情報</param>
        /// <returns>XMLデータ</returns>
        private static SubscInformationXml ToXML(this SubscInformation self)
        {
            // The defaults for missing information differ per flag: with a null self,
            // InSubscriptionMode and ShouldDisplayLifePageAnnotation come out Off, while
            // ShouldDisplayInkLow, ShouldDisplaySupplyEcomSite and ShouldDisplayLifePageStatus
            // come out On because of the ?? true.
            return new SubscInformationXml
            {
                InSubscriptionMode = (self?.IsInSubscriptionMode == true ? "On" : "Off"),
                ShouldDisplayInkLow = ((self?.ShouldDisplayInkLow ?? true) == true ? "On" : "Off"),
                ShouldDisplaySupplyEcomSite = ((self?.ShouldDisplaySupplyEcomSite ?? true) == true ? "On" : "Off"),
                ShouldDisplayLifePageStatus = ((self?.ShouldDisplayLifePageStatus ?? true) == true ? "On" : "Off"),
                ShouldDisplayLifePageAnnotation = (self?.ShouldDisplayLifePageAnnotation == true ? "On" : "Off"),
            };
        }

        /// <summary>
        /// セキュア機能を有効にしている機能情報をXMLデータに変換します。
        /// </summary>
        /// <param name="self">セキュア機能を有効にしている機能情報</param>
        /// <returns>XMLデータ</returns>
        private static LockedFunctionsXml ToXML(this IEnumerable<SecureFucntionLockInformation.FucntionType> self)
        {
            // A null sequence leaves Functions null and an empty sequence gives an empty list, so
            // both produce a LockedFunctions element with no Function children.
            return new LockedFunctionsXml
            {
                Functions = self == null ? null : self.Select(f => f.ToString()).ToList(),
            };
        }

        /// <summary>
        /// 各情報をXMLファイルのデータに変換します。
        /// </summary>
        /// <param name="self">変換するセキュア機能の情報</param>
        /// <returns>XMLデータ</returns>
        public static string ToXMLString(this SecureFucntionLockInformation self)
            => IXmlHelper.Serialize(self.ToXML());
    }
}
