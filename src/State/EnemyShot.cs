/*
 * Models a projectile fired by an enemy: it copies the shooter's facing and position once, then
 * each Updata moves it sideways at a fixed speed and checks it against the player. All live shots
 * share the static List, and a shot removes itself when it leaves the map or hits the player.
 */
using System.Collections.Generic;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;

namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// 敵が飛ばしたものの状態を表すクラスです。
    /// </summary>
    internal sealed class EnemyShot : IMapObjectState
    {
        /// <summary>
        /// 発射されたオブジェクトのリスト。
        /// </summary>
        public static readonly List<EnemyShot> List = new List<EnemyShot>();

        /// <summary>
        /// スピード情報。
        /// </summary>
        public float Speed { get; private set; }

        /// <summary>
        /// 向き情報。
        /// </summary>
        public Direction Direction { get; private set; }

        /// <summary>
        /// スプライト情報。
        /// </summary>
        public BitmapResource Sprite { get { return BitmapResource.EnemyShot; } }

        // ステージ上の座標のベクトル。
        public Vector2 Point { get; set; }

        // ステージ上の座標のX成分。
        public float X
        {
            get { return Point.X; }
            // Vector2 is a struct, so a component is changed by storing a whole new vector.
            set { Point = new Vector2(value, Point.Y); }
        }

        // ステージ上の座標のY成分。
        public float Y
        {
            get { return Point.Y; }
            set { Point = new Vector2(Point.X, value); }
        }

        // サイズを(幅、高さ)のベクトルで取得する。
        public Size2F Size { get { return Sprite.GetAtt().FrameSize; } }

        // サイズの幅。
        public float Width { get { return Size.Width; } }

        // サイズの高さ。
        public float Height { get { return Size.Height; } }

        // ステージ上の正方形。
        public RectangleF BodyRect { get { return new RectangleF(X, Y, Width, Height); } }

        /// <summary>
        /// EnemyShotクラスのコンストラクタです。
        /// </summary>
        /// <param name="user">撃ったキャラクターの状態。</param>
        /// <param name="shotSpeed">弾の速さ。</param>
        public EnemyShot(ICharacterState user, float shotSpeed)
        {
            Direction = user.Direction;
            // The shot starts 2.5 units right of and below the shooter; its direction is fixed
            // here, so it keeps flying the same way if the shooter turns.
            X = user.X + 2.5F;
            Y = user.Y + 2.5F;
            Speed = shotSpeed;
        }

        /// <summary>
        /// 描画。
        /// </summary>
        /// <param name="dr"></param>
        public void Render(DisplayRenderer dr)
        {
            dr.DrawImage(Sprite, Direction, X, Y);
        }

        /// <summary>
        /// 更新。
        /// </summary>
        public void Updata()
        {
            // A shot can remove itself from List during this call, so code walking List must
            // tolerate removal of the current item, such as by iterating a copy or from the end.
            Move();
            ObjectHit();
        }

        // オブジェクト同士が当たっているか。
        private void ObjectHit()
        {
            var player = PlayerState.Instance;

            if (player.BodyRect.Intersects(BodyRect) == false) return;

            // Removing the shot right after the damage stops one shot from hitting the player
            // again on later frames.
            player.AddDamage();
            List.Remove(this);
        }

        // 移動。
        private void Move()
        {
            int left = 0;
            float right = ActionScene.MapWidth - Width;

            // Speed is scaled by the direction's horizontal factor, which sets the side the shot
            // travels toward.
            X += Speed * Direction.GetHorizonFloat();
            // Bounds 0 and map width minus shot width keep the whole sprite on the map; past
            // either edge the shot is discarded.
            if ((X < left) || (X > right))
            {
                List.Remove(this);
            }
        }
    }
}
