using SharpDX.DirectInput;

namespace QuickEscaper3.Game.Input
{
    /// <summary>
    /// 使用するキーの列挙型であり、各キーのキーコード属性を持つ。
    /// </summary>
    internal enum UseKeyButton
    {
        // 上キー(方向キーの上) です。
        [UseKeyButtonAttribute(Key.Up)]
        Up,

        // 下キー(方向キーの下) です。
        [UseKeyButtonAttribute(Key.Down)]
        Down,

        // 左キー(方向キーの左) です。
        [UseKeyButtonAttribute(Key.Left)]
        Left,

        // 右キー(方向キーの右) です。
        [UseKeyButtonAttribute(Key.Right)]
        Right,

        // 決定/ジャンプ(Zキー) です。
        [UseKeyButtonAttribute(Key.Z)]
        OkayAndJump,

        // 攻撃(Xキー) です。
        [UseKeyButtonAttribute(Key.X)]
        Attack,

        // ポーズ(Pキー) です。
        [UseKeyButtonAttribute(Key.P)]
        Pause,
    }
}
