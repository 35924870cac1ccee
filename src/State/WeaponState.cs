/*
 * Holds an attack hitbox that belongs to one character: UseTime counts down the frames it stays
 * active, and while active each Move runs MoveAction to place it relative to its user. The
 * constructor installs a default placement beside the user and applies it once, and Init can later
 * swap in power, guard-crushing and a different placement.
 */
using System;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;

namespace QuickEscaper3.Game.State
{
    /// <summary>
    /// 武器の状態を管理、表すクラスです。
    /// </summary>
    internal sealed class WeaponState : IMapObjectState
    {
        /// <summary>
        /// 武器を使うキャラクターの状態。
        /// </summary>
        public ICharacterState User { get; private set; }

        // ステージ上の座標のベクトル。
        public Vector2 Point { get; set; }
        
        // ステージ上の座標のX成分。
        public float X
        {
            get { return Point.X; }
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
        /// 使われているかどうか。
        /// </summary>
        public bool IsUsing { get { return (UseTime > 0); } }

        /// <summary>
        /// 向いている方向。
        /// </summary>
        public Direction Direction { get; set; }

        /// <summary>
        /// スプライトです。
        /// </summary>
        public BitmapResource Sprite { get; set; }

        /// <summary>
        /// 使われている時間。
        /// </summary>
        public int UseTime { get; set; }

        /// <summary>
        /// 攻撃力です。
        /// </summary>
        public int Power { get; private set; }

        /// <summary>
        /// ガードを崩すかどうか。
        /// </summary>
        public bool IsGuardCrush { get; private set; }

        /// <summary>
        /// 武器の移動を制御するメソッドを表すデリゲート。
        /// </summary>
        public Action<WeaponState> MoveAction { get; private set; }

        /// <summary>
        /// WeaponStateクラスのコンストラクタです。
        /// </summary>
        public WeaponState(ICharacterState user)
        {
            User = user;
            Sprite = BitmapResource.PlayerAttack;
            MoveAction = delegate(WeaponState weapon)
            {
                weapon.Direction = User.Direction;
                // Offset by one user width along the facing factor; a user at X 100 and 20 wide,
                // with a factor of 1, puts the weapon at X 120.
                weapon.X = User.X + User.Width * User.Direction.GetHorizonFloat();
                weapon.Y = User.Y;
            };
        
            // Running the placement once here gives the weapon a position before the first Move.
            MoveAction(this);
        }
        
        /// <summary>
        /// フィールドを初期化します。
        /// </summary>
        /// <param name="power">攻撃力。</param>
        /// <param name="isGuardCrush">ガードを崩すかどうか。</param>
        /// <param name="moveAction">武器の移動を制御するメソッド。</param>
        public void Init(int power, bool isGuardCrush, Action<WeaponState> moveAction)
        {
            // Until Init runs, Power is 0 and IsGuardCrush is false.
            Power = power;
            IsGuardCrush = isGuardCrush;
            // The given delegate replaces the default placement, and Move calls it with no null
            // check, so moveAction must not be null once the weapon is used.
            MoveAction = moveAction;
        }
        
        /// <summary>
        /// 武器を移動させます。
        /// </summary>
        public void Move()
        {
            // Decrement comes before the check and is clamped at 0; with UseTime 3, Move leaves 2
            // and 1 (MoveAction runs) then 0 (inactive), so the weapon moves on two calls.
            UseTime--;
            UseTime = (UseTime < 0) ? 0 : UseTime;

            if (IsUsing)
            {
                MoveAction(this);
            }
        }
        
        /// <summary>
        /// 武器を描画します。
        /// </summary>
        public void Render(DisplayRenderer dr)
        {
            // Nothing is drawn once UseTime has run down to 0.
            if (IsUsing)
            {
                dr.DrawImage(Sprite, Direction, X, Y);
            }
        }
    }
}
