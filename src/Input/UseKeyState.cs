namespace QuickEscaper3.Game.Input
{
    /// <summary>
    /// 使用するキーの押下の情報列挙型。
    /// </summary>
    internal enum UseKeyState
    {
        // 押されていない / 押しててもカウントしていない等
        NotPress,

        // 押されだした瞬間
        StartPress,

        // 押されている
        Pressing,
    }

}
