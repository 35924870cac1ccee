/*
 * Runs the game's main jobs end to end by feeding scripted button frames through Play and checking
 * which scene Display holds and what the shared states contain. The constructor calls Play.Reset,
 * so each test starts with every button released and a fresh Easy run named テストモード. Scenes,
 * bindings and states are shared statics, so a test that changes a binding restores it in a
 * finally block. Files the game writes are steered into a new temporary directory with
 * Play.InTempDirectory.
 */
using System.IO;
using System.Windows.Forms;
using QuickEscaper3.Game.Config;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.State;
using SharpDX.DirectInput;
using Xunit;

namespace Game.Tests
{
    /// <summary>One test for each job of the game, through its scenes and states.</summary>
    public class JobTests
    {
        public JobTests()
        {
            Play.Reset();
        }

        [Fact]
        public void TitleMenuLeadsToModeSelectAndSettings()
        {
            Play.Display.Scene = new TitleScene();
            // The title image loads while another program reads its file.
            using (new FileStream("リソース/title.png", FileMode.Open, FileAccess.Read, FileShare.Read)) Play.Render();
            Play.Frame(UseKeyButton.OkayAndJump);
            Assert.IsType<ModeSelectScene>(Play.Display.Scene);

            Play.Display.Scene = new TitleScene();
            // Down moves the title menu to its second row, which is expected to open the settings.
            Play.Frame(UseKeyButton.Down);
            Play.Frame(UseKeyButton.OkayAndJump);
            Assert.IsType<ConfigScene>(Play.Display.Scene);
        }

        [Fact]
        public void RebindIsUsedAndKeptInConfigFile()
        {
            UseKeyButtonAttribute up = UseKeyButton.Up.GetAtt();
            try
            {
                Play.Display.Scene = new ConfigScene();
                // Okay on the first row starts rebinding Up; one keyboard frame with no key down
                // comes first, then W is read going down and, on the next frame, coming up.
                Play.Frame(UseKeyButton.OkayAndJump);
                Play.KeyboardFrame();
                Play.Key(Keys.W, true);
                Play.KeyboardFrame();
                Play.Key(Keys.W, false);
                Play.KeyboardFrame();
                Assert.Equal(Key.W, up.NowKey);

                Play.Key(Keys.W, true);
                KeyboardEvent.Instance.Updata();
                Play.Key(Keys.W, false);
                Assert.Equal(UseKeyState.StartPress, KeyboardEvent.Instance.GetUseKeyState(UseKeyButton.Up));
                KeyboardEvent.Instance.Updata();

                // Spoiling the binding between Save and Load shows that Load brings W back from
                // config.txt, which holds one key name per line in button order.
                string dir = Play.InTempDirectory(() =>
                {
                    ConfigData.Save();
                    up.NowKey = Key.Up;
                    ConfigData.Load();
                });
                Assert.Equal(Key.W, up.NowKey);
                Assert.Equal(new[] { "W", "Down", "Left", "Right", "Z", "X", "P" }, File.ReadAllLines(Path.Combine(dir, "config.txt")));

                Play.Display.Scene = new ConfigScene();
                // Seven Downs from the first row, each followed by 11 idle frames, reach the
                // eighth row, which is expected to lead back to the title.
                for (int i = 0; i < 7; i++)
                {
                    Play.Frame(UseKeyButton.Down);
                    Play.Idle(11);
                }
                Play.Frame(UseKeyButton.OkayAndJump);
                Assert.IsType<TitleScene>(Play.Display.Scene);
            }
            finally
            {
                // Play.Reset does not touch bindings, so Up is put back even when an assertion
                // fails.
                up.NowKey = Key.Up;
            }
        }

        [Fact]
        public void EachModeRowStartsARunInItsMode()
        {
            var modes = new[] { GameMode.Easy, GameMode.Medium, GameMode.Hard, GameMode.VeryHard, GameMode.Last };
            var texts = new[] { "かんたんモード", "ふつうモード", "むずかしいモード", "超むずモード", "無理だよモード" };
            for (int row = 0; row < modes.Length; row++)
            {
                Play.Display.Scene = new ModeSelectScene();
                for (int i = 0; i < row; i++)
                {
                    Play.Frame(UseKeyButton.Down);
                    Play.Idle(11);
                }
                Play.Frame(UseKeyButton.OkayAndJump);
                Assert.IsType<ActionScene>(Play.Display.Scene);
                Assert.Equal(modes[row], StateInitializer.GameMode);
                Assert.Equal(texts[row], StateInitializer.ModeString);
            }

            Play.Display.Scene = new ModeSelectScene();
            Play.Frame(UseKeyButton.Attack);
            Assert.IsType<TitleScene>(Play.Display.Scene);
        }

        [Fact]
        public void KeyOpensDoorAndUpLeadsToNextFloor()
        {
            Play.Start();
            PlayerState player = Play.Player;
            player.X = DoorState.Instance.X;
            float time = player.TimeLimit;
            // Up at the door of the starting floor moves to floor 1: the frame itself costs one
            // unit of TimeLimit, and the change of floor is expected to add 180.
            Play.Frame(UseKeyButton.Up);
            Assert.Equal(1, player.NowFloor);
            Assert.Equal(time - 1 + 180, player.TimeLimit);

            player.X = DoorState.Instance.X;
            // Floor 1 keeps its key away from the door and not yet taken, so Up at the door leaves
            // the floor as it is.
            Play.Frame(UseKeyButton.Up);
            Assert.Equal(1, player.NowFloor);

            player.X = KeyState.Instance.X;
            Play.Idle(1);
            Assert.True(KeyState.Instance.IsGet);
            player.X = DoorState.Instance.X;
            Play.Frame(UseKeyButton.Up);
            // With the key taken, the door moves the count on from 1, and the expected text reads
            // one above the count, フロア 3.
            Assert.Equal("フロア 3", player.NowFloorText);
            Assert.Equal("1 点", player.ScoreText);
        }

        [Fact]
        public void PickingUpAnItemAppliesItsEffect()
        {
            Play.Start();
            ItemState item = ItemState.Instance;
            item.IsGet = false;
            item.ItemType = ItemType.ScoreUp1;
            item.X = Play.Player.X;
            Play.Idle(1);
            Assert.True(item.IsGet);
            Assert.Equal(400, Play.Player.Score);
        }

        [Fact]
        public void AttackedEnemyDiesAndScoresTimesMultiplier()
        {
            Play.Start();
            // One multiplier item gives a multiplier of 2, so the WalkMan's 10 points are expected
            // to score 20.
            Play.Player.ScoreMultipleItemGetCount = 1;
            Play.Enemy(new EnemyState.WalkMan(), Play.Player.X + 20, Direction.Right);
            Play.Frame(UseKeyButton.Attack);
            Assert.Empty(EnemyState.List);
            Assert.Equal(10 * 2, Play.Player.Score);
        }

        [Fact]
        public void PauseStopsTheRunUntilPressedAgain()
        {
            Play.Start();
            float time = Play.Player.TimeLimit;
            Play.Frame(UseKeyButton.Pause);
            Play.Idle(30);
            Assert.Equal(time, Play.Player.TimeLimit);

            Play.Frame(UseKeyButton.Pause);
            Play.Idle(1);
            // time - 2: the frame that unpauses and the one idle frame each cost one unit.
            Assert.Equal(time - 2, Play.Player.TimeLimit);
        }

        [Fact]
        public void LosingTheLastLifeLeadsToGameOverAndResultFile()
        {
            Play.Start();
            Play.Player.AddScore(42);
            Play.Player.Life = 1;
            Play.Player.TimeLimit = 1;
            Play.Idle(1);
            Assert.True(Play.Player.IsDead);

            // The result file goes into the working directory, so the frames that end the run run
            // inside a new temporary one; 49 frames after death the action scene still runs, and
            // the 50th brings the game over.
            string dir = Play.InTempDirectory(() =>
            {
                Play.Idle(49);
                Assert.IsType<ActionScene>(Play.Display.Scene);
                Play.Idle(1);
            });
            Assert.IsType<GameOverScene>(Play.Display.Scene);
            string result = File.ReadAllText(Path.Combine(dir, "結果.txt"));
            // The file holds the mode name given by Play.Reset, the floor reached and the score;
            // trailing line endings are trimmed so either newline style passes.
            Assert.Equal("・テストモードでゲームオーバー\n\nフロア 1に到達\n42 点", result.TrimEnd('\r', '\n'));

            Play.Frame(UseKeyButton.OkayAndJump);
            Assert.IsType<TitleScene>(Play.Display.Scene);
            Assert.Equal("", StateInitializer.ModeString);
            Assert.Equal(PlayerState.LifeDefault, Play.Player.Life);
        }
    }
}
