/*
 * The single door key on the current floor, drawn and collectable only while IsGet is false.
 * Updata picks it up when the player overlaps it and adds one point. DoorState reads IsGet to
 * decide whether the door is open.
 */
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;

namespace QuickEscaper3.Game.State
{
    sealed class KeyState : IMapObjectState
    {
        public static readonly KeyState Instance = new KeyState();

        public Direction Direction { get; set; }

        public BitmapResource Sprite => BitmapResource.DoorKey;

        public SharpDX.Vector2 Point { get; set; }

        public float X
        {
            get { return Point.X; }
            set { Point = new SharpDX.Vector2(value, Point.Y); }
        }

        public float Y
        {
            get { return Point.Y; }
            set { Point = new SharpDX.Vector2(Point.X, value); }
        }

        public SharpDX.Size2F Size => Sprite.GetAtt().FrameSize;

        public float Width => Size.Width;

        public float Height => Size.Height;

        public RectangleF BodyRect => new RectangleF(X, Y, Width, Height);

        // キーを持っていればtrue 
        public bool IsGet { get; set; }

        private KeyState()
        {
        }

        public void Init()
        {
            // Init marks the key as held, so right afterwards it is hidden, cannot be collected,
            // and the door counts as open.
            IsGet = true;
            // Placed at x 200, resting on the bottom of the map.
            X = 200;
            Direction = Direction.Right;
            Y = ActionScene.MapHeight - Height;
        }

        public void Render(DisplayRenderer dr)
        {
            if (!IsGet) dr.DrawImage(Sprite, Direction, X, Y);
        }

        public void Updata()
        {
            PlayerState pl = PlayerState.Instance;
            // The & does not short-circuit, so the overlap test runs even when the key is already
            // held; once IsGet turns true, no further pickups happen.
            if (!IsGet & pl.BodyRect.Intersects(BodyRect))
            {
                pl.AddScore(1);
                IsGet = true;
            }
        }
    }
}
