using SharpDX;

namespace QuickEscaper3.Game.GUI
{
    /// <summary>
    /// キャラクター等の向く方向を表す列挙型です。
    /// </summary>
    internal enum Direction
    {
        /// <summary>
        /// Only two values exist, so random picks need just one coin flip.
        /// </summary>
        Left,// 左向き です。
        Right,// 右向き です。
    }
}
