/*
 * The single exit door of the current floor, drawn closed until KeyState reports the key as held.
 * Init places it near the bottom right of the map. Once the key is held, Updata moves the player
 * to the next floor when they press Up while overlapping the door.
 */
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.Resource;
using SharpDX;

namespace QuickEscaper3.Game.State
{
    sealed class DoorState : IMapObjectState
    {
        public static readonly DoorState Instance = new DoorState();

        public Direction Direction { get; set; }

        /// <summary>
        /// Chosen each time it is read, so Size and BodyRect follow the open or closed bitmap.
        /// </summary>
        public BitmapResource Sprite
        {
            get
            {
                if (!KeyState.Instance.IsGet) return BitmapResource.DoorClose;
                else return BitmapResource.DoorOpen;
            }
        }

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

        private DoorState() { }

        public void Init()
        {
            Direction = Direction.Right;
            // Leaves a gap of one door width to the right edge and sits flush with the bottom of
            // the map.
            X = ActionScene.MapWidth - Width * 2;
            Y = ActionScene.MapHeight - Height;
        }

        public void Render(DisplayRenderer dr)
        {
            dr.DrawImage(Sprite, Direction, X, Y);
        }

        public void Updata(KeyboardEvent input, ActionScene scene)
        {
            PlayerState pl = PlayerState.Instance;
            if (!KeyState.Instance.IsGet) return;

            // Testing StartPress rather than a held state means that holding Up advances only one
            // floor.
            if (input.GetUseKeyState(UseKeyButton.Up) == UseKeyState.StartPress)
            {
                if (pl.BodyRect.Intersects(BodyRect))
                {
                    // Adds 180 to the time limit and raises the floor, then reinitializes the
                    // floor state and the scene display.
                    pl.TimeLimit += 180;
                    pl.NowFloor += 1;
                    StateInitializer.InitStartFloor();
                    scene.InitDisplay();
                }
            }
        }
    }
}
