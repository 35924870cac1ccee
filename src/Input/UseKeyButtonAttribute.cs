/*
 * For each game key, holds its bound DirectInput key and its current press state. These are stored
 * as attributes on the UseKeyButton enum values and fetched through the GetAtt extension.
 */
using System;

namespace QuickEscaper3.Game.Input
{
    static class UseKeyButtonEx
    {
        public static UseKeyButtonAttribute GetAtt(this UseKeyButton ex)
        {
            return UseKeyButtonAttribute.GetAtt(ex);
        }
    }

    sealed class UseKeyButtonAttribute : Attribute // キー属性クラス
    {
        /// <summary>
        /// GetAtt casts the enum value to an int and uses it as an index into this array.
        /// </summary>
        private static UseKeyButtonAttribute[] ary =
            AttributeLoader.LoadFromEnumAll<UseKeyButton, UseKeyButtonAttribute>();

        public static UseKeyButtonAttribute GetAtt(UseKeyButton e)
        {
            return ary[(int)e];
        }

        // DirectInput.Key
        public SharpDX.DirectInput.Key NowKey;

        // キー状態
        public UseKeyState NowState;

        public UseKeyButtonAttribute(SharpDX.DirectInput.Key defaultKey)
        {
            NowKey = defaultKey;
        }
    }
}
