using System.Collections.Generic;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis
{
    /// <summary>
    /// 診断で使用するための情報を保持するクラスです。
    /// </summary>
    public class DiagnosisData
    {
        /// <summary>
        /// シリアルを取得します。
        /// </summary>
        public string Serial { get; }

        /// <summary>
        /// モデル名を取得します。
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// 本体に記録されていたファームバージョンを取得します。
        /// </summary>
        public string FirmVersion { get; }

        /// <summary>
        /// 本体に記録されていた国コードを取得します。
        /// </summary>
        public string Country { get; }

        /// <summary>
        /// 取得した生のレスポンスデータを取得します。
        /// </summary>
        public string RawResponseData { get; }

        /// <summary>
        /// 取得した情報のリストを取得します。
        /// </summary>
        public List<KeyValuePair<string, string>> DataList { get; }

        /// <summary>
        /// <see cref="Diagnosis.DiagnosisData"/>の新しいインスタンスを生成します。
        /// </summary>
        /// <param name="serial">シリアルナンバー</param>
        /// <param name="modelName">モデル名</param>
        /// <param name="firmVersion">ファームバージョン</param>
        /// <param name="country">国コード</param>
        /// <param name="rawResponseData">取得した生のレスポンスデータ</param>
        /// <param name="dataList">診断に使用する情報リスト</param>
        public DiagnosisData(string serial, string modelName, string firmVersion, string country, string rawResponseData, IEnumerable<KeyValuePair<string, string>> dataList)
        {
            // The string values are stored as given, and any of them may be null.
            Serial = serial;
            ModelName = modelName;
            FirmVersion = firmVersion;
            Country = country;
            RawResponseData = rawResponseData;
            // The sequence is copied into a new list, so later changes to the caller's collection
            // are not seen here. A null dataList throws ArgumentNullException.
            DataList = dataList.ToList();
        }
    }
}
