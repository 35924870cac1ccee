/*
 * Keeps the player's stats and movement in one shared instance. This covers life, time limit,
 * score and multiplier, plus walking, jumping, attacking and invincibility after a hit. Reset sets
 * up a new game, and InitFloorStartTime puts the player back on the floor when a floor starts.
 * Each frame Updata runs, in order, the invincibility countdown, the time countdown, horizontal
 * movement, jump physics and the attack check. All times are counted in frames, at 60 per second.
 */
namespace QuickEscaper3.Game.State {
    using QuickEscaper3.Game.GUI;
    using QuickEscaper3.Game.Input;
    using QuickEscaper3.Game.Resource;
    using SharpDX;


    internal sealed class PlayerState : ICharacterState, IMapObjectState {

        public static readonly PlayerState Instance = new PlayerState();

        /// <summary>
        /// Upward speed set on a jump. Gravity adds 1 per frame, so the player rises 11 + 10 + … +
        /// 1 = 66 px before falling.
        /// </summary>
        private const float jumpPower = -12;
        public const int LifeMax = 7;
        public const int LifeDefault = 4;
        public const int LifeHeel = 1;
        public const float Fps = 60;
        /// <summary>
        /// In frames: 600 (10 s), 300 (5 s) and 180 (3 s).
        /// </summary>
        public const float TimeLimitMax = Fps * 10;
        public const float TimeLimitDefault = Fps * 5;
        public const float TimeLimitHeel = Fps * 3;

        private int life;
        private float timeLimit;

        /// <summary>
        /// 自機のライフ
        /// </summary>
        public int Life { get { return life; } set { life = MathUtil.Clamp( value, 0, LifeMax ); } }

        /// <summary>
        /// Life's setter clamps it to 0..7, so IsDead holds once damage takes it to zero, and
        /// further damage keeps it there.
        /// </summary>
        public bool IsDead { get { return Life == 0; } }

        public bool IsLifeMax { get { return Life == LifeMax; } }

        public bool IsLifeFew { get { return Life <= 2; } }

        /// <summary>
        /// 自機のタイム制限
        /// </summary>
        public float TimeLimit { get { return timeLimit; } set { timeLimit = MathUtil.Clamp( value, 0, TimeLimitMax ); } }

        /// <summary>
        /// TimeLimit's setter clamps it to 0..600, so the countdown stops at exactly 0 and this
        /// equality test works.
        /// </summary>
        public bool IsTimeOut { get { return TimeLimit == 0; } }

        public bool IsTimeMax { get { return TimeLimit == TimeLimitMax; } }

        /// <summary>
        /// A ratio from 0 to 1 for the time bar: 300 frames left gives 0.5.
        /// </summary>
        public float TimeBarWidthPercent { get { return TimeLimit / TimeLimitMax; } }

        /// <summary>
        /// 自機の現在の階
        /// </summary>
        public int NowFloor { get; set; }

        public string NowFloorText {
            // NowFloor counts from 0 but is shown from 1, so floor 0 reads as フロア 1.
            get { return "フロア " + ( NowFloor + 1 ); }
        }

        public int Score { get; private set; }

        public string ScoreText { get { return Score + " 点"; } }

        public int ScoreMultipleItemGetCount { get; set; }

        /// <summary>
        /// The multiplier starts at 1 and rises by one per multiplier item. Damage and LifePinch
        /// reset the count.
        /// </summary>
        public int ScoreMultiple { get { return ScoreMultipleItemGetCount + 1; } }


        public Direction Direction { get; private set; }


        public BitmapResource Sprite { get { return BitmapResource.Player; } }
        public Vector2 Point { get; set; }

        public float X { get { return Point.X; } set { Point = new Vector2( value, Point.Y ); } }
        public float Y { get { return Point.Y; } set { Point = new Vector2( Point.X, value ); } }

        public Size2F Size { get { return Sprite.GetAtt().FrameSize; } }
        public float Width { get { return Size.Width; } }
        public float Height { get { return Size.Height; } }

        public RectangleF BodyRect { get { return new RectangleF( X, Y, Width, Height ); } }

        /// <summary>
        /// プレイヤーの近くにいるかどうかの距離
        /// </summary>
        public RectangleF NearRect { get { return new RectangleF( X - 30, Y, Width + 60, Height ); } }

        /// <summary>
        /// 足場とプレイヤーの位置のオフセットＹ
        /// </summary>
        public float StartOffsetY { get { return this.Height; } }

        /// <summary>
        /// Vertical speed in pixels per frame, negative while rising.
        /// </summary>
        public float Gravity { get; private set; }

        /// <summary>
        /// True while standing on the floor; a jump can start only then.
        /// </summary>
        public bool CanJump { get; private set; }

        /// <summary>
        /// Horizontal speed, from -4 to 4 px per frame, negative for left.
        /// </summary>
        public float AddWalkSpeed { get; private set; }

        public WeaponState Weapon { get; private set; }

        /// <summary>
        /// Cooldown in frames before another attack can start.
        /// </summary>
        public int NotWeaponUseTime { get; private set; }

        /// <summary>
        /// Frames of invincibility left. It can go below zero, because IsInvinsible only tests &gt;
        /// 0.
        /// </summary>
        public int InvinsibleTime { get; private set; }

        public bool IsInvinsible { get { return InvinsibleTime > 0; } }

        private PlayerState() {
            this.Weapon = new WeaponState( this );
        }

        public void Reset() {
            // Reset covers whole-game values; position and physics are set by InitFloorStartTime.
            Direction = Direction.Right;
            Life = PlayerState.LifeDefault;
            TimeLimit = PlayerState.TimeLimitDefault;
            NowFloor = 0;
            Score = 0;
            ScoreMultipleItemGetCount = 0;
        }

        public void InitFloorStartTime() {
            // Starts at x = 20, standing on the floor, at rest and not invincible.
            X = ActionScene.OffsetX;
            Y = ActionScene.MapHeight - this.StartOffsetY;
            AddWalkSpeed = 0;
            Gravity = 0;
            CanJump = true;
            Weapon.UseTime = 0;
            InvinsibleTime = 0;
        }

        public void Render( DisplayRenderer dr ) {
            // The weapon is drawn first, so the player sprite covers it where they overlap.
            Weapon.Render( dr );
            if( !IsInvinsible ) {
                dr.DrawImage( Sprite, Direction, X, Y );
            } else {
                dr.DrawImageMask( Sprite, Color.White, Direction, X, Y );
            }
        }

        public void Updata( KeyboardEvent e ) {
            // Damage sets 90, so the player then stays invincible for about 90 frames, or 1.5 s.
            this.InvinsibleTime -= 1;
            TimeDown();
            Move( e );
            Jump( e );
            Attack( e );
        }

        private void TimeDown() {
            if( !IsInvinsible ) { // 無敵ではないなら
                // Time stands still while the player is invincible.
                TimeLimit -= 1;
            }
            if( IsTimeOut ) {
                // A timeout costs a life, but AddDamage refills the time to 300 frames and grants
                // invincibility, so the next timeout comes 300 frames after invincibility ends.
                AddDamage(); // ダメージ
            }
        }


        private void Attack( KeyboardEvent e ) {
            //========================================
            // 攻撃
            //========================================
            NotWeaponUseTime -= 1;
            // Clamped at 0 so that the == 0 test below can pass.
            NotWeaponUseTime = NotWeaponUseTime < 0 ? 0 : NotWeaponUseTime;
            // Needs a fresh press, no weapon in use and no cooldown, so holding the key doesn't
            // repeat attacks.
            if( ( !Weapon.IsUsing & NotWeaponUseTime == 0 ) && ( e.GetUseKeyState( UseKeyButton.Attack ) == UseKeyState.StartPress ) ) {
                // Airborne and moving gives a spin attack; standing, or airborne without
                // horizontal speed, gives the normal one.
                if( !this.CanJump ) {
                    if( this.AddWalkSpeed == 0 ) {
                        AddNormalAttack();
                    } else {
                        this.AddSpinAttack();
                    }
                } else {
                    this.AddNormalAttack();
                }
                // The weapon runs for 10 frames, and the next attack waits 15 frames.
                Weapon.UseTime = 10;
                NotWeaponUseTime = 15;
            }
            // Weapon.Move runs every frame, whether or not an attack started.
            Weapon.Move();
        }

        private void AddSpinAttack() {
            Weapon.Sprite = BitmapResource.PlayerSpinAttack;
            // The callback places the weapon one player width left of and one height above the
            // player.
            Weapon.Init( 3, true, ( weapon ) => {
                weapon.Direction = this.Direction;
                weapon.X = this.X - Width;
                weapon.Y = this.Y - Height;
            } );
        }

        private void AddNormalAttack() {
            Weapon.Sprite = BitmapResource.PlayerAttack;
            Weapon.Init( 1, false, ( weapon ) => {
                weapon.Direction = this.Direction;
                // One weapon width ahead in the facing direction: facing left at X = 100 with a
                // 20-px weapon puts it at 80.
                weapon.X = this.X + ( weapon.Width * this.Direction.GetHorizonFloat() );
                weapon.Y = this.Y;
            } );
        }

        private void Move( KeyboardEvent e ) {
            // 左右移動
            if( e.IsUseKeyPress( UseKeyButton.Left ) ) {
                // Accelerates 0.5 per frame up to 4 pixels per frame.
                AddWalkSpeed += -0.5f;
                // Left is checked before Right, so holding both moves left. Turning from +4 passes
                // through 0 over 8 frames, while the facing flips at once.
                if( AddWalkSpeed < -4 ) {
                    AddWalkSpeed = -4;
                }
                Direction = Direction.Left;
            } else if( e.IsUseKeyPress( UseKeyButton.Right ) ) {
                AddWalkSpeed += 0.5f;
                if( AddWalkSpeed > 4 ) {
                    AddWalkSpeed = 4;
                }
                Direction = Direction.Right;
            } else if( AddWalkSpeed < 0 ) {
                // With no key held, speed eases back by 0.125 per frame, so it takes 32 frames to
                // stop from 4.
                AddWalkSpeed += 0.125f;
                if( AddWalkSpeed > 0 ) {
                    AddWalkSpeed = 0;
                }
            } else if( AddWalkSpeed > 0 ) {
                AddWalkSpeed -= 0.125f;
                if( AddWalkSpeed < 0 ) {
                    AddWalkSpeed = 0;
                }
            }
            X += AddWalkSpeed;
            // Keeps the whole sprite inside the 400-px map.
            X = MathUtil.Clamp( X, 0, ActionScene.MapWidth - Width );
        }

        private void Jump( KeyboardEvent e ) {
            // ジャンプ
            if( !CanJump ) {        // ジャンプ中なら
                // Gravity is a velocity that grows by 1 each frame, and Y grows downward.
                Gravity += 1;
                Y += Gravity;
                // Landing snaps the player to the floor line and allows jumping again.
                if( Y > ActionScene.MapHeight - StartOffsetY ) {
                    Y = ActionScene.MapHeight - StartOffsetY;
                    Gravity = 0;
                    CanJump = true;
                }
            } else {
                if( e.GetUseKeyState( UseKeyButton.OkayAndJump ) == UseKeyState.StartPress ) {
                    // The jump only sets the speed; movement starts on the next frame.
                    Gravity = jumpPower;
                    CanJump = false;
                }
            }
        }

        public void AddDamage() {
            // Hits during invincibility are ignored entirely, including timeout damage.
            if( !IsInvinsible ) { // 無敵ではないなら
                // Time is raised to at least 300 frames but never lowered.
                TimeLimit = TimeLimit < TimeLimitDefault ? TimeLimitDefault : TimeLimit;
                ScoreMultipleItemGetCount = 0;
                Life -= 1;
                this.InvinsibleTime = 90;
            }
        }

        public void AddScore( int addScore ) {
            // Points are multiplied, so 100 with ScoreMultiple 3 adds 300.
            this.Score += addScore * ScoreMultiple;
        }
    }
}
