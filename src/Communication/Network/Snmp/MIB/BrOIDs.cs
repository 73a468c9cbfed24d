/*
 * Fetches typed values from a device over SNMP, one Get per OID, and leaves each decoded answer on
 * the query object that asked for it. Nested classes fix an OID, a PredefinedOidType key and a
 * decoding; scalars get ".0" appended and tables are walked row by row. EvaluateOIDs puts an
 * engine-type query ahead of an unpaired colour query and fetches the character set if a string
 * query is listed. It then calls InitializeQuery on each object and, for each of its entries,
 * CanQuery, the request and EndQuery. Responses carry that character set and are kept by key for
 * the colour gate; callers then read GetValue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Norvirex.Common.DeviceControl;
using Norvirex.Common;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.DeviceInfo;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB
{
    /// <summary>
    /// Runs one batch of Get requests against the client given to the constructor and keeps the
    /// latest response per query type, which OID_PrintColor.CanQuery reads back through its
    /// container argument. The nested query classes are public so a caller can build the list
    /// handed to EvaluateOIDs and later read GetValue from those same objects.
    /// </summary>
    public class BrOIDs
    {
        /// <summary>
        /// Next request ID, starting at 0. Every Get sent by EvaluateOIDs, including the
        /// character-set request, takes the current value and advances it by one, so IDs keep
        /// rising across calls on the same instance.
        /// </summary>
        private int RequestID = 0;
        /// <summary>
        /// Transport for every request. The constructor rejects null and nothing else assigns it,
        /// so EvaluateOIDs calls it without a check.
        /// </summary>
        private BrSnmpClient _client = null;
        /// <summary>
        /// Latest response per query type. Entries are overwritten and never removed, so a key
        /// keeps the response from an earlier EvaluateOIDs call until that type is queried again.
        /// For a table query the key ends up holding the response to the last row requested, which
        /// is not necessarily the row EndQuery accepted.
        /// </summary>
        private Dictionary<PredefinedOidType, BrSnmpResult> _results =
            new Dictionary<PredefinedOidType, BrSnmpResult>();

        /// <summary>
        /// Throws ArgumentNullException, with no parameter name, when client is null. No request is
        /// sent from here.
        /// </summary>
        public BrOIDs(BrSnmpClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException();
            }

            _client = client;
            // Replaces the dictionary the field initializer already built, so a new instance
            // always starts with no stored results.
            _results = new Dictionary<PredefinedOidType, BrSnmpResult>();
        }

        // MIBの取得
        public virtual void EvaluateOIDs(List<MIBQueryObject> oids, int timeout, int tryCount)
        {
            // The first pass over oids only inspects the list and sends nothing. It records
            // whether a string-typed query is present, where the colour query sits and whether an
            // engine-type query is already listed. oids must not be null. An empty list sends no
            // request at all, because the string flag stays false and the main loop has nothing to
            // visit.
            bool isStringQuery = false;
            // -1 means no colour query. When OID_PrintColor appears more than once, later matches
            // overwrite the index, so the last occurrence wins.
            int colorInsertPosition = -1;
            // Cleared by an OID_PrintEngineType anywhere in the list, whether it comes before or
            // after the colour query; its position is not checked.
            bool needsEngineTypeQuery = true;

            // OID_PrintEngineTypeが含まれているかをチェック
            for(int i = 0; i < oids.Count; i++)
            {
                if (oids[i].OidType == PredefinedOidType.OID_PrintColor){
                    colorInsertPosition = i;
                }else if (oids[i].OidType == PredefinedOidType.OID_PrintEngineType)
                {
                    needsEngineTypeQuery = false;
                }
                // Once one string query is found, the type tests are skipped for the rest of the
                // list. The is test also matches subclasses such as OID_SerialNumber or
                // OID_PrintPapersSupport. OID_PrintPaperFeedingTraysSupport derives straight from
                // MIBQueryObject, so on its own it does not trigger the character-set query.
                if (!isStringQuery)
                {
                    // 文字列型取得対象が含まれているかをチェック
                    if (oids[i] is StringMIBQueryObject
                        || oids[i] is StringArraysMIBQueryObject)
                    {
                        isStringQuery = true;
                    }
                }
            }

            // Example: the list [OID_ModelName, OID_PrintColor] gives colorInsertPosition 1, and
            // inserting at 1 yields [OID_ModelName, OID_PrintEngineType, OID_PrintColor]. The
            // insertion changes the caller's own list. A caller that reuses the list will find the
            // extra query on the next call and no second one is inserted.
            if (colorInsertPosition >= 0 && needsEngineTypeQuery)
            {
                // OID_PrintEngineType を OID_PrintColorの直前に挿入しておく（重要)
                oids.Insert(colorInsertPosition, new OID_PrintEngineType());
            }

            // fromUTF8 stays in force when no string query is listed or when the character-set
            // answer gives no usable integer.
            BrCharacterSet charSet = BrCharacterSet.fromUTF8;
            // This extra Get is sent before any listed query, and only when the list holds a
            // string-typed query, so text-free batches spend no request on it.
            if (isStringQuery)
            {
                // 文字コードの取得対象が含まれる場合は文字コードのOIDの評価を行う
                OID_LocalizationCharacterSet charQueryObj = new OID_LocalizationCharacterSet();
                // This character-set object is created here, used once and dropped. Its response
                // is not stored in _results and gets no character set stamped on it.
                BrSnmpRequest request = new BrSnmpRequest(
                    BrAsn1ProtocolDataUnit.Function.Get, RequestID++, 0, "public");
                request.AddVarbind(charQueryObj.Mib);

                // Uses the same timeout and tryCount as the main loop. The inherited EndQuery
                // keeps any response and returns true. GetCharSet then decides: a Success response
                // whose first value is an integer other than INVALID_INT is cast to
                // BrCharacterSet, and anything else leaves fromUTF8.
                BrSnmpResult result = _client.RequestGet(request, timeout, tryCount);
                if(charQueryObj.EndQuery(result))
                {
                    charSet = charQueryObj.GetCharSet();
                }
            }

            // 対象OID全てを評価する
            foreach (MIBQueryObject oid in oids)
            {
                // Resets per-object state before that object's requests, so an object reused from
                // an earlier call starts empty. The tray queries also refill their candidate
                // dictionaries here, and their EndQuery depends on that having happened.
                oid.InitializeQuery();
                // Scalar and single-cell objects list only themselves, so this loop runs once for
                // them. A table object lists one child per row; for example OID_PrintDuplex visits
                // rows .1 to .5. The children supply only their Mib, while CanQuery and EndQuery
                // are always called on the parent oid.
                foreach (MIBQueryObject entry in oid.Entries)
                {
                    // Asked again before each row, but it receives only the container, not the
                    // row. When it returns false no request is sent for that row, EndQuery is not
                    // called and _results keeps whatever it held before.
                    if (oid.CanQuery(this))
                    {
                        BrSnmpRequest request = new BrSnmpRequest(
                            BrAsn1ProtocolDataUnit.Function.Get, RequestID++, 0, "public");
                        request.AddVarbind(entry.Mib);

                        // The response is used without a null check, and its State is left for the
                        // query classes to judge. IsEvaluated accepts only Success and
                        // NoSuchObject.
                        BrSnmpResult result = _client.RequestGet(request, timeout, tryCount);
                        // Every response carries the character set chosen above, so GetValue and
                        // the EndQuery overrides that decode text all use one set per batch rather
                        // than one per object.
                        result.CharSet = charSet;
                        // Written before EndQuery, so the stored entry is the raw response even
                        // when EndQuery rejects it. For a table it is overwritten row by row.
                        _results[oid.OidType] = result;
                        // A true return ends this object's table walk early. For one-entry objects
                        // the walk ends after the single request whatever EndQuery returns.
                        if (oid.EndQuery(result))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses how the constructor turns the OID string into the requested Mib, and whether
        /// Entries holds the object itself or one child per row.
        /// </summary>
        internal enum MIBQueryType
        {
            Scalar, TableEntry, Table
        }

        // OIDに関する情報を保持するクラス
        public class MIBQueryObject
        {
            /// <summary>
            /// Request targets for EvaluateOIDs. Scalar and single-cell objects hold only
            /// themselves and tables hold their row children. A row child never assigns it, so it
            /// stays null.
            /// </summary>
            public List<MIBQueryObject> Entries { get; private set; }
            /// <summary>
            /// Key under which EvaluateOIDs stores responses. Every concrete OID_ class sets it in
            /// its constructor. Row children never set it and keep the default value 0, the enum's
            /// first member.
            /// </summary>
            public PredefinedOidType OidType { get; protected set; }
            /// <summary>
            /// The OID actually sent. Scalar adds ".0" to the given string and TableEntry uses the
            /// string unchanged. For Table it is the column prefix, which is never requested
            /// because only the row children's Mib values are sent.
            /// </summary>
            public BrMIB Mib { get; private set; }
            internal MIBQueryType MibType { get; private set; }
            private MIBQueryObject _parent;
            /// <summary>
            /// The response the object accepted, read by IsEvaluated and the GetValue methods.
            /// InitializeQuery clears it. Subclasses either keep a response as it is, keep it only
            /// when its value matches, or build a synthetic Success result that gathers several
            /// rows.
            /// </summary>
            protected BrSnmpResult mResult;

            // テーブル型
            internal MIBQueryObject(MIBQueryType m, string o)
            {
                // Example: (Scalar, "1.3.6.1.2.1.1.6") requests "1.3.6.1.2.1.1.6.0", while
                // (TableEntry, "1.3.6.1.2.1.25.3.2.1.3.1") requests that string unchanged. A
                // TableEntry caller must therefore spell out the full instance suffix.
                MibType = m;
                if (MibType == MIBQueryType.Table)
                {
                    // A table starts with no entries; the (oid, tableCount) constructor adds the
                    // rows after this one returns.
                    Entries = new List<MIBQueryObject>();
                    Mib = new BrMIB(o);
                }
                else
                {
                    // Listing the object itself lets EvaluateOIDs drive scalars, single cells and
                    // tables through the same nested loop.
                    Entries = new List<MIBQueryObject> { this };
                    switch (MibType)
                    {
                        case MIBQueryType.Scalar:
                            Mib = new BrMIB(o + ".0");
                            break;
                        // Only TableEntry reaches this branch, since Table was handled above.
                        default:
                            Mib = new BrMIB(o);
                            break;
                    }
                }
            }

            /// <summary>
            /// Builds rows 1 through tableCount inclusive. Example: ("1.3.6.1.2.1.43.13.4.1.9.1",
            /// 5) yields children "...9.1.1" to "...9.1.5", queried in that order. A tableCount of
            /// 0 or less leaves Entries empty, so EvaluateOIDs sends nothing for the object and its
            /// result stays null.
            /// </summary>
            internal MIBQueryObject(string oid, int tableCount)
                : this(MIBQueryType.Table, oid)
            {
                // テーブルのMIBObjectの初期化
                for (int i = 1; i < tableCount + 1; i++)
                {
                    string oidStr = oid + "." + i.ToString();
                    Entries.Add(new MIBQueryObject(oidStr, this));
                }
            }

            /// <summary>
            /// Row child that only carries an OID. It has no Entries and no OidType of its own, and
            /// EvaluateOIDs never calls its hooks.
            /// </summary>
            internal MIBQueryObject(string o, MIBQueryObject parent)
            {
                _parent = parent;
                MibType = MIBQueryType.TableEntry;
                Mib = new BrMIB(o);
            }

            /// <summary>
            /// EvaluateOIDs calls this once per object, before its first request. Overrides must
            /// call the base so that a stale mResult from an earlier call is dropped.
            /// </summary>
            internal virtual void InitializeQuery()
            {
                mResult = null;
            }

            /// <summary>
            /// Gate checked before each request; this default always allows it. OID_PrintColor
            /// overrides it to consult the container's stored results.
            /// </summary>
            internal virtual bool CanQuery(BrOIDs container)
            {
                return true;
            }

            // SNMPデータを返却する。継承先でオーバーライドする。Snmp.BERは基本的に使わないように。
            internal virtual bool EndQuery(BrSnmpResult result)
            {
                // Accepts any response, including an error state, and returns true, which stops a
                // table walk after its first row. Table classes that keep this default, such as
                // OID_FaxStationID and OID_FaxStationIDType, therefore fetch only row 1.
                mResult = result;
                return true;
            }

            public bool IsEvaluated()
            {
                // A NoSuchObject answer counts as evaluated. The typed GetValue methods also
                // require Success, though, so such an answer still reads as null there.
                // IsEvaluated is what separates "the device answered NoSuchObject" from "not asked
                // or failed".
                if (mResult != null
                    && (mResult.State == BrSnmpResult.SnmpState.Success
                    || mResult.State == BrSnmpResult.SnmpState.NoSuchObject))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The raw result of the last evaluation, or null when the query has not been
            /// evaluated.
            /// </summary>
            public BrSnmpResult GetSnmpResult()
            {
                return mResult;
            }
        }

        // 文字列型のMIB
        public class StringMIBQueryObject : MIBQueryObject
        {
            internal StringMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal StringMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            // 評価結果の返却
            public virtual string GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    // Only the first varbind is read. A Success response whose first value is not
                    // an octet string returns null, the same as an unevaluated one.
                    BrAsn1OctetString node
                        = mResult.Results[0].Value as BrAsn1OctetString;
                    if (node != null)
                    {
                        // Decodes with the character set EvaluateOIDs stamped onto the response:
                        // the set reported by the device, or fromUTF8 when none was fetched.
                        return node.GetStringValue(mResult.CharSet);
                    }
                }
                return null;
            }
        }

        // Boolean型のOID
        public class BooleanMIBQueryObject : MIBQueryObject
        {
            internal BooleanMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal BooleanMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            public virtual bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node = mResult.Results[0].Value as BrAsn1Integer;
                    if (node != null)
                    {
                        // Integer 1 maps to true and every other integer to false; for example 0
                        // or 2 gives false. null means there was no Success response or the value
                        // was not an integer.
                        return (node.GetValue() == 1);
                    }
                }
                return null;
            }
        }

        // 整数型のMIB
        public class IntegerMIBQueryObject : MIBQueryObject
        {
            /// <summary>
            /// GetValue never produces this value and returns null instead.
            /// OID_LocalizationCharacterSet.GetCharSet compares against it before casting.
            /// </summary>
            public const int INVALID_INT = int.MaxValue;

            internal IntegerMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal IntegerMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            // 評価結果の返却
            public virtual int? GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node
                        = mResult.Results[0].Value as BrAsn1Integer;
                    if (node != null)
                    {
                        // The integer is returned unchanged, with no range check.
                        return node.GetValue();
                    }
                }
                return null;
            }
        }

        // 文字配列型のMIB
        public class StringArraysMIBQueryObject : MIBQueryObject
        {
            internal StringArraysMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal StringArraysMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            public virtual List<string> GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    // Collects every varbind of the accepted response in order and skips values
                    // that are not octet strings. A Success response can therefore yield an empty
                    // list, while anything else yields null. With an accumulating EndQuery, as in
                    // OID_PrintPapersSupport, the response holds one varbind per accepted row.
                    List<string> outList = new List<string>();
                    foreach (KeyValuePair<BrMIB, BrAsn1Node> kv in mResult.Results)
                    {
                        BrAsn1OctetString node = kv.Value as BrAsn1OctetString;
                        if (node != null)
                        {
                            outList.Add(node.GetStringValue(mResult.CharSet));
                        }
                    }
                    return (outList);
                }
                return null;
            }
        }

        // 整数配列型のMIB
        public class IntegerArraysMIBQueryObject : MIBQueryObject
        {
            internal IntegerArraysMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal IntegerArraysMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            // 評価結果の返却
            public virtual List<int> GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    // Same walk as the string-array version: integers in varbind order, other
                    // value types dropped. OID_FaxReceiveModeSupport relies on it to return the
                    // values its EndQuery collected.
                    List<int> outList = new List<int>();
                    foreach (KeyValuePair<BrMIB, BrAsn1Node> kv in mResult.Results)
                    {
                        BrAsn1Integer node = kv.Value as BrAsn1Integer;
                        if (node != null)
                        {
                            outList.Add(node.GetValue());
                        }
                    }
                    return (outList);
                }
                return null;
            }
        }

        // バイナリ配列型のMIB
        public class ByteArraysMIBQueryObject : MIBQueryObject
        {
            internal ByteArraysMIBQueryObject(MIBQueryType m, string o)
                : base(m, o)
            {
            }

            internal ByteArraysMIBQueryObject(string oid, int tableCount)
                : base(oid, tableCount)
            {
            }

            // 評価結果の返却
            public virtual byte[] GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1OctetString node
                        = mResult.Results[0].Value as BrAsn1OctetString;

                    // 予定外の振る舞いに対して例外は避けるべき
                    if (node != null)
                    {
                        // Returns the raw octets without decoding; the stamped character set is
                        // not used here.
                        return (node.GetValue());
                    }

                    // null means not evaluated or not Success. An empty array means a Success
                    // response whose first value was not an octet string.
                    return new byte[0];
                }
                return null;
            }
        }

        // SerialNumberの取得処理
        public class OID_SerialNumber : StringMIBQueryObject
        {
            /// <summary>
            /// Scalar, so the Get targets the given OID with ".0" appended; the answer is decoded
            /// as text and so triggers the character-set query.
            /// </summary>
            public OID_SerialNumber()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.1")
            {
                OidType = PredefinedOidType.OID_SerialNumber;
            }
        }

        // VendorIDの取得処理
        public class OID_VendorID : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// Scalar under the standard system group, requested as "1.3.6.1.2.1.1.2.0", with the
            /// answer kept as raw bytes.
            /// </summary>
            public OID_VendorID()
                : base(MIBQueryType.Scalar, "1.3.6.1.2.1.1.2")
            {
                OidType = PredefinedOidType.OID_VendorID;
            }
        }

        // Status Displayの取得処理
        public class OID_StatusDisplay : StringMIBQueryObject
        {
            public OID_StatusDisplay()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.11.2.3.9.1.1.3")
            {
                OidType = PredefinedOidType.OID_StatusDisplay;
            }
        }

        // 機器のMACアドレスを取得する処理
        public class OID_InterfaceMacAddress : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// TableEntry whose string already ends in index 1, so only that one cell is requested,
            /// unchanged, and returned as bytes.
            /// </summary>
            public OID_InterfaceMacAddress()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.2.2.1.6.1")
            { // 経験的に使用されているもの
                OidType = PredefinedOidType.OID_InterfaceMacAddress;
            }
        }

        // モデル名を取得する処理
        public class OID_ModelName : StringMIBQueryObject
        {
            /// <summary>
            /// Requested unchanged as a single cell and decoded as text, so listing it also
            /// triggers the character-set query.
            /// </summary>
            public OID_ModelName()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.25.3.2.1.3.1")
            {
                OidType = PredefinedOidType.OID_ModelName;
            }
        }

        // NodeNameを取得する処理
        public class OID_NodeName : StringMIBQueryObject
        {
            /// <summary>
            /// Scalar text value, requested with ".0" appended.
            /// </summary>
            public OID_NodeName() : base(MIBQueryType.Scalar, "1.3.6.1.4.1.1240.2.3.4.1.1")
            {
                OidType = PredefinedOidType.OID_NodeName;
            }
        }

        // 有線LANのMacを取得する処理
        public class OID_LanMac : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// The three MAC queries read one column and differ only in the last index: 1 for this
            /// one, 2 for OID_WlanMac, 3 for OID_WidiMac. Each is a single cell returned as raw
            /// bytes.
            /// </summary>
            public OID_LanMac()
                : base(MIBQueryType.TableEntry, "1.3.6.1.4.1.2435.2.4.4.1240.5.2.1.1.5.1")
            {
                OidType = PredefinedOidType.OID_LanMac;
            }
        }

        // 無線LANのMacを取得する処理
        public class OID_WlanMac : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// Index 2 of the same column as OID_LanMac.
            /// </summary>
            public OID_WlanMac()
                : base(MIBQueryType.TableEntry, "1.3.6.1.4.1.2435.2.4.4.1240.5.2.1.1.5.2")
            {
                OidType = PredefinedOidType.OID_WlanMac;
            }
        }

        // WidiのMacを取得する処理
        public class OID_WidiMac : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// Index 3 of the same column as OID_LanMac.
            /// </summary>
            public OID_WidiMac()
                : base(MIBQueryType.TableEntry, "1.3.6.1.4.1.2435.2.4.4.1240.5.2.1.1.5.3")
            {
                OidType = PredefinedOidType.OID_WidiMac;
            }
        }

        // 設置場所を取得する処理
        public class OID_Location : StringMIBQueryObject
        {
            /// <summary>
            /// Standard system-group scalar, requested as "1.3.6.1.2.1.1.6.0" and decoded with the
            /// stamped character set.
            /// </summary>
            public OID_Location()
                : base(MIBQueryType.Scalar, "1.3.6.1.2.1.1.6")
            {
                OidType = PredefinedOidType.OID_Location;
            }
        }

        // 管理者名を取得する処理
        public class OID_Contact : StringMIBQueryObject
        {
            /// <summary>
            /// Standard system-group scalar, requested as "1.3.6.1.2.1.1.4.0".
            /// </summary>
            public OID_Contact()
                : base(MIBQueryType.Scalar, "1.3.6.1.2.1.1.4")
            {
                OidType = PredefinedOidType.OID_Contact;
            }
        }

        // IPアドレスを取得する処理
        public class OID_IPAddress : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// Scalar whose answer is returned as raw octets; turning them into an address is left
            /// to the caller.
            /// </summary>
            public OID_IPAddress()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.1240.2.3.4.5.2.3")
            {
                OidType = PredefinedOidType.OID_IPAddress;
            }
        }

        // OID_PrintEngineTypeを取得する
        public class OID_PrintEngineType : IntegerMIBQueryObject
        {
            /// <summary>
            /// EvaluateOIDs inserts an instance of this class ahead of OID_PrintColor when the list
            /// lacks one. Its response is then stored in _results before the colour gate reads it.
            /// </summary>
            public OID_PrintEngineType()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.43.10.2.1.2.1.1")
            {
                OidType = PredefinedOidType.OID_PrintEngineType;
            }
        }

        // OID_PrintColorを取得する
        public class OID_PrintColor : BooleanMIBQueryObject
        {
            private const int COLOR_SUPPORT_VALUE = 4;

            public OID_PrintColor()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.43.10.2.1.6.1.1")
            {
                OidType = PredefinedOidType.OID_PrintColor;
            }

            internal override bool CanQuery(BrOIDs container)
            {
                // Reads the response EvaluateOIDs stored under OID_PrintEngineType, so that key
                // must already be present in _results. Within one call, the insertion in
                // EvaluateOIDs places the engine-type query ahead of this one to provide it.
                BrSnmpResult result
                    = container._results[PredefinedOidType.OID_PrintEngineType];

                if (result != null && result.Results.Count > 0)
                {
                    // OID_PrintEngineType がモノクロの場合、本OIDはカバレッジ値が返却された
                    // 場合はカラー、それ以外はモノクロとして扱う
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // An OTHER_MODEL engine type skips the colour query. A missing engine-type
                    // answer, or one that is not an integer, also skips it, because this returns
                    // false when there are no results at all.
                    return node != null && node.GetValue() != (int)BrPrinterModelType.OTHER_MODEL;
                }
                return false;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    // Only a value of 4 is kept. Any other answer leaves mResult null, so after
                    // evaluation GetValue gives true or null and never false. The false return
                    // does not change the walk, since this is a single-cell object.
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // カラーを返却するParameterを指定しているので、
                    // Integer値がVote_Color(4)の場合はカラーとして扱う。
                    if (node != null && node.GetValue() == COLOR_SUPPORT_VALUE)
                    {
                        this.mResult = result;
                        return (true);
                    }
                }
                return (false);
            }

            public override bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node = mResult.Results[0].Value as BrAsn1Integer;
                    return node != null && node.GetValue() == COLOR_SUPPORT_VALUE;
                }
                return null;
            }
        }

        // OID_PrintDuplexを取得する
        public class OID_PrintDuplex : BooleanMIBQueryObject
        {
            // 値 “3,4” 表裏方向の順は？ をそのまま記述
            private const int DUPLEX_SUPPORT_VALUE1 = 3;
            private const int DUPLEX_SUPPORT_VALUE2 = 4;

            /// <summary>
            /// Walks rows 1 to 5 of the column. Example: if rows 1 and 2 answer 1 and 3, the walk
            /// stops after the second request and GetValue reports true. If no row answers 3 or 4,
            /// all five are requested and GetValue stays null.
            /// </summary>
            public OID_PrintDuplex()
                : base("1.3.6.1.2.1.43.13.4.1.9.1", 5)
            {
                OidType = PredefinedOidType.OID_PrintDuplex;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // 値がVote_TwoSideLongEdgeあるいは
                    // はVote_TwoSideShortEdgeにマップされる場合は、
                    // 両面印刷対応として扱う。
                    if (node != null)
                    {
                        Int32 val = node.GetValue();
                        if (val == DUPLEX_SUPPORT_VALUE1 || val == DUPLEX_SUPPORT_VALUE2)
                        {
                            // Only the matching row's response is kept. Because the walk stops on
                            // that row, it is also the response _results holds.
                            this.mResult = result;
                            return (true);
                        }
                    }
                }
                return (false);
            }

            public override bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node = mResult.Results[0].Value as BrAsn1Integer;
                    return node != null
                        && (node.GetValue() == DUPLEX_SUPPORT_VALUE1
                        || node.GetValue() == DUPLEX_SUPPORT_VALUE2);
                }
                return null;
            }
        }

        // OID_PrintPSSupportを取得する
        public class OID_PrintPSSupport : BooleanMIBQueryObject
        {
            // PostScriptをサポートする値
            private const int POSTSCRIPT_SUPPORT_VALUE = 6;

            /// <summary>
            /// Up to 45 requests. Rows are fetched in order until one answers 6; when none does,
            /// all 45 are sent and GetValue stays null.
            /// </summary>
            public OID_PrintPSSupport()
                : base("1.3.6.1.2.1.43.15.1.1.2.1", 45)
            {
                OidType = PredefinedOidType.OID_PrintPSSupport;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // 値がPOSTSCRIPTにマップされる場合は、
                    // PostScriptのサポートと判断する。
                    if (node != null && node.GetValue() == POSTSCRIPT_SUPPORT_VALUE)
                    {
                        this.mResult = result;
                        return (true);
                    }
                }
                return (false);
            }

            public override bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node = mResult.Results[0].Value as BrAsn1Integer;
                    return node != null && node.GetValue() == POSTSCRIPT_SUPPORT_VALUE;
                }
                return null;
            }
        }

        // OID_PrintHBPSupport を取得する
        public class OID_PrintHBPSupport : BooleanMIBQueryObject
        {
            private const string HBP_SUPPORT_VALUE1 = "HBP";
            private const string HBP_SUPPORT_VALUE2 = "PCL";
            private const string HBP_SUPPORT_VALUE3 = "XL2HB";

            /// <summary>
            /// Scalar text value; the support decision is made in EndQuery, not at read time.
            /// </summary>
            public OID_PrintHBPSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.1.1.7")
            {
                OidType = PredefinedOidType.OID_PrintHBPSupport;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1OctetString node = result.Results[0].Value as BrAsn1OctetString;
                    // Decoded once here with the stamped character set. A response whose command
                    // list lacks all three tokens is dropped, which leaves GetValue null rather
                    // than false.
                    if (node != null && Support(node.GetStringValue(result.CharSet)))
                    {
                        this.mResult = result;
                        return (true);
                    }
                }
                return (false);
            }

            public override bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1OctetString node = mResult.Results[0].Value as BrAsn1OctetString;
                    return node != null && Support(node.GetStringValue());
                }
                return null;
            }

            // HBP対応機種かを判断する。
            private static bool Support(string data)
            {
                // Takes the text between the first "CMD:" and the next ";" after it. Example:
                // "MFG:X;CMD:PJL,PCL;MDL:Y;" gives "PJL,PCL", which contains "PCL", so the result
                // is true. Without "CMD:", or with no ";" after it, the result is false.
                string pat = "CMD:";
                int start = data.IndexOf(pat);
                // When start is -1 this evaluates to 3, but end is then forced to -1 and the guard
                // below fails, so the value goes unused.
                int idx = start + pat.Length;
                int end = start >= 0 ? data.IndexOf(";", idx) : -1;

                if (start >= 0 && end >= 0)
                {
                    string commandList = data.Substring(idx, end - idx);
                    // Contains is a plain, case-sensitive substring test, so a longer token such
                    // as "PCLXL" also matches "PCL", while "pcl" does not.
                    if (commandList.Contains(HBP_SUPPORT_VALUE1) || commandList.Contains(HBP_SUPPORT_VALUE2)
                        || commandList.Contains(HBP_SUPPORT_VALUE3))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // OID_PrintBrCommonPDLSupportを取得する
        public class OID_PrintBrCommonPDLSupport : BooleanMIBQueryObject
        {
            // 共通PDLをサポートする値(JPCの値を使用)
            private const int BRJPC_SUPPORT_VALUE = 17;

            /// <summary>
            /// Up to 45 rows under this column, walked in order and stopping at the first row that
            /// answers 17. When no row does, all 45 are requested and GetValue stays null.
            /// </summary>
            public OID_PrintBrCommonPDLSupport()
                : base("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.70.1.1.2", 45)
            {
                OidType = PredefinedOidType.OID_PrintBrCommonPDLSupport;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // 値が共通PDLにマップされる場合は、
                    // 共通PDLのサポートと判断する。
                    if (node != null && node.GetValue() == BRJPC_SUPPORT_VALUE)
                    {
                        this.mResult = result;
                        return (true);
                    }
                }
                return (false);
            }

            public override bool? GetValue()
            {
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1Integer node = mResult.Results[0].Value as BrAsn1Integer;
                    return node != null && node.GetValue() == BRJPC_SUPPORT_VALUE;
                }
                return null;
            }
        }

        // OID_PrintBrCommonPDLAutoRotateを取得する
        public class OID_PrintBrCommonPDLAutoRotate : BooleanMIBQueryObject
        {
            /// <summary>
            /// Scalar boolean whose result is filed under OID_PrintRendatixCommonPDLAutoRotate;
            /// that is the key to look up in _results.
            /// </summary>
            public OID_PrintBrCommonPDLAutoRotate()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.2.1")
            {
                OidType = PredefinedOidType.OID_PrintRendatixCommonPDLAutoRotate;
            }
        }

        // OID_PrintPapersSupportを取得する
        public class OID_PrintPapersSupport : StringArraysMIBQueryObject
        {
            /// <summary>
            /// 45 rows. EndQuery never returns true, so every evaluation sends all 45 requests.
            /// </summary>
            public OID_PrintPapersSupport()
                : base("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.71.12.1.2", 45)
            {
                OidType = PredefinedOidType.OID_PrintPapersSupport;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1OctetString node = result.Results[0].Value as BrAsn1OctetString;
                    // A row whose value is empty or not an octet string is skipped without ending
                    // the walk.
                    if (node != null && !String.IsNullOrEmpty(node.GetStringValue(result.CharSet)))
                    {
                        // The first accepted row creates a synthetic Success result carrying the
                        // stamped character set, so the inherited GetValue decodes every collected
                        // row the same way. The reset in InitializeQuery keeps rows from earlier
                        // calls out.
                        if (this.mResult == null)
                        {
                            this.mResult = new BrSnmpResult
                            {
                                State = BrSnmpResult.SnmpState.Success,
                                CharSet = result.CharSet,
                            };
                        }

                        // Stores the row's own OID with its value, so GetValue returns the strings
                        // in row order. Example: if rows 1 and 3 are non-empty and row 2 is empty,
                        // GetValue returns a two-item list.
                        BrMIB mib = result.Results[0].Key;
                        this.mResult.Results.Add(new KeyValuePair<BrMIB, BrAsn1Node>(mib, node));
                    }
                }
                return (false);
            }
        }

        // OID_PrintPaperFeedingTraysSupportを取得する
        public class OID_PrintPaperFeedingTraysSupport : MIBQueryObject
        {
            /// <summary>
            /// Candidate trays not yet seen, keyed by each tray's MibName(). InitializeQuery
            /// refills it and EndQuery shrinks it as rows match.
            /// </summary>
            Dictionary<string, BrPaperFeedingTray> mFeedingTrays =
                new Dictionary<string, BrPaperFeedingTray>();
            /// <summary>
            /// Trays found so far, in row order; null until the first match.
            /// </summary>
            List<BrPaperFeedingTray> mRetValue;

            /// <summary>
            /// Seven rows are requested. The walk can end sooner, but only once all seven
            /// candidates have been found.
            /// </summary>
            public OID_PrintPaperFeedingTraysSupport()
                : base("1.3.6.1.2.1.43.8.2.1.13.1", 7)
            {
                OidType = PredefinedOidType.OID_PrintPaperFeedingTraysSupport;
            }

            internal override void InitializeQuery()
            {
                base.InitializeQuery();
                // Clearing first is needed because Dictionary.Add throws on a key that is already
                // present, which a second evaluation of the same object would otherwise hit. For
                // the same reason the seven MibName() values must differ from one another.
                mFeedingTrays.Clear();
                mRetValue = null;
                mFeedingTrays.Add(BrPaperFeedingTray.AutoTray.MibName(),
                    BrPaperFeedingTray.AutoTray);
                mFeedingTrays.Add(BrPaperFeedingTray.MPTray.MibName(),
                    BrPaperFeedingTray.MPTray);
                mFeedingTrays.Add(BrPaperFeedingTray.Tray1.MibName(),
                    BrPaperFeedingTray.Tray1);
                mFeedingTrays.Add(BrPaperFeedingTray.Tray2.MibName(),
                    BrPaperFeedingTray.Tray2);
                mFeedingTrays.Add(BrPaperFeedingTray.Tray3.MibName(),
                    BrPaperFeedingTray.Tray3);
                mFeedingTrays.Add(BrPaperFeedingTray.Tray4.MibName(),
                    BrPaperFeedingTray.Tray4);
                mFeedingTrays.Add(BrPaperFeedingTray.Tray5.MibName(),
                    BrPaperFeedingTray.Tray5);
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // The base call keeps the raw response first. A row that matches nothing leaves
                // mResult as that response, and IsEvaluated then reflects its State.
                base.EndQuery(result);
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1OctetString node = result.Results[0].Value as BrAsn1OctetString;
                    string val = null;
                    if (node != null)
                    {
                        val = node.GetStringValue(result.CharSet);
                    }
                    if (val != null && !String.IsNullOrEmpty(val))
                    {
                        // A matching name replaces mResult with a bare Success result, appends the
                        // tray and removes it from the candidates, so a tray reported by two rows
                        // is listed only once. Example: row 1 matching MPTray's name and row 2
                        // matching Tray1's gives [MPTray, Tray1].
                        if (mFeedingTrays.ContainsKey(val))
                        {
                            this.mResult = new BrSnmpResult
                            {
                                State = BrSnmpResult.SnmpState.Success,
                            };
                            if (mRetValue == null)
                            {
                                this.mRetValue = new List<BrPaperFeedingTray>();
                            }
                            mRetValue.Add(mFeedingTrays[val]);
                            mFeedingTrays.Remove(val);
                        }
                        // Runs only after a non-empty value. With seven rows and seven candidates,
                        // the count reaches zero only when every row named a different tray.
                        if (mFeedingTrays.Count <= 0)
                        {
                            return true;
                        }
                    }
                }
                return (false);
            }

            /// <summary>
            /// Returns the list itself without checking IsEvaluated; null means no row matched. The
            /// next InitializeQuery starts a new list, leaving the returned one unchanged.
            /// </summary>
            public List<BrPaperFeedingTray> GetValue()
            {
                return mRetValue;
            }
        }

        // OID_PrintPaperEjectionTrayを取得する
        public class OID_PrintPaperEjectionTray : MIBQueryObject
        {
            /// <summary>
            /// Same matching scheme as the feeding-tray query, with seven output-tray candidates
            /// spread over ten rows.
            /// </summary>
            Dictionary<string, BrPaperEjectionTray> mEjectionTray =
                new Dictionary<string, BrPaperEjectionTray>();
            List<BrPaperEjectionTray> mRetValue;

            public OID_PrintPaperEjectionTray()
                : base("1.3.6.1.2.1.43.9.2.1.7.1", 10)
            {
                // Uses the OID_PrintPaperFeedingTraysSupport key, the same key as the feeding-tray
                // query. When both are in one list, _results keeps whichever ran later under that
                // key.
                OidType = PredefinedOidType.OID_PrintPaperFeedingTraysSupport;
            }

            internal override void InitializeQuery()
            {
                base.InitializeQuery();
                // Cleared for the same reason as the feeding-tray dictionary: Add throws on a key
                // that is already present.
                mEjectionTray.Clear();
                mRetValue = null;
                mEjectionTray.Add(BrPaperEjectionTray.Auto.MibName(),
                    BrPaperEjectionTray.Auto);
                mEjectionTray.Add(BrPaperEjectionTray.Tray1.MibName(),
                    BrPaperEjectionTray.Tray1);
                mEjectionTray.Add(BrPaperEjectionTray.Mailbox1.MibName(),
                    BrPaperEjectionTray.Mailbox1);
                mEjectionTray.Add(BrPaperEjectionTray.Mailbox2.MibName(),
                    BrPaperEjectionTray.Mailbox2);
                mEjectionTray.Add(BrPaperEjectionTray.Mailbox3.MibName(),
                    BrPaperEjectionTray.Mailbox3);
                mEjectionTray.Add(BrPaperEjectionTray.Mailbox4.MibName(),
                    BrPaperEjectionTray.Mailbox4);
                mEjectionTray.Add(BrPaperEjectionTray.Mailbox5.MibName(),
                    BrPaperEjectionTray.Mailbox5);
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                base.EndQuery(result);
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    BrAsn1OctetString node = result.Results[0].Value as BrAsn1OctetString;
                    string val = null;
                    if (node != null)
                    {
                        val = node.GetStringValue(result.CharSet);
                    }
                    if (val != null && !String.IsNullOrEmpty(val))
                    {
                        // Each output tray is listed once, in the order its row was reached. Names
                        // that match no remaining candidate are ignored and the walk continues.
                        if (mEjectionTray.ContainsKey(val))
                        {
                            this.mResult = new BrSnmpResult
                            {
                                State = BrSnmpResult.SnmpState.Success,
                            };
                            if (mRetValue == null)
                            {
                                this.mRetValue = new List<BrPaperEjectionTray>();
                            }
                            mRetValue.Add(mEjectionTray[val]);
                            mEjectionTray.Remove(val);
                        }
                        // With ten rows and seven candidates, the walk can stop after the seventh
                        // distinct match and skip the remaining rows.
                        if (mEjectionTray.Count <= 0)
                        {
                            return true;
                        }
                    }
                }
                return (false);
            }

            public List<BrPaperEjectionTray> GetValue()
            {
                // null when no row named a known output tray.
                return mRetValue;
            }
        }

        // OID_ScanSupportを取得する
        public class OID_ScanSupport : BooleanMIBQueryObject
        {
            /// <summary>
            /// Scalar boolean: 1 reads as true and any other integer as false.
            /// </summary>
            public OID_ScanSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.2.101.3.11.1")
            {
                OidType = PredefinedOidType.OID_ScanSupport;
            }
        }

        // OID_ScanMultiFeedを取得する
        public class OID_ScanMultiFeed : BooleanMIBQueryObject
        {
            /// <summary>
            /// The scanner capability scalars that follow share the prefix "...69.1" and differ
            /// only in their final number. Each is requested with ".0" appended; this one is
            /// "...69.1.6.0".
            /// </summary>
            public OID_ScanMultiFeed()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.6")
            {
                OidType = PredefinedOidType.OID_ScanMultiFeed;
            }
        }

        // OID_ScanDuplexを取得する
        public class OID_ScanDuplex : BooleanMIBQueryObject
        {
            public OID_ScanDuplex()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.2")
            {
                OidType = PredefinedOidType.OID_ScanDuplex;
            }
        }

        // OID_ScanSkewAdjustを取得する
        public class OID_ScanSkewAdjust : BooleanMIBQueryObject
        {
            public OID_ScanSkewAdjust()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.21")
            {
                OidType = PredefinedOidType.OID_ScanSkewAdjust;
            }
        }

        // OID_ScanProtocolを取得する
        public class OID_ScanProtocol : IntegerMIBQueryObject
        {
            /// <summary>
            /// Integer returned as the device reports it; no mapping is applied here.
            /// </summary>
            public OID_ScanProtocol()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.22")
            {
                OidType = PredefinedOidType.OID_ScanProtocol;
            }
        }

        // OID_ScanAutoCropを取得する
        public class OID_ScanAutoCrop : BooleanMIBQueryObject
        {
            public OID_ScanAutoCrop()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.5")
            {
                OidType = PredefinedOidType.OID_ScanAutoCrop;
            }
        }

        // OID_ScanCarrierSheetを取得する
        public class OID_ScanCarrierSheet : BooleanMIBQueryObject
        {
            public OID_ScanCarrierSheet()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.9")
            {
                OidType = PredefinedOidType.OID_ScanCarrierSheet;
            }
        }

        // OID_ScanMainResMaxを取得する
        public class OID_ScanMainResMax : IntegerMIBQueryObject
        {
            /// <summary>
            /// Integer passed through unchanged; its unit is not interpreted here.
            /// </summary>
            public OID_ScanMainResMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.10")
            {
                OidType = PredefinedOidType.OID_ScanMainResMax;
            }
        }

        // OID_ScanColorを取得する
        public class OID_ScanColor : BooleanMIBQueryObject
        {
            public OID_ScanColor()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.1")
            {
                OidType = PredefinedOidType.OID_ScanColor;
            }
        }

        // OID_ScanColorTypeを取得する
        public class OID_ScanColorType : IntegerMIBQueryObject
        {
            public OID_ScanColorType()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.23")
            {
                OidType = PredefinedOidType.OID_ScanColorType;
            }
        }

        // OID_ScanDetectJamを取得する
        public class OID_ScanDetectJam : BooleanMIBQueryObject
        {
            public OID_ScanDetectJam()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.24")
            {
                OidType = PredefinedOidType.OID_ScanDetectJam;
            }
        }

        // OID_ScanADFFrontWidthMaxを取得する
        public class OID_ScanADFFrontWidthMax : IntegerMIBQueryObject
        {
            /// <summary>
            /// The ADF limits use numbers 13 to 20. The maxima sit at 13 to 16 and the minima at 17
            /// to 20, each group ordered front width, front height, back width, back height. The
            /// classes here are ordered differently, so check the number rather than the position
            /// when adding one.
            /// </summary>
            public OID_ScanADFFrontWidthMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.13")
            {
                OidType = PredefinedOidType.OID_ScanADFFrontWidthMax;
            }
        }

        // OID_ScanADFFrontWidthMinを取得する
        public class OID_ScanADFFrontWidthMin : IntegerMIBQueryObject
        {
            public OID_ScanADFFrontWidthMin()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.17")
            {
                OidType = PredefinedOidType.OID_ScanADFFrontWidthMin;
            }
        }

        // OID_ScanADFFrontHeightMaxを取得する
        public class OID_ScanADFFrontHeightMax : IntegerMIBQueryObject
        {
            public OID_ScanADFFrontHeightMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.14")
            {
                OidType = PredefinedOidType.OID_ScanADFFrontHeightMax;
            }
        }

        // OID_ScanADFFrontHeightMinを取得する
        public class OID_ScanADFFrontHeightMin : IntegerMIBQueryObject
        {
            public OID_ScanADFFrontHeightMin()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.18")
            {
                OidType = PredefinedOidType.OID_ScanADFFrontHeightMin;
            }
        }

        // OID_ScanADFBackWidthMaxを取得する
        public class OID_ScanADFBackWidthMax : IntegerMIBQueryObject
        {
            public OID_ScanADFBackWidthMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.15")
            {
                OidType = PredefinedOidType.OID_ScanADFBackWidthMax;
            }
        }

        // OID_ScanADFBackWidthMinを取得する
        public class OID_ScanADFBackWidthMin : IntegerMIBQueryObject
        {
            public OID_ScanADFBackWidthMin()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.19")
            {
                OidType = PredefinedOidType.OID_ScanADFBackWidthMin;
            }
        }

        // OID_ScanADFBackHeightMaxを取得する
        public class OID_ScanADFBackHeightMax : IntegerMIBQueryObject
        {
            public OID_ScanADFBackHeightMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.16")
            {
                OidType = PredefinedOidType.OID_ScanADFBackHeightMax;
            }
        }

        // OID_ScanADFBackHeightMinを取得する
        public class OID_ScanADFBackHeightMin : IntegerMIBQueryObject
        {
            public OID_ScanADFBackHeightMin()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.20")
            {
                OidType = PredefinedOidType.OID_ScanADFBackHeightMin;
            }
        }

        // OID_ScanAutoDocumentSizeFormedSupportを取得する
        public class OID_ScanAutoDocumentSizeFormedSupport : BooleanMIBQueryObject
        {
            public OID_ScanAutoDocumentSizeFormedSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.3")
            {
                OidType = PredefinedOidType.OID_ScanAutoDocumentSizeFormedSupport;
            }
        }

        // OID_ScanAutoDocumentSizeUnformedSupportを取得する
        public class OID_ScanAutoDocumentSizeUnformedSupport : BooleanMIBQueryObject
        {
            public OID_ScanAutoDocumentSizeUnformedSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.4")
            {
                OidType = PredefinedOidType.OID_ScanAutoDocumentSizeUnformedSupport;
            }
        }

        // OID_ScanCornerScanSupportを取得する
        public class OID_ScanCornerScanSupport : BooleanMIBQueryObject
        {
            public OID_ScanCornerScanSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.25")
            {
                OidType = PredefinedOidType.OID_ScanCornerScanSupport;
            }
        }

        // OID_ScanCornerScanExcessSizeTopを取得する
        public class OID_ScanCornerScanExcessSizeTop : IntegerMIBQueryObject
        {
            /// <summary>
            /// Corner-scan margins: top 26, bottom 27, right 28, left 29. Left and right are not in
            /// class order.
            /// </summary>
            public OID_ScanCornerScanExcessSizeTop()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.26")
            {
                OidType = PredefinedOidType.OID_ScanCornerScanExcessSizeTop;
            }
        }

        // OID_ScanCornerScanExcessSizeBottomを取得する
        public class OID_ScanCornerScanExcessSizeBottom : IntegerMIBQueryObject
        {
            public OID_ScanCornerScanExcessSizeBottom()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.27")
            {
                OidType = PredefinedOidType.OID_ScanCornerScanExcessSizeBottom;
            }
        }

        // OID_ScanCornerScanExcessSizeLeftを取得する
        public class OID_ScanCornerScanExcessSizeLeft : IntegerMIBQueryObject
        {
            public OID_ScanCornerScanExcessSizeLeft()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.29")
            {
                OidType = PredefinedOidType.OID_ScanCornerScanExcessSizeLeft;
            }
        }

        // OID_ScanCornerScanExcessSizeRightを取得する
        public class OID_ScanCornerScanExcessSizeRight : IntegerMIBQueryObject
        {
            public OID_ScanCornerScanExcessSizeRight()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.28")
            {
                OidType = PredefinedOidType.OID_ScanCornerScanExcessSizeRight;
            }
        }

        // OID_ScanFlatbedWidthMaxを取得する
        public class OID_ScanFlatbedWidthMax : IntegerMIBQueryObject
        {
            /// <summary>
            /// Flatbed maxima use numbers 11 for width and 12 for height under the same prefix.
            /// </summary>
            public OID_ScanFlatbedWidthMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.11")
            {
                OidType = PredefinedOidType.OID_ScanFlatbedWidthMax;
            }
        }

        // OID_ScanFlatbedHeightMaxを取得する
        public class OID_ScanFlatbedHeightMax : IntegerMIBQueryObject
        {
            public OID_ScanFlatbedHeightMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.12")
            {
                OidType = PredefinedOidType.OID_ScanFlatbedHeightMax;
            }
        }

        // OID_ScanLongDocumentSupportを取得する
        public class OID_ScanLongDocumentSupport : BooleanMIBQueryObject
        {
            public OID_ScanLongDocumentSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.7")
            {
                OidType = PredefinedOidType.OID_ScanLongDocumentSupport;
            }
        }

        // OID_ScanLongDocumentMaxを取得する
        public class OID_ScanLongDocumentMax : IntegerMIBQueryObject
        {
            /// <summary>
            /// Companion of OID_ScanLongDocumentSupport at number 7; this one at number 8 is read
            /// as an integer.
            /// </summary>
            public OID_ScanLongDocumentMax()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.69.1.8")
            {
                OidType = PredefinedOidType.OID_ScanLongDocumentMax;
            }
        }

        // OID_PhoenixSupportを取得する
        public class OID_PhoenixSupport : BooleanMIBQueryObject
        {
            /// <summary>
            /// Three scalars under "...5.39": the support flag at .1, the enabled flag at .2 and
            /// the integer version at .3.
            /// </summary>
            public OID_PhoenixSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.4.3.2435.5.39.1")
            {
                OidType = PredefinedOidType.OID_PhoenixSupport;
            }
        }

        // OID_PhoenixEnabledを取得する
        public class OID_PhoenixEnabled : BooleanMIBQueryObject
        {
            public OID_PhoenixEnabled()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.4.3.2435.5.39.2")
            {
                OidType = PredefinedOidType.OID_PhoenixEnabled;
            }
        }

        // OID_PhoenixVersionを取得する
        public class OID_PhoenixVersion : IntegerMIBQueryObject
        {
            public OID_PhoenixVersion()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.4.3.2435.5.39.3")
            {
                OidType = PredefinedOidType.OID_PhoenixVersion;
            }
        }

        // OID_FaxSupportを取得する
        public class OID_FaxSupport : BooleanMIBQueryObject
        {
            /// <summary>
            /// Lies on a different branch ("...2.101.2.1.1") from the other fax scalars, which sit
            /// under "...5.5.61" and "...5.5.67".
            /// </summary>
            public OID_FaxSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.2.101.2.1.1")
            {
                OidType = PredefinedOidType.OID_FaxSupport;
            }
        }

        // OID_FaxCurrentReceiveModeを取得する
        public class OID_FaxCurrentReceiveMode : IntegerMIBQueryObject
        {
            /// <summary>
            /// The current mode is read as a plain integer. The supported modes come from
            /// OID_FaxReceiveModeSupport or, per index, from OID_FaxReceiveModeSupportEx.
            /// </summary>
            public OID_FaxCurrentReceiveMode()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.7")
            {
                OidType = PredefinedOidType.OID_FaxCurrentReceiveMode;
            }
        }

        // OID_FaxMaxMemoryCountを取得する
        public class OID_FaxMaxMemoryCount : IntegerMIBQueryObject
        {
            public OID_FaxMaxMemoryCount()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.1")
            {
                OidType = PredefinedOidType.OID_FaxMaxMemoryCount;
            }
        }

        // OID_FaxReceiveModeSupportを取得する
        public class OID_FaxReceiveModeSupport : IntegerArraysMIBQueryObject
        {
            /// <summary>
            /// Although it collects an integer list, it is built as a Scalar. Only "...61.6.1.2.0"
            /// is requested, so the list holds at most the integer from that one response.
            /// </summary>
            public OID_FaxReceiveModeSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.6.1.2")
            {
                OidType = PredefinedOidType.OID_FaxReceiveModeSupport;
            }

            internal override bool EndQuery(BrSnmpResult result)
            {
                // 値が存在するかをチェックする。
                if (result.Results.Count > 0)
                {
                    // A non-integer value leaves mResult null, so GetValue returns null. The
                    // synthetic result carries no character set, which integers do not need.
                    BrAsn1Integer node = result.Results[0].Value as BrAsn1Integer;
                    // 値設定
                    if (node != null)
                    {
                        if (this.mResult == null)
                        {
                            this.mResult = new BrSnmpResult
                            {
                                State = BrSnmpResult.SnmpState.Success,
                            };
                        }

                        BrMIB mib = result.Results[0].Key;
                        this.mResult.Results.Add(new KeyValuePair<BrMIB,BrAsn1Node>(mib,node));
                    }
                }
                // Returning false does not change anything for a one-entry object, since the walk
                // ends after its only request anyway.
                return (false);
            }
        }

        // OID_FaxReceiveModeSupportExを取得する
        public class OID_FaxReceiveModeSupportEx : IntegerMIBQueryObject
        {
            /// <summary>
            /// Addresses one cell of the same column by index. Example: index 2 requests
            /// "...61.6.1.2.2", stored under its own key.
            /// </summary>
            public OID_FaxReceiveModeSupportEx(int index)
                : base(MIBQueryType.TableEntry, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.6.1.2"
                + "." + index.ToString())
            {
                OidType = PredefinedOidType.OID_FaxReceiveModeSupportEx;
            }
        }

        // OID_DeviceStatusCodeを取得する
        public class OID_DeviceStatusCode : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar integer status code, requested with ".0" appended.
            /// </summary>
            public OID_DeviceStatusCode()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.6")
            {
                OidType = PredefinedOidType.OID_DeviceStatusCode;
            }
        }

        // OID_DeviceStatusTypeを取得する
        public class OID_DeviceStatusType : IntegerMIBQueryObject
        {
            /// <summary>
            /// A single cell in the standard MIB-2 tree, requested unchanged and read as an
            /// integer.
            /// </summary>
            public OID_DeviceStatusType()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.25.3.2.1.5.1")
            {
                OidType = PredefinedOidType.OID_DeviceStatusType;
            }
        }

        // OID_DeviceStatusDisplayTextを取得する
        public class OID_DeviceStatusDisplayText : StringMIBQueryObject
        {
            /// <summary>
            /// A single text cell, requested unchanged and decoded with the stamped character set.
            /// </summary>
            public OID_DeviceStatusDisplayText()
                : base(MIBQueryType.TableEntry, "1.3.6.1.2.1.43.16.5.1.2.1.1")
            {
                OidType = PredefinedOidType.OID_DeviceStatusDisplayText;
            }
        }

        // OID_ScanCopyScanSupportを取得する
        public class OID_ScanCopyScanSupport : BooleanMIBQueryObject
        {
            /// <summary>
            /// Copy-scan and copy-print flags are neighbouring scalars at ".65.1" and ".65.2".
            /// </summary>
            public OID_ScanCopyScanSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.65.1")
            {
                OidType = PredefinedOidType.OID_ScanCopyScanSupport;
            }
        }

        // OID_PrintCopyPrintSupportを取得する
        public class OID_PrintCopyPrintSupport : BooleanMIBQueryObject
        {
            public OID_PrintCopyPrintSupport()
                : base(MIBQueryType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.65.2")
            {
                OidType = PredefinedOidType.OID_PrintCopyPrintSupport;
            }
        }

        // OID_VendorName(sysDescr)を取得する
        public class OID_VendorName : StringMIBQueryObject
        {
            /// <summary>
            /// Requested as "1.3.6.1.2.1.1.1.0", the standard system description scalar.
            /// </summary>
            public OID_VendorName()
                : base(MIBQueryType.Scalar, "1.3.6.1.2.1.1.1")
            {
                OidType = PredefinedOidType.OID_VendorName;
            }

            /// <summary>
            /// Keeps the text before the first space. Example: "Alpha Laser 100" yields "Alpha".
            /// Text without a space or starting with one yields an empty string, as does a value
            /// that is not an octet string. null still means not evaluated or not Success.
            /// </summary>
            public override string GetValue()
            {
                // 評価が終了していれば、評価結果を返却する。
                if (IsEvaluated() && mResult.State == BrSnmpResult.SnmpState.Success)
                {
                    BrAsn1OctetString node
                        = mResult.Results[0].Value as BrAsn1OctetString;
                    if (node != null)
                    {
                        // Decodes with the parameterless overload rather than the stamped
                        // character set.
                        string str = node.GetStringValue();
                        int index = str.IndexOf(" ");
                        if (index > 0)
                        {
                            return (str.Substring(0, index).Trim());
                        }
                    }
                    return ("");
                }
                return null;
            }
        }

        // 文字コートセットを取得
        public class OID_LocalizationCharacterSet : IntegerMIBQueryObject
        {
            /// <summary>
            /// Requested as the single cell "1.3.6.1.2.1.43.7.1.1.4.1" with no further index.
            /// EvaluateOIDs creates its own instance for the character-set step, and the class can
            /// also be listed like any other query.
            /// </summary>
            public OID_LocalizationCharacterSet()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.7.1.1.4.1")
            {
                OidType = PredefinedOidType.OID_LocalizationCharacterSet;
            }

            public BrCharacterSet GetCharSet()
            {
                // Example: an answer of 5 is cast to BrCharacterSet with value 5 whether or not
                // the enum names it, since an enum cast does not validate. No answer, a failed one
                // or a non-integer value gives fromUTF8.
                int? charCode = GetValue();
                if (charCode.HasValue && charCode.Value != INVALID_INT)
                {
                    return (BrCharacterSet)charCode.Value;
                }
                return BrCharacterSet.fromUTF8;
            }

        }

        // OID_FaxStationIDTypeを取得する
        public class OID_FaxStationIDType : IntegerArraysMIBQueryObject
        {
            /// <summary>
            /// Declared as a 3-row table, but the inherited EndQuery returns true, so only row 1 is
            /// fetched and GetValue holds the integers of that single response.
            /// </summary>
            public OID_FaxStationIDType()
                : base("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.68.1.1.2", 3)
            {
                OidType = PredefinedOidType.OID_FaxStationIDType;
            }
        }

        // OID_FaxStationIDを取得する
        public class OID_FaxStationID : StringArraysMIBQueryObject
        {
            /// <summary>
            /// Same limit as OID_FaxStationIDType: only row 1 of the three is requested.
            /// </summary>
            public OID_FaxStationID()
                : base("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.68.1.1.3", 3)
            {
                OidType = PredefinedOidType.OID_FaxStationID;
            }
        }

        // OID_FaxDialPrefixMode
        public class OID_FaxDialPrefixMode : IntegerMIBQueryObject
        {
            /// <summary>
            /// Dial-prefix settings are neighbouring scalars under "...5.5.67": the integer mode at
            /// .1 and the text number at .2.
            /// </summary>
            public OID_FaxDialPrefixMode()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.67.1")
            {
                OidType = PredefinedOidType.OID_FaxDialPrefixMode;
            }
        }

        // OID_FaxDialPrefixNumber
        public class OID_FaxDialPrefixNumber : StringMIBQueryObject
        {
            public OID_FaxDialPrefixNumber()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.67.2")
            {
                OidType = PredefinedOidType.OID_FaxDialPrefixNumber;
            }
        }

        // OID_FaxMemoryReceiveCount
        public class OID_FaxMemoryReceiveCount : IntegerMIBQueryObject
        {
            /// <summary>
            /// The memory-receive values are scalars under "...5.5.61" numbered .2 to .5. Counts
            /// are read as integers, and the memory-full flag at .4 is read as a boolean.
            /// </summary>
            public OID_FaxMemoryReceiveCount()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.2")
            {
                OidType = PredefinedOidType.OID_FaxMemoryReceiveCount;
            }
        }

        // OID_FaxMemoryReceiveNearFullCount
        public class OID_FaxMemoryReceiveNearFullCount : IntegerMIBQueryObject
        {
            public OID_FaxMemoryReceiveNearFullCount()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.3")
            {
                OidType = PredefinedOidType.OID_FaxMemoryReceiveNearFullCount;
            }
        }

        // OID_FaxMemoryReceiveMemoryFull
        public class OID_FaxMemoryReceiveMemoryFull : BooleanMIBQueryObject
        {
            public OID_FaxMemoryReceiveMemoryFull()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.4")
            {
                OidType = PredefinedOidType.OID_FaxMemoryReceiveMemoryFull;
            }
        }

        // OID_FaxNewMemoryReceiveCount
        public class OID_FaxNewMemoryReceiveCount : IntegerMIBQueryObject
        {
            public OID_FaxNewMemoryReceiveCount()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.61.5")
            {
                OidType = PredefinedOidType.OID_FaxNewMemoryReceiveCount;
            }
        }

        // OID_FirmwareVersionを取得する
        public class OID_FirmwareVersionBase : StringMIBQueryObject
        {
            /// <summary>
            /// The index is appended to the column. Example: index 3 requests "...99.3.1.6.1.2.3".
            /// </summary>
            public OID_FirmwareVersionBase(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2" + "." + index.ToString())
            {
                OidType = PredefinedOidType.OID_FirmwareVersion;
            }
        }

        // OID_FirmwareVersionBaseForADS3を取得する
        public class OID_FirmwareVersionBaseForADS3 : StringMIBQueryObject
        {
            /// <summary>
            /// Same column as OID_FirmwareVersionBase with ".0" after the index, so index 3
            /// requests "...6.1.2.3.0"; it is stored under its own key.
            /// </summary>
            public OID_FirmwareVersionBaseForADS3(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2" + "."
                + index.ToString() + ".0")
            {
                OidType = PredefinedOidType.OID_FirmwareVersionForADS3;
            }
        }

        // OID_MainFirmwareVersionForADS3を取得する
        public class OID_MainFirmwareVersionForADS3 : StringMIBQueryObject
        {
            /// <summary>
            /// TableEntry whose string already ends in ".0", so it is requested exactly as written.
            /// </summary>
            public OID_MainFirmwareVersionForADS3()
                : base(MIBQueryType.TableEntry, "1.3.6.1.4.1.1240.2.3.4.1.4.0")
            {
                OidType = PredefinedOidType.OID_MainFirmwareVersionForADS3;
            }
        }


        // OID_PrtMarkerColorantを取得する
        public class OID_PrtMarkerColorant : StringMIBQueryObject
        {
            /// <summary>
            /// The index is appended to the row-1 prefix. Example: index 2 requests
            /// "1.3.6.1.2.1.43.12.1.1.4.1.2".
            /// </summary>
            public OID_PrtMarkerColorant(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.12.1.1.4.1" +
                "." + index.ToString())
            {
                OidType = PredefinedOidType.OID_PrtMarkerColorant;
            }
        }

        // OID_BrInfoManintenanceを取得する
        public class OID_BrInfoManintenance : ByteArraysMIBQueryObject
        {
            /// <summary>
            /// The maintenance queries spell out ".0" themselves and use TableEntry, so nothing
            /// more is appended. The bytes are returned raw for the caller to parse.
            /// </summary>
            public OID_BrInfoManintenance()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0")
            {
                OidType = PredefinedOidType.OID_BrInfoManintenance;
            }
        }

        // OID_BrInfoManintenance2を取得する
        public class OID_BrInfoManintenance2 : ByteArraysMIBQueryObject
        {
            public OID_BrInfoManintenance2()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.78.0")
            {
                OidType = PredefinedOidType.OID_BrInfoManintenance2;
            }
        }

        // OID_BrInfoMaintenance3を取得する
        public class OID_BrInfoMaintenance3 : ByteArraysMIBQueryObject
        {
            public OID_BrInfoMaintenance3()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.90.0")
            {
                OidType = PredefinedOidType.OID_BrInfoMaintenance3;
            }
        }

        // OID_BrInfoSubscCapabilityを取得する
        public class OID_BrInfoSubscCapability : ByteArraysMIBQueryObject
        {
            public OID_BrInfoSubscCapability()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.87.0")
            {
                OidType = PredefinedOidType.OID_BrInfoSubscCapability;
            }
        }

        // OID_PrtAlertDescriptionを取得する
        public class OID_PrtAlertDescription : StringMIBQueryObject
        {
            /// <summary>
            /// Same cell as OID_PrtAlertDescriptionByteArray. This one decodes text while that one
            /// returns raw bytes, and the two are stored under different keys.
            /// </summary>
            public OID_PrtAlertDescription()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.18.1.1.8.1.1")
            {
                OidType = PredefinedOidType.OID_PrtAlertDescription;
            }
        }

        // OID_BrScanCountTypeを取得する
        public class OID_BrScanCountType : IntegerMIBQueryObject
        {
            /// <summary>
            /// The index is appended to the ".2" column of the count table, read as an integer.
            /// </summary>
            public OID_BrScanCountType(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.2" + "." +
                index.ToString())
            {
                OidType = PredefinedOidType.OID_BrScanCountType;
            }
        }

        // OID_BrScanCountCounterを取得する
        public class OID_BrScanCountCounter : IntegerMIBQueryObject
        {
            /// <summary>
            /// Same table as OID_BrScanCountType but the ".3" column, indexed by scanSource.
            /// </summary>
            public OID_BrScanCountCounter(int scanSource)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3" + "." +
                scanSource.ToString())
            {
                OidType = PredefinedOidType.OID_BrScanCountCounter;
            }
        }

        // OID_PrtGeneralCurrentLocalizationを取得する
        public class OID_PrtGeneralCurrentLocalization : IntegerMIBQueryObject
        {
            public OID_PrtGeneralCurrentLocalization()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.5.1.1.2.1")
            {
                OidType = PredefinedOidType.OID_PrtGeneralCurrentLocalization;
            }
        }

        // OID_PrtLocalizationCharacterSetを取得する
        public class OID_PrtLocalizationCharacterSet : IntegerMIBQueryObject
        {
            /// <summary>
            /// Same column as OID_LocalizationCharacterSet, one level deeper. Example: index 1
            /// requests "1.3.6.1.2.1.43.7.1.1.4.1.1".
            /// </summary>
            public OID_PrtLocalizationCharacterSet(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.7.1.1.4.1" + "." +
                index.ToString())
            {
                OidType = PredefinedOidType.OID_PrtLocalizationCharacterSet;
            }
        }

        // OID_PrtAlertDescriptionByteArrayを取得する
        public class OID_PrtAlertDescriptionByteArray : ByteArraysMIBQueryObject
        {
            public OID_PrtAlertDescriptionByteArray()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.2.1.43.18.1.1.8.1.1")
            {
                OidType = PredefinedOidType.OID_PrtAlertDescriptionByteArray;
            }
        }

        // OID_BrInfoAlertStatusDescriptionを取得する
        public class OID_BrInfoAlertStatusDescription : ByteArraysMIBQueryObject
        {
            public OID_BrInfoAlertStatusDescription()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.79.1.2.1")
            {
                OidType = PredefinedOidType.OID_BrInfoAlertStatusDescription;
            }
        }

        // OID_SupplyCartridgeNumberを取得する
        public class OID_SupplyCartridgeNumber : StringMIBQueryObject
        {
            /// <summary>
            /// The cartridge number is the ".3" column, read as text; OID_SupplyCartridgeColor
            /// reads the ".2" column of the same table as an integer.
            /// </summary>
            public OID_SupplyCartridgeNumber(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.70.1.1.3" + "." +
                index.ToString())
            {
                OidType = PredefinedOidType.OID_SupplyCartridgeNumber;
            }
        }

        // OID_SupplyCartridgeColorを取得する
        public class OID_SupplyCartridgeColor : IntegerMIBQueryObject
        {
            public OID_SupplyCartridgeColor(int index)
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.70.1.1.2" + "." +
                index.ToString())
            {
                OidType = PredefinedOidType.OID_SupplyCartridgeColor;
            }
        }

        // OID_IsSecureFuntionLockOnを取得する
        public class OID_IsSecureFuntionLockOn : IntegerMIBQueryObject
        {
            /// <summary>
            /// Lock status read as a plain integer from a cell written with ".0". The per-function
            /// classes below read cells ending .11 (print), .5 (scan), .10 (copy), .3 (fax send)
            /// and .4 (fax receive).
            /// </summary>
            public OID_IsSecureFuntionLockOn()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.3.0")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockOn;
            }
        }

        // OID_IsSecureFuntionLockPrintEnableを取得する
        public class OID_IsSecureFuntionLockPrintEnable : IntegerMIBQueryObject
        {
            public OID_IsSecureFuntionLockPrintEnable()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.5.1.4.11")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockPrintEnable;
            }
        }

        // OID_IsSecureFuntionLockScanEnableを取得する
        public class OID_IsSecureFuntionLockScanEnable : IntegerMIBQueryObject
        {
            public OID_IsSecureFuntionLockScanEnable()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.5.1.4.5")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockScanEnable;
            }
        }

        // OID_IsSecureFuntionLockCopyEnableを取得する
        public class OID_IsSecureFuntionLockCopyEnable : IntegerMIBQueryObject
        {
            public OID_IsSecureFuntionLockCopyEnable()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.5.1.4.10")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockCopyEnable;
            }
        }

        // OID_IsSecureFuntionLockFaxTxEnableを取得する
        public class OID_IsSecureFuntionLockFaxTxEnable : IntegerMIBQueryObject
        {
            public OID_IsSecureFuntionLockFaxTxEnable()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.5.1.4.3")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockFaxTxEnable;
            }
        }

        // OID_IsSecureFuntionLockFaxRxEnableを取得する
        public class OID_IsSecureFuntionLockFaxRxEnable : IntegerMIBQueryObject
        {
            public OID_IsSecureFuntionLockFaxRxEnable()
                : base(MIBQueryType.TableEntry,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.1.2.63.5.1.4.4")
            {
                OidType = PredefinedOidType.OID_IsSecureFuntionLockFaxRxEnable;
            }
        }

        // OID_FirmwareRomSubVersionを取得する
        public class OID_FirmwareRomSubVersion : StringMIBQueryObject
        {
            /// <summary>
            /// Scalar text value, requested with ".0" appended.
            /// </summary>
            public OID_FirmwareRomSubVersion()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.24")
            {
                OidType = PredefinedOidType.OID_FirmwareRomSubVersion;
            }
        }

        // OID_BrFuncCapabilityを取得する
        public class OID_BrFuncCapability : StringMIBQueryObject
        {
            public OID_BrFuncCapability()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.81")
            {
                OidType = PredefinedOidType.OID_BrFuncCapability;
            }
        }
        
        // OID_BrLifePagecntFunctionを取得する
        public class OID_BrLifePagecntFunction : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar integers at "...5.5.70.3" and, in the next class, "...5.5.70.4", returned as
            /// reported.
            /// </summary>
            public OID_BrLifePagecntFunction()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.70.3")
            {
                OidType = PredefinedOidType.OID_BrLifePagecntFunction;
            }
        }

        // OID_BrInfoSupplyTypeを取得する
        public class OID_BrInfoSupplyType : IntegerMIBQueryObject
        {
            public OID_BrInfoSupplyType()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.70.4")
            {
                OidType = PredefinedOidType.OID_BrInfoSupplyType;
            }
        }

        // Usage-log (BOC) reporting. The four numbers below (scalars 91 to 94 under
        // 1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5) are the project's own choice; no source here gives them.

        // Reads OID_BOCSupport: 1 when the device can report usage logs
        public class OID_BOCSupport : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar, so the request goes to "...5.5.91.0". The answer is returned as a raw
            /// integer and is not turned into a boolean.
            /// </summary>
            public OID_BOCSupport()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.91")
            {
                OidType = PredefinedOidType.OID_BOCSupport;
            }
        }

        // Reads OID_BOCEnable: usage-log reporting switch (1 on, 0 off)
        public class OID_BOCEnable : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar at "...5.5.92.0", read as an integer.
            /// </summary>
            public OID_BOCEnable()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.92")
            {
                OidType = PredefinedOidType.OID_BOCEnable;
            }
        }

        // Reads OID_BOCOPEEnable: the OPE usage-log switch (1 on, 0 off)
        public class OID_BOCOPEEnable : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar at "...5.5.93.0", read as an integer.
            /// </summary>
            public OID_BOCOPEEnable()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.93")
            {
                OidType = PredefinedOidType.OID_BOCOPEEnable;
            }
        }

        // Reads OID_BrMySoraClientEnable: reporting client switch (1 on, 0 off)
        public class OID_BrMySoraClientEnable : IntegerMIBQueryObject
        {
            /// <summary>
            /// Scalar at "...5.5.94.0", read as an integer.
            /// </summary>
            public OID_BrMySoraClientEnable()
                : base(MIBQueryType.Scalar,
                "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.94")
            {
                OidType = PredefinedOidType.OID_BrMySoraClientEnable;
            }
        }
        
        /// <summary>
        /// Reads scalar "1.3.6.1.2.1.25.1.2.0" and returns its octets undecoded; turning them into
        /// a date is left to the caller.
        /// </summary>
        public class OID_HrSystemDate : ByteArraysMIBQueryObject
        {
            public OID_HrSystemDate() : base(MIBQueryType.Scalar, "1.3.6.1.2.1.25.1.2")
            {
                OidType = PredefinedOidType.OID_HrSystemDate;
            }
        }

        // OIDの種別判別用Enum
        public enum PredefinedOidType
        {
            /// <summary>
            /// Members take implicit values 0, 1, 2 and so on in declaration order, so inserting
            /// one shifts every later value. Row children of table queries never set OidType and
            /// hold 0, this first member.
            /// </summary>
            OID_SerialNumber,
            OID_VendorID,
            OID_StatusDisplay,
            OID_InterfaceMacAddress,
            OID_ModelName,
            OID_NodeName,
            OID_LanMac,
            OID_WlanMac,
            OID_WidiMac,
            OID_Location,
            OID_Contact,
            OID_IPAddress,
            OID_PrintEngineType,
            OID_PrintColor,
            OID_PrintDuplex,
            OID_PrintPSSupport,
            OID_PrintHBPSupport,
            OID_PrintBrCommonPDLSupport,
            /// <summary>
            /// The key used by OID_PrintBrCommonPDLAutoRotate.
            /// </summary>
            OID_PrintRendatixCommonPDLAutoRotate, 
            OID_PrintPapersSupport,
            /// <summary>
            /// Shared by OID_PrintPaperFeedingTraysSupport and OID_PrintPaperEjectionTray.
            /// </summary>
            OID_PrintPaperFeedingTraysSupport,
            OID_ScanSupport,
            OID_ScanMultiFeed,
            OID_ScanDuplex,
            OID_ScanSkewAdjust,
            OID_ScanProtocol,
            OID_ScanAutoCrop,
            OID_ScanCarrierSheet,
            OID_ScanMainResMax,
            OID_ScanColor,
            OID_ScanColorType,
            OID_ScanDetectJam,
            OID_ScanADFFrontWidthMax,
            OID_ScanADFFrontWidthMin,
            OID_ScanADFFrontHeightMax,
            OID_ScanADFFrontHeightMin,
            OID_ScanADFBackWidthMax,
            OID_ScanADFBackWidthMin,
            OID_ScanADFBackHeightMax,
            OID_ScanADFBackHeightMin,
            OID_ScanAutoDocumentSizeFormedSupport,
            OID_ScanAutoDocumentSizeUnformedSupport,
            OID_ScanCornerScanSupport,
            OID_ScanCornerScanExcessSizeTop,
            OID_ScanCornerScanExcessSizeBottom,
            OID_ScanCornerScanExcessSizeLeft,
            OID_ScanCornerScanExcessSizeRight,
            OID_ScanFlatbedWidthMax,
            OID_ScanFlatbedHeightMax,
            OID_ScanLongDocumentSupport,
            OID_ScanLongDocumentMax,
            OID_PhoenixSupport,
            OID_PhoenixEnabled,
            OID_PhoenixVersion,
            OID_FaxSupport,
            OID_FaxCurrentReceiveMode,
            OID_FaxMaxMemoryCount,
            OID_FaxReceiveModeSupport,
            OID_FaxReceiveModePrint,
            OID_FaxReceiveModeStorage,
            OID_FaxReceiveModeStoragePrint,
            OID_FaxReceiveModeCache,
            OID_FaxReceiveModeCachePrint,
            OID_DeviceStatusCode,
            OID_DeviceStatusType,
            OID_DeviceStatusDisplayText,
            OID_ScanCopyScanSupport,
            OID_PrintCopyPrintSupport,
            OID_VendorName,
            OID_Custom,
            /// <summary>
            /// Key of the character-set query class. The instance EvaluateOIDs creates for its own
            /// character-set step is not stored under it.
            /// </summary>
            OID_LocalizationCharacterSet,
            OID_FaxStationIDType,
            OID_FaxStationID,
            OID_FaxDialPrefixMode,
            OID_FaxDialPrefixNumber,
            OID_FaxMemoryReceiveCount,
            OID_FaxMemoryReceiveNearFullCount,
            OID_FaxMemoryReceiveMemoryFull,
            OID_FaxNewMemoryReceiveCount,
            OID_FirmwareVersion,
            OID_FirmwareVersionForADS3,
            OID_MainFirmwareVersionForADS3,
            OID_PrtMarkerColorant,
            OID_BrInfoManintenance,
            OID_BrInfoManintenance2,
            OID_BrInfoMaintenance3,
            OID_PrtAlertDescription,
            OID_BrScanCountType,
            OID_BrScanCountCounter,
            OID_PrtGeneralCurrentLocalization,
            OID_PrtLocalizationCharacterSet,
            OID_PrtAlertDescriptionByteArray,
            OID_BrInfoAlertStatusDescription,
            OID_FaxReceiveModeSupportEx,
            OID_SupplyCartridgeNumber,
            OID_SupplyCartridgeColor,
            OID_IsSecureFuntionLockOn,
            OID_IsSecureFuntionLockPrintEnable,
            OID_IsSecureFuntionLockScanEnable,
            OID_IsSecureFuntionLockCopyEnable,
            OID_IsSecureFuntionLockFaxTxEnable,
            OID_IsSecureFuntionLockFaxRxEnable,
            OID_FirmwareRomSubVersion,
            OID_BrLifePagecntFunction,
            OID_BrInfoSupplyType,
            OID_BrFuncCapability,
            OID_HrSystemDate,
            OID_BrInfoSubscCapability,
            OID_BOCSupport,
            OID_BOCEnable,
            OID_BOCOPEEnable,
            OID_BrMySoraClientEnable,
        };
    }
}
