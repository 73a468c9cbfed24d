using System.Collections.Generic;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// 各機能がサポートされる状態かの情報           
    ///   </summary>
    public class QueryCapabilities
    {
        /// <summary>
        /// サポートされるQueryParamを取得・設定します
        /// </summary>
        public List<QueryParam> SupportParams { get; set; }

        /// <summary>
        /// Set capability support information.
        /// </summary>
        internal QuerySerializableObject SerializedData { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="supportParams">サポートされるQueryParamのリスト</param>
        public QueryCapabilities(List<QueryParam> supportParams = null)
        {
            // SupportParams stays null when no list is passed.
            SupportParams = supportParams;
        }

        /// <summary>
        /// Retrieve a serializable object to indicate capability
        /// </summary>
        public AppDevKit.Common.SerializableObject GetSerializableObject()
        {
            // Returns null until SerializedData has been assigned.
            return SerializedData;
        }
    }
}
