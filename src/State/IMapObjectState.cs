using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;

namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// ステージ上のオブジェクトが実装する状態を表すインターフェースです。
    /// </summary>
    internal interface IMapObjectState
    {
        // 向きを取得します。
        Direction Direction { get; }
        
        // スプライトを取得します。
        BitmapResource Sprite { get; }
        
        // ステージ上の座標を取得、設定します。
        Vector2 Point { get; set; }

        // ステージ上のＸ座標を取得、設定します。
        float X { get; set; }

        // ステージ上のＹ座標を取得、設定します。
        float Y { get; set; }
        
        // サイズを取得します。
        Size2F Size { get; }

        // 幅を取得します。
        float Width { get; }

        // 高さを取得します。
        float Height { get; }

        // 広さの比較に使う正方形の広さと座標を取得します。
        RectangleF BodyRect { get; }
    }
}
