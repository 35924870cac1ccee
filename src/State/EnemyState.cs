/*
 * Defines every enemy type as a nested subclass of one abstract base, which holds position, life,
 * invincibility, a weapon and collision handling. Live enemies sit in the shared static List. Each
 * tick, Updata counts down invincibility and resolves hits against the player and the player's
 * weapon. A dead enemy is removed after its score is added; otherwise the weapon moves and the
 * subclass's UpdataAction runs. Subclasses supply only life, score, sprite, spawn height and
 * per-tick behavior, keeping their timers in their own fields.
 */
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;
using System.Collections.Generic;

namespace QuickEscaper3.Game.State
{
    abstract class EnemyState : ICharacterState, IMapObjectState
    {
        /// <summary>
        /// Shared by all enemies; Updata removes an enemy from it when its life reaches zero.
        /// </summary>
        public static readonly List<EnemyState> List = new List<EnemyState>();

        public sealed class Jumper : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 5;

            public override BitmapResource Sprite => BitmapResource.Enemy0;

            public override float StartOffsetY => Height;

            private float time;

            /// <summary>
            /// Hops on a 30-tick cycle. Ticks 1 to 9 rise by 9, 8 and so on down to 1, 45 pixels in
            /// all. Ticks 10 to 19 fall by 9 down to 0, also 45 pixels, which returns it to its
            /// start height. Ticks 20 to 30 stand still, and tick 30 restarts the count.
            /// </summary>
            public override void UpdataAction()
            {
                time++;
                if (time < 10) Y -= 10 - time;
                else if (time < 20) Y += 19 - time;
                else if (time == 30) time = 0;
            }
        }

        public sealed class WalkMan : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 10;

            public override BitmapResource Sprite => BitmapResource.Enemy1;

            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {
                // Moves 1 pixel per tick times Direction.GetHorizonFloat(), is clamped to the
                // range 0 to MapWidth minus Width, and turns around at either edge; the other
                // walkers use the same pattern at different speeds.
                int left = 0; float right = ActionScene.MapWidth - Width;
                X += 1 * Direction.GetHorizonFloat();
                if (X < left) { X = left; Direction = Direction.Right; }
                else if (X > right) { X = right; Direction = Direction.Left; }
            }
        }

        public sealed class FatWalkMan : EnemyState
        {
            public override int MaxLife => 2;

            public override int Score => 20;

            public override BitmapResource Sprite => BitmapResource.Enemy2;

            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {
                int left = 0; float right = ActionScene.MapWidth - Width;
                // A slower walker at 0.7 per tick, with two life points.
                X += 0.7f * Direction.GetHorizonFloat();
                if (X < left) { X = left; Direction = Direction.Right; }
                else if (X > right) { X = right; Direction = Direction.Left; }
            }
        }

        public sealed class Cannon : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 30;

            public override BitmapResource Sprite => BitmapResource.Enemy3;

            public override float StartOffsetY => Height;

            private int shotDelay;

            public override void UpdataAction()
            {
                Turn();
                ShotAdd();
            }

            private void Turn()
            {
                Vector2 plPoint, eneePoint;
                plPoint = PlayerState.Instance.BodyRect.Center;
                eneePoint = BodyRect.Center;

                // When the x centers are equal, the current direction is kept.
                if (plPoint.X < eneePoint.X) Direction = Direction.Left;
                else if (plPoint.X > eneePoint.X) Direction = Direction.Right;
            }

            private void ShotAdd()
            {
                shotDelay++;
                // Fires once when the counter reaches 60 and resets it at 180, so a shot comes
                // every 180 ticks, the first 60 ticks after spawning.
                if (shotDelay == 60) EnemyShot.List.Add(new EnemyShot(this, 1.5f));
                else if (shotDelay == 180) shotDelay = 0;
            }
        }

        public sealed class ShieldMan : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 50;

            public override BitmapResource Sprite => BitmapResource.Enemy4;

            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {
                // Always guarding, so the player's weapon hurts it only with guard crush or from
                // behind, as HitObjects decides.
                IsPlayerAttackGuard = true;
                Move();
            }

            private void Move()
            {
                int left = 0; float right = ActionScene.MapWidth - Width;
                X += 2 * Direction.GetHorizonFloat();
                if (X < left) { X = left; Direction = Direction.Right; }
                else if (X > right) { X = right; Direction = Direction.Left; }
            }
        }

        public sealed class Wheel : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 70;

            public override BitmapResource Sprite => BitmapResource.Enemy5;

            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {
                Turn();
                Move();
            }

            private void Turn()
            {
                Vector2 plPoint, eneePoint;
                plPoint = PlayerState.Instance.BodyRect.Center;
                eneePoint = BodyRect.Center;

                // Turns only when the player's center is more than 100 pixels past its own, so it
                // rolls past the player before coming back.
                if (plPoint.X + 100 < eneePoint.X) Direction = Direction.Left;
                else if (plPoint.X - 100 > eneePoint.X) Direction = Direction.Right;
            }

            private void Move()
            {
                int left = 0; float right = ActionScene.MapWidth - Width;
                X += 3 * Direction.GetHorizonFloat();
                if (X < left) { X = left; Direction = Direction.Right; }
                else if (X > right) { X = right; Direction = Direction.Left; }
            }
        }

        public sealed class ItemMimic : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 100;

            public override BitmapResource Sprite => bmp;

            public override float StartOffsetY => Height;

            /// <summary>
            /// This initial value is what Sprite returns while the base constructor runs, because
            /// the switch below runs only after that; the switch then picks one of seven item
            /// bitmaps at random.
            /// </summary>
            private BitmapResource bmp = BitmapResource.Item0;

            public ItemMimic()
            {
                switch (Randomizer.GetNum(7))
                {
                    case 0: bmp = BitmapResource.Item0; break;
                    case 1: bmp = BitmapResource.Item1; break;
                    case 2: bmp = BitmapResource.Item2; break;
                    case 3: bmp = BitmapResource.Item3; break;
                    case 4: bmp = BitmapResource.Item4; break;
                    case 5: bmp = BitmapResource.Item5; break;
                    case 6: bmp = BitmapResource.Item6; break;
                }
            }

            /// <summary>
            /// Never moves; it stays in place with an item bitmap as its sprite.
            /// </summary>
            public override void UpdataAction()
            {
                
            }
        }

        public sealed class DoorMimic : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 100;

            /// <summary>
            /// Matches the real door's open or closed look, taken from KeyState.
            /// </summary>
            public override BitmapResource Sprite
            {
                get
                {
                    if (KeyState.Instance.IsGet)
                        return BitmapResource.DoorOpen;
                    else return BitmapResource.DoorClose;
                }
            }


            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {

            }
        }

        public sealed class Ghost : EnemyState
        {          
            public override int MaxLife => 1;

            public override int Score => 300;

            public override BitmapResource Sprite => BitmapResource.Enemy6;

            public override float StartOffsetY => Height;

            private int time;

            /// <summary>
            /// Visible for ticks 1 to 29 and hidden from 30 until 100, where the counter restarts,
            /// so it is hidden for 71 of every 100 ticks; Render still draws its weapon while it is
            /// hidden.
            /// </summary>
            public override void UpdataAction()
            {
                time++;
                if (time < 30) IsHide = false;
                else if (time < 100) IsHide = true;
                else if (time == 100) time = 0;
            }
        }

        public sealed class Satellite : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 200;

            public override BitmapResource Sprite => BitmapResource.Enemy7;

            /// <summary>
            /// Spawns 60 pixels higher than a ground enemy.
            /// </summary>
            public override float StartOffsetY => Height + 60;

            private int shotDelay;

            public override void UpdataAction()
            {              
                Turn();
                ShotAdd();
            }

            private void Turn()
            {
                // Stops turning from tick 60 through 80, so all three shots of a burst go the same
                // way.
                if (shotDelay < 60 | shotDelay > 80)
                {
                    Vector2 plPoint, eneePoint;
                    plPoint = PlayerState.Instance.BodyRect.Center;
                    eneePoint = BodyRect.Center;

                    if (plPoint.X < eneePoint.X) Direction = Direction.Left;
                    else if (plPoint.X > eneePoint.X) Direction = Direction.Right;
                }
            }

            private void ShotAdd()
            {
                shotDelay++;
                // Fires a burst at ticks 60, 70 and 80 of each 180-tick cycle.
                if (shotDelay == 60 | shotDelay == 70 | shotDelay == 80)
                    EnemyShot.List.Add(new EnemyShot(this, 3));
                else if (shotDelay == 180) shotDelay = 0;
            }
        }

        public sealed class SwordMan : EnemyState
        {
            public override int MaxLife => 1;

            public override int Score => 300;

            public override BitmapResource Sprite => BitmapResource.Enemy8;

            public override float StartOffsetY => Height;

            private int time;

            public override void UpdataAction()
            {
                // Idle phase: guards, faces the player, and starts an attack once the player's
                // NearRect touches its body.
                if (time == 0)
                {
                    IsPlayerAttackGuard = true;
                    Turn();
                    if (PlayerState.Instance.NearRect.Intersects(BodyRect)) time = 1;
                }
                else
                {
                    // The guard stays down through the whole attack, for 39 ticks, during which it
                    // can be hit from the front.
                    IsPlayerAttackGuard = false;
                    time++;
                    // At tick 20 the weapon appears one body width ahead in the facing direction
                    // with a UseTime of 20; at tick 40 it is switched off and the enemy returns to
                    // idle.
                    if (time == 20)
                    {
                        Weapon.Sprite = BitmapResource.EnemyAttack;
                        Weapon.Init(1, false, weapon =>
                        {
                            weapon.Direction = Direction;
                            weapon.X = X + Width * Direction.GetHorizonFloat();
                            weapon.Y = Y;
                        });
                        Weapon.UseTime = 20;
                    }
                    else if (time == 40) { Weapon.UseTime = 0; time = 0; }
                }
            }

            private void Turn()
            {
                Vector2 plPoint, eneePoint;
                plPoint = PlayerState.Instance.BodyRect.Center;
                eneePoint = BodyRect.Center;

                if (plPoint.X < eneePoint.X) Direction = Direction.Left;
                else if (plPoint.X > eneePoint.X) Direction = Direction.Right;
            }
        }

        public sealed class Slime : EnemyState
        {
            public override int MaxLife => 3;

            public override int Score => 300;

            public override BitmapResource Sprite => BitmapResource.Enemy9;

            public override float StartOffsetY => Height;

            public override void UpdataAction()
            {
                int left = 0; float right = ActionScene.MapWidth - Width;
                // Crawls at 0.2 per tick and takes three hits.
                X += 0.2f * Direction.GetHorizonFloat();
                if (X < left) { X = left; Direction = Direction.Right; }
                else if (X > right) { X = right; Direction = Direction.Left; }
            }
        }

        public abstract int MaxLife { get; }

        private int life;
        /// <summary>
        /// Clamped at zero, so a hit stronger than the remaining life still leaves Life at exactly
        /// 0, which is what IsDead tests.
        /// </summary>
        public int Life { get { return life; } set { life = value < 0 ? 0 : value; } }

        public bool IsDead => Life == 0;

        public Direction Direction { get; set; }

        public Vector2 Point { get; set; }

        public float X
        {
            get { return Point.X; }
            set { Point = new Vector2(value, Point.Y); }
        }

        public float Y
        {
            get { return Point.Y; }
            set { Point = new Vector2(Point.X, value); }
        }

        public Size2F Size => Sprite.GetAtt().FrameSize;

        public float Width => Size.Width;

        public float Height => Size.Height;

        public RectangleF BodyRect => new RectangleF(X, Y, Width, Height);

        public abstract BitmapResource Sprite { get; }

        public WeaponState Weapon { get; private set; }

        public int InvinsibleTime { get; private set; }

        public bool IsInvinsible => InvinsibleTime > 0;

        public bool IsPlayerAttackGuard { get; protected set; }

        public bool IsHide { get; protected set; }

        public abstract float StartOffsetY { get; }

        public abstract int Score { get; }

        public abstract void UpdataAction();

        /// <summary>
        /// Private, so only the nested subclasses can derive from it. MaxLife, StartOffsetY and
        /// Sprite are overrides called here before the subclass constructor body runs, so they must
        /// not rely on state that body sets.
        /// </summary>
        private EnemyState()
        {
            Life = MaxLife;
            X = Randomizer.GetRandomX(this);
            // Places the enemy on the bottom of the map; for a ground enemy, StartOffsetY equals
            // its height.
            Y = ActionScene.MapHeight - StartOffsetY;

            Weapon = new WeaponState(this);
        }

        public void Render(DisplayRenderer dr)
        {
            Weapon.Render(dr);            

            if (IsHide) return;

            if (!IsInvinsible)
                dr.DrawImage(Sprite, Direction, X, Y);
            else
                dr.DrawImageMask(Sprite, SharpDX.Color.White, Direction, X, Y);
        }

        public void Updata()
        {
            // Counts down by one per tick and stops at zero.
            InvinsibleTime--;
            InvinsibleTime = InvinsibleTime < 0 ? 0 : InvinsibleTime;

            // Hits are resolved before the death check, so a killing blow removes the enemy on the
            // same tick.
            HitObjects();

            if (IsDead)
            {
                PlayerState.Instance.AddScore(Score);
                // Returns right after removal, so a dead enemy neither moves its weapon nor acts.
                List.Remove(this);
                return;
            }

            Weapon.Move();

            UpdataAction();
        }

        private void HitObjects()// 命中判定
        {
            PlayerState pl = PlayerState.Instance;
            WeaponState plWeapon = PlayerState.Instance.Weapon;

            // Touching the enemy's body always hurts the player; this enemy's own weapon is
            // checked next.
            if (pl.BodyRect.Intersects(BodyRect)) { pl.AddDamage(); }

            if (pl.BodyRect.Intersects(Weapon.BodyRect))
            {
                // An idle enemy weapon does not hurt the player.
                if (Weapon.IsUsing) pl.AddDamage();
            }

            if (plWeapon.BodyRect.Intersects(BodyRect))
            {
                // An idle player weapon returns early; this is the last check, so no other hit is
                // skipped.
                if (!plWeapon.IsUsing) return;

                // A guarding enemy always takes damage from a weapon with guard crush. Without
                // guard crush it takes damage only when the weapon faces the same way as the
                // enemy, that is from behind.
                if (!IsPlayerAttackGuard) AddDamage(pl.Weapon.Power);
                else if (pl.Weapon.IsGuardCrush) { AddDamage(pl.Weapon.Power); }
                else if (pl.Weapon.Direction == Direction) AddDamage(pl.Weapon.Power);
            }
        }

        public void AddDamage(int power)
        {
            // Each hit starts 10 ticks of invincibility, during which further hits are ignored.
            // For example, a FatWalkMan with 2 life hit at power 1 drops to 1 and survives any
            // overlap during the next 10 ticks.
            if (!IsInvinsible)
            {
                Life -= power;
                InvinsibleTime = 10;
            }
        }
    }
}
