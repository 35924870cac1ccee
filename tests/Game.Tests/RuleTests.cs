/*
 * Checks the rules the jobs rest on, mostly by setting button states directly with Play.Set and
 * stepping the scene with Play.Step, so a button can stay held or freshly pressed across several
 * frames, which Play.Frame and Play.Idle cannot do. The constructor calls Play.Reset, so each test
 * starts from released buttons and a fresh Easy run. Tests that change a binding restore it in
 * finally. The floor-layout tests call StateInitializer directly without entering a scene.
 */
using System.Windows.Forms;
using QuickEscaper3.Game;
using QuickEscaper3.Game.Config;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.State;
using SharpDX.DirectInput;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        public RuleTests()
        {
            Play.Reset();
        }

        [Fact]
        public void MenuWrapsAroundAndRepeatsAfterDelay()
        {
            int selected = -1;
            var menu = new TextMenuList<TextMenu>();
            for (int i = 0; i < 3; i++)
            {
                // A copy per pass gives each lambda its own row; capturing i would make every
                // Select record 3, the loop variable's final value.
                int row = i;
                menu.List.Add(new TextMenu { Select = () => selected = row });
            }
            // From the first row, a fresh Up press wraps round to the last row, 2.
            Play.Set(UseKeyButton.Up, UseKeyState.StartPress);
            menu.Updata(KeyboardEvent.Instance);
            Assert.Equal(2, menu.SelectIndex);

            Play.Set(UseKeyButton.Up, UseKeyState.NotPress);
            Play.Set(UseKeyButton.Down, UseKeyState.Pressing);
            // A held Down waits: ten updates leave the selection alone, and the eleventh moves it,
            // wrapping from 2 to 0.
            for (int i = 0; i < 10; i++) menu.Updata(KeyboardEvent.Instance);
            Assert.Equal(2, menu.SelectIndex);
            menu.Updata(KeyboardEvent.Instance);
            Assert.Equal(0, menu.SelectIndex);

            Play.Set(UseKeyButton.Down, UseKeyState.NotPress);
            // Holding Okay does not choose a row; only a fresh press runs the selected row's
            // Select, here row 0.
            Play.Set(UseKeyButton.OkayAndJump, UseKeyState.Pressing);
            menu.Updata(KeyboardEvent.Instance);
            Assert.Equal(-1, selected);
            Play.Set(UseKeyButton.OkayAndJump, UseKeyState.StartPress);
            menu.Updata(KeyboardEvent.Instance);
            Assert.Equal(0, selected);
        }

        [Fact]
        public void RebindTakesTheFirstKeyPressedAfterRelease()
        {
            UseKeyButtonAttribute up = UseKeyButton.Up.GetAtt();
            try
            {
                Play.Display.Scene = new ConfigScene();
                // Z, the default Okay key, opens rebinding of the first row, Up; while Z stays
                // held, three frames pass without binding anything.
                Play.Key(Keys.Z, true);
                for (int i = 0; i < 3; i++) Play.KeyboardFrame();
                Assert.Equal(Key.Up, up.NowKey);

                Play.Key(Keys.Z, false);
                // Once a frame has seen Z released, the next key down, Q, becomes the binding.
                Play.KeyboardFrame();
                Play.Key(Keys.Q, true);
                Play.KeyboardFrame();
                Assert.Equal(Key.Q, up.NowKey);

                // A second Z press while Q is still held is expected to leave the binding at Q and
                // the scene unchanged.
                Play.Key(Keys.Z, true);
                Play.KeyboardFrame();
                Play.Key(Keys.Z, false);
                Play.Key(Keys.Q, false);
                Play.KeyboardFrame();
                Assert.Equal(Key.Q, up.NowKey);
                Assert.IsType<ConfigScene>(Play.Display.Scene);
            }
            finally
            {
                up.NowKey = Key.Up;
            }
        }

        [Fact]
        public void NoConfigFileKeepsTheDefaults()
        {
            // Load in an empty directory finds no config.txt and is expected to keep the default
            // keys, listed in UseKeyButton order.
            Play.InTempDirectory(ConfigData.Load);
            Assert.Equal(new[] { Key.Up, Key.Down, Key.Left, Key.Right, Key.Z, Key.X, Key.P },
                System.Array.ConvertAll(EnumHelper.GetValues<UseKeyButton>(), button => button.GetAtt().NowKey));
        }

        [Fact]
        public void LifeAndTimeStayInTheirRange()
        {
            PlayerState player = Play.Player;
            // Out-of-range values are expected to be clamped or flagged: 99 lives give LifeMax,
            // and negative life or time count as dead and as timed out.
            player.Life = 99;
            Assert.Equal(PlayerState.LifeMax, player.Life);
            player.Life = -3;
            Assert.True(player.IsDead);
            player.TimeLimit = 9999;
            Assert.True(player.IsTimeMax);
            player.TimeLimit = -1;
            Assert.True(player.IsTimeOut);
        }

        [Fact]
        public void DamageRefillsTimeResetsMultiplierAndGivesInvincibility()
        {
            Play.Start();
            PlayerState player = Play.Player;
            // With one unit of time left, the next frame times out; this costs a life, refills the
            // time to its default and drops the multiplier back to 1.
            player.TimeLimit = 1;
            player.ScoreMultipleItemGetCount = 2;
            Play.Idle(1);
            Assert.Equal(PlayerState.LifeDefault - 1, player.Life);
            Assert.Equal(PlayerState.TimeLimitDefault, player.TimeLimit);
            Assert.Equal(1, player.ScoreMultiple);

            // The hit just taken makes the player invincible: this damage costs no life, and the
            // time holds at its default for 89 more frames and falls by one only on the 90th.
            player.AddDamage();
            Play.Idle(89);
            Assert.Equal(PlayerState.LifeDefault - 1, player.Life);
            Assert.Equal(PlayerState.TimeLimitDefault, player.TimeLimit);
            Play.Idle(1);
            Assert.Equal(PlayerState.TimeLimitDefault - 1, player.TimeLimit);

            // Once invincibility is over, ordinary damage costs a life but is expected not to
            // refill the time, unlike a time-out.
            player.TimeLimit = 500;
            player.AddDamage();
            Assert.Equal(500, player.TimeLimit);
            Assert.Equal(PlayerState.LifeDefault - 2, player.Life);
        }

        [Fact]
        public void PlayerSlidesJumpsAndAttacks()
        {
            Play.Start();
            PlayerState player = Play.Player;
            Play.Set(UseKeyButton.Right, UseKeyState.Pressing);
            // Ten frames of Right build walking speed up to 4; one frame after release it is
            // 3.875, and after 40 more it is 0.
            for (int i = 0; i < 10; i++) Play.Step();
            Assert.Equal(4, player.AddWalkSpeed);
            Play.Idle(1);
            Assert.Equal(3.875f, player.AddWalkSpeed);
            Play.Idle(40);
            Assert.Equal(0, player.AddWalkSpeed);

            Play.Frame(UseKeyButton.Attack);
            Assert.True(player.Weapon.IsUsing);
            Assert.False(player.Weapon.IsGuardCrush);

            // Twenty frames let the attack and its 15-frame cooldown pass before the jump; one
            // frame after the jump the player is above the floor, where a smaller Y is higher.
            Play.Idle(20);
            Play.Frame(UseKeyButton.OkayAndJump);
            Play.Idle(1);
            Assert.True(player.Y < ActionScene.MapHeight - player.Height);
            Play.Set(UseKeyButton.Left, UseKeyState.Pressing);
            // An attack in the air with Left held is expected to be a guard crush facing left.
            Play.Set(UseKeyButton.Attack, UseKeyState.StartPress);
            Play.Step();
            Assert.True(player.Weapon.IsGuardCrush);
            Assert.Equal(Direction.Left, player.Weapon.Direction);

            Play.Idle(30);
            Assert.True(player.CanJump);
            Assert.Equal(ActionScene.MapHeight - player.Height, player.Y);
        }

        [Fact]
        public void ItemEffectsTurnIntoPointsWhenFull()
        {
            Play.Start();
            PlayerState player = Play.Player;
            // Clears the item, sets its type and puts it on the player, so one frame picks it up;
            // that frame also costs one unit of time.
            void Pick(ItemType type)
            {
                ItemState.Instance.IsGet = false;
                ItemState.Instance.ItemType = type;
                ItemState.Instance.X = player.X;
                Play.Idle(1);
            }

            Pick(ItemType.LifeHeel);
            Assert.Equal(PlayerState.LifeDefault + 1, player.Life);
            Pick(ItemType.LifeHeelMax);
            Assert.True(player.IsLifeMax);
            // At full life, life items turn into points: 10 for LifeHeel and 50 for LifeHeelMax,
            // 60 in all.
            Pick(ItemType.LifeHeel);
            Pick(ItemType.LifeHeelMax);
            Assert.Equal(10 + 50, player.Score);

            float time = player.TimeLimit;
            Pick(ItemType.TimeHeel);
            // time - 1 + TimeLimitHeel: the frame costs one unit, then the item adds its amount;
            // at TimeLimitMax a TimeHeel gives 10 points instead, 70 in all.
            Assert.Equal(time - 1 + PlayerState.TimeLimitHeel, player.TimeLimit);
            player.TimeLimit = PlayerState.TimeLimitMax;
            Pick(ItemType.TimeHeel);
            Assert.Equal(10 + 50 + 10, player.Score);

            Pick(ItemType.ScoreMultipleUp);
            Assert.Equal(2, player.ScoreMultiple);
            Pick(ItemType.ScoreUp0);
            Pick(ItemType.ScoreUp1);
            Pick(ItemType.ScoreUp2);
            // With the multiplier at 2, the three score items add 2 × (100 + 400 + 1000) = 3000 to
            // the 70 already held, 3070.
            Assert.Equal(70 + 2 * (100 + 400 + 1000), player.Score);

            player.TimeLimit = 10;
            // LifePinch is expected to leave one life, refill the time from 10 to its default and
            // reset the multiplier to 1.
            Pick(ItemType.LifePinch);
            Assert.Equal(1, player.Life);
            Assert.Equal(PlayerState.TimeLimitDefault, player.TimeLimit);
            Assert.Equal(1, player.ScoreMultiple);
        }

        [Fact]
        public void AttacksKillEnemiesButGuardBlocksNormalAttacksFromTheFront()
        {
            bool Killed(EnemyState enemy, bool spin)
            {
                // Each case starts a fresh run, so an enemy or cooldown from the case before does
                // not carry over.
                Play.Reset();
                Play.Start();
                EnemyState.List.Add(enemy);
                Play.Player.X = enemy.X - 22;
                if (spin)
                {
                    Play.Set(UseKeyButton.Right, UseKeyState.Pressing);
                    Play.Set(UseKeyButton.OkayAndJump, UseKeyState.StartPress);
                }
                Play.Step();
                Play.Set(UseKeyButton.Attack, UseKeyState.StartPress);
                Play.Step();
                return !EnemyState.List.Contains(enemy);
            }

            // A ShieldMan facing Left faces the player and blocks the normal attack; facing Right
            // it turns its back and dies; a guard crush kills it either way.
            Assert.False(Killed(new EnemyState.ShieldMan { X = 222, Direction = Direction.Left }, false));
            Assert.True(Killed(new EnemyState.ShieldMan { X = 222, Direction = Direction.Right }, false));
            Assert.True(Killed(new EnemyState.ShieldMan { X = 222, Direction = Direction.Left }, true));
            Assert.True(Killed(new EnemyState.ShieldMan { X = 222, Direction = Direction.Right }, true));
            // A cannon left where it spawned, its idle weapon under the player.
            Assert.True(Killed(new EnemyState.Cannon(), false));
        }

        [Fact]
        public void EnemyContactHurtsAndHitsNeedInvincibilityOver()
        {
            Play.Start();
            PlayerState player = Play.Player;
            // A slime placed 10 units from the player touches it, and one frame of contact costs a
            // life.
            EnemyState slime = Play.Enemy(new EnemyState.Slime(), player.X + 10, Direction.Right);
            Play.Idle(1);
            Assert.Equal(PlayerState.LifeDefault - 1, player.Life);

            // Two hits in the same frame are expected to leave Life at 2, and one more hit after
            // ten frames to leave it at 1.
            slime.AddDamage(1);
            slime.AddDamage(1);
            Assert.Equal(2, slime.Life);
            Play.Idle(10);
            slime.AddDamage(1);
            Assert.Equal(1, slime.Life);
        }

        [Fact]
        public void ShotsLeaveWhenTheyHitOrLeaveTheStage()
        {
            Play.Start();
            PlayerState player = Play.Player;
            EnemyState cannon = Play.Enemy(new EnemyState.Cannon(), 300, Direction.Right);
            // After 60 frames the cannon, set facing Right, has fired exactly one shot, which
            // travels Left.
            Play.Idle(60);
            EnemyShot shot = Assert.Single(EnemyShot.List);
            Assert.Equal(Direction.Left, shot.Direction);

            shot.X = player.X + 5;
            Play.Idle(1);
            Assert.Empty(EnemyShot.List);
            Assert.Equal(PlayerState.LifeDefault - 1, player.Life);

            // A shot at X 1 is expected to be gone after one frame, having left the stage.
            EnemyShot.List.Add(new EnemyShot(cannon, 3) { X = 1 });
            Play.Idle(1);
            Assert.Empty(EnemyShot.List);
        }

        [Fact]
        public void EasyEarlyFloorsAreFixed()
        {
            PlayerState player = Play.Player;
            // Easy's first floors are fixed layouts: floor 1 puts the player at 200, the key at
            // 100 and the door at 280, with the key not yet taken.
            player.NowFloor = 1;
            StateInitializer.InitStartFloor();
            Assert.Equal(new[] { 200f, 100f, 280f }, new[] { player.X, KeyState.Instance.X, DoorState.Instance.X });
            Assert.False(KeyState.Instance.IsGet);

            player.NowFloor = 2;
            StateInitializer.InitStartFloor();
            Assert.IsType<EnemyState.Jumper>(Assert.Single(EnemyState.List));
            Assert.Equal(new[] { 360f, 140f, 20f }, new[] { player.X, EnemyState.List[0].X, DoorState.Instance.X });

            player.NowFloor = 3;
            StateInitializer.InitStartFloor();
            Assert.Equal(ItemType.TimeHeel, ItemState.Instance.ItemType);
            Assert.Equal(new[] { 280f, 200f }, new[] { ItemState.Instance.X, DoorState.Instance.X });

            player.NowFloor = 4;
            StateInitializer.InitStartFloor();
            Assert.IsType<EnemyState.WalkMan>(Assert.Single(EnemyState.List));
            Assert.False(ItemState.Instance.IsGet);
            Assert.Equal(ItemType.LifeHeel, ItemState.Instance.ItemType);
        }

        [Fact]
        public void NothingStartsNearThePlayer()
        {
            PlayerState player = Play.Player;
            for (int i = 0; i < 200; i++)
            {
                // NowFloor is set again on each pass, so all 200 layouts are built for floor 5.
                player.NowFloor = 5;
                StateInitializer.InitStartFloor();
                var near = player.NearRect;
                // Only a key or item not yet taken counts; NearRect must not touch it or any
                // enemy's body.
                Assert.False(!KeyState.Instance.IsGet && near.Intersects(KeyState.Instance.BodyRect));
                Assert.False(!ItemState.Instance.IsGet && near.Intersects(ItemState.Instance.BodyRect));
                Assert.DoesNotContain(EnemyState.List, enemy => near.Intersects(enemy.BodyRect));
            }
        }
    }
}
