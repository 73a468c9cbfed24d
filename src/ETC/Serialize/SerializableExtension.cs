/*
 * Gives SerializableObject's static XML serialize and deserialize helpers extension-method forms
 * that pass each call straight through.
 */
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.ETC.Serialize
{
    public static class SerializableExtension
    {
        /// <summary>
        /// 指定のオブジェクトをXML形式にシリアライズします。
        /// </summary>
        /// <returns>シリアライズした文字列</returns>
        public static string SerializeToXmlString(this SerializableObject obj)
        {
            return SerializableObject.SerializeToXmlString(obj);
        }

        /// <summary>
        /// Works on any string, with parsing and failure behavior decided by
        /// SerializableObject.DeserializeFrom.
        /// </summary>
        public static T DeserializeFrom<T>(this string data) where T : class
        {
            return SerializableObject.DeserializeFrom<T>(data);
        }
    }
}
