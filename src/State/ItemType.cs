namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// アイテム列挙型。
    /// </summary>
    internal enum ItemType
    {
        // 回復(ライフ最大値)です。
        LifeHeel,

        // 回復(時間)です。
        TimeHeel,

        // 得点0(安い)です。
        ScoreUp0,

        // 得点1(普通)です。
        ScoreUp1,

        // 特典2(高い)です。
        ScoreUp2,

        // ライフ最大値増加です。
        LifeHeelMax,

        // ダメージ(ライフを瀕死の状態に)です。
        LifePinch,

        // 倍率up(倍率1.0up)です。
        ScoreMultipleUp,
    }
}
