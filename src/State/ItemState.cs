/*
 * Holds the single item on the current floor as a shared instance. Its type picks the sprite, and
 * the sprite's frame size gives the hit box. Each frame Updata checks for overlap with the player.
 * On contact it applies the type's effect to PlayerState once and marks the item taken, which also
 * stops it being drawn.
 */
namespace QuickEscaper3.Game.State {
    using QuickEscaper3.Game.GUI;
    using QuickEscaper3.Game.Resource;
    using SharpDX;
    using System;


    internal sealed class ItemState : IMapObjectState {

        public static readonly ItemState Instance = new ItemState();

        public ItemType ItemType { get; set; }

        public Direction Direction { get; set; }


        /// <summary>
        /// An ItemType not listed here throws, and so do Size, Width, Height and BodyRect, which
        /// all go through this property.
        /// </summary>
        public BitmapResource Sprite {
            get {
                switch( ItemType ) {
                    case ItemType.LifeHeel: return BitmapResource.Item0;
                    case ItemType.TimeHeel: return BitmapResource.Item1;
                    case ItemType.ScoreUp0: return BitmapResource.Item2;
                    case ItemType.ScoreUp1: return BitmapResource.Item3;
                    case ItemType.ScoreUp2: return BitmapResource.Item4;
                    case ItemType.LifeHeelMax: return BitmapResource.Item5;
                    case ItemType.LifePinch: return BitmapResource.Item6;
                    case ItemType.ScoreMultipleUp: return BitmapResource.Item7;
                }
                throw new InvalidOperationException();
            }
        }
        public Vector2 Point { get; set; }
        public float X { get { return Point.X; } set { Point = new Vector2( value, Point.Y ); } }
        public float Y { get { return Point.Y; } set { Point = new Vector2( Point.X, value ); } }

        public Size2F Size { get { return Sprite.GetAtt().FrameSize; } }
        public float Width { get { return Size.Width; } }
        public float Height { get { return Size.Height; } }

        public RectangleF BodyRect { get { return new RectangleF( X, Y, Width, Height ); } }

        /// <summary>
        /// True means taken or absent: Render draws nothing and Updata applies no effect.
        /// </summary>
        public bool IsGet { get; set; }


        private ItemState() {
        }

        public void Init() {
            // The item starts taken, so nothing shows or applies until IsGet becomes false.
            IsGet = true;
            // ItemType is set before Y because Height comes from the type's sprite. Y then puts
            // the item's bottom at MapHeight, on the wall row.
            ItemType = ItemType.LifeHeel;
            Direction = Direction.Right;
            X = 200;
            Y = ActionScene.MapHeight - Height;
        }

        public void Render( DisplayRenderer dr ) {
            if( !IsGet ) {
                dr.DrawImage( Sprite, Direction, X, Y );
            }
        }

        public void Updata() {
            PlayerState player = PlayerState.Instance;
            // Score items go through AddScore, so ScoreUp1 with a multiplier of 3 adds 1200
            // points.
            if( !IsGet & player.BodyRect.Intersects( BodyRect ) ) {
                switch( ItemType ) {
                    case ItemType.LifeHeel:
                        if( player.IsLifeMax ) {
                            player.AddScore( 10 );
                        } else {
                            player.Life += 1;
                        }
                        break;
                    case ItemType.TimeHeel:
                        // TimeLimit clamps at 600 frames, so 500 + 180 ends at 600, and reaching
                        // the cap also pays 10 points.
                        player.TimeLimit += PlayerState.TimeLimitHeel;
                        if( player.IsTimeMax ) {
                            player.AddScore( 10 );
                        }
                        break;
                    case ItemType.ScoreUp0:
                        player.AddScore( 100 );
                        break;
                    case ItemType.ScoreUp1:
                        player.AddScore( 400 );
                        break;
                    case ItemType.ScoreUp2:
                        player.AddScore( 1000 );
                        break;
                    case ItemType.LifeHeelMax:
                        if( player.IsLifeMax ) {
                            player.AddScore( 50 );
                        } else {
                            player.Life = PlayerState.LifeMax;
                        }
                        break;
                    case ItemType.LifePinch:
                        // LifePinch raises the time to at least 300 frames, drops life to 1 and
                        // resets the multiplier to 1.
                        if( player.TimeLimit < PlayerState.TimeLimitDefault ) {
                            player.TimeLimit = PlayerState.TimeLimitDefault;
                        }
                        player.Life = 1;
                        player.ScoreMultipleItemGetCount = 0;
                        break;
                    case ItemType.ScoreMultipleUp:
                        // Each pickup raises ScoreMultiple by one, so a count of 2 gives × 3.
                        player.ScoreMultipleItemGetCount += 1;
                        break;
                    default: throw new InvalidOperationException();
                }
                // Set after the effect, so the item acts only once even if the player keeps
                // standing on it.
                IsGet = true;
            }
        }
    }
}
