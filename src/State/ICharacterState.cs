namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// 武器を使い、弾を撃つキャラクターの状態を表すインターフェースです。
    /// </summary>
    internal interface ICharacterState : IMapObjectState
    {
    }
}
