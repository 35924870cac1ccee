/*
 * Reads one attribute type from every member of an enum through reflection on the enum's fields,
 * and wraps Enum.GetValues and Enum.Parse with generic casts. LoadFromEnumAll builds on GetValues,
 * so its result lines up index by index with the values GetValues returns.
 */
using System;
using System.Reflection;

namespace QuickEscaper3.Game
{
    /// <summary>
    /// 列挙型の値の属性をロードするクラスです。
    /// </summary>
    internal static class AttributeLoader
    {
        /// <summary>
        /// 列挙型の値の全属性をロードして配列にして返します。
        /// </summary>
        /// <typeparam name="TEnum">属性を持つ列挙型</typeparam>
        /// <typeparam name="TAtt">属性の型</typeparam>
        /// <returns>列挙された属性の配列</returns>
        public static TAtt[] LoadFromEnumAll<TEnum, TAtt>()
            where TEnum : struct
            where TAtt : Attribute
        {
            // The struct constraint does not limit TEnum to enums; a non-enum struct makes
            // Enum.GetValues throw.
            var enums = EnumHelper.GetValues<TEnum>();
            var r_atts = new TAtt[enums.Length];

            for (int i = 0; i < enums.Length; i++)
            {
                var enum_value = enums[i];
                // Each enum member is a public static field named after the member, so the value's
                // name finds its field.
                FieldInfo info = enum_value.GetType().GetField(enum_value.ToString());
                // A member without the attribute leaves null in its slot.
                r_atts[i] = (TAtt)Attribute.GetCustomAttribute(info, typeof(TAtt));
            }
            return r_atts;
        }
    }

    /// <summary>
    /// 列挙型のヘルパークラス。
    /// </summary>
    internal static class EnumHelper
    {
        /// <summary>
        /// 指定した列挙型の全ての値を配列で返します。
        /// </summary>
        /// <typeparam name="TEnum">取得する列挙型</typeparam>
        /// <returns>指定した列挙型配列</returns>
        public static TEnum[] GetValues<TEnum>() where TEnum : struct
        {
            return (TEnum[])Enum.GetValues(typeof(TEnum));
        }

        /// <summary>
        /// 指定した文字列から列挙型に変換して返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="text">文字列</param>
        /// <returns>変換された列挙型</returns>
        public static TEnum Parse<TEnum>(string text) where TEnum : struct
        {
            // Enum.Parse is case-sensitive here and throws for null or an unknown name.
            return (TEnum)Enum.Parse(typeof(TEnum), text);
        }
    }
}
