namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// 難易度を表す列挙型です。
    /// </summary>
    internal enum GameMode
    {
        // かんたんモードです。
        Easy,

        // ふつうモードです。
        Medium,

        // むずかしいモードです。
        Hard,

        // ちょう★むずかしいモードです。
        VeryHard,

        // むりだよモードです。
        Last,
    }
}
