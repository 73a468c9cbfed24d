using System;
using System.Reflection;

namespace Norvirex.AppDevKit.Query2.ETC.EnumExtension
{
    /// <summary>
    /// Gives an enum member the text by which the device names it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with the member's text.
        /// </summary>
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        /// <summary>
        /// The member's text.
        /// </summary>
        public string Value { get; }
    }

    /// <summary>
    /// Reads the StringValueAttribute of an enum member.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the text of the member's StringValueAttribute, or null when it has none.
        /// </summary>
        public static string GetString(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<StringValueAttribute>()?.Value;
        }
    }
}
