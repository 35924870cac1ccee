using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QuickEscaper3.Game;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.State;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Drives the game as Display does: the bindings' NowState, then the current scene's Updata.
    /// </summary>
    internal static class Play
    {
        public static Display Display => Display.Instance;

        public static PlayerState Player => PlayerState.Instance;

        public static void Reset()
        {
            ReleaseAll();
            StateInitializer.Reset("テストモード", GameMode.Easy);
            // The attack cooldown outlives a run; in the game its 15 frames pass long before the next one.
            typeof(PlayerState).GetProperty("NotWeaponUseTime").SetValue(Player, 0);
        }

        /// <summary>Starts a run on Easy's first floor, as ModeSelectScene does.</summary>
        public static void Start()
        {
            StateInitializer.InitStartFloor();
            Display.Scene = new ActionScene();
        }

        public static void Set(UseKeyButton button, UseKeyState state)
        {
            button.GetAtt().NowState = state;
        }

        public static void Step()
        {
            Display.Scene.Updata(KeyboardEvent.Instance);
        }

        /// <summary>One frame in which only this button has just been pressed.</summary>
        public static void Frame(UseKeyButton button)
        {
            ReleaseAll();
            Set(button, UseKeyState.StartPress);
            Step();
            Set(button, UseKeyState.NotPress);
        }

        public static void Idle(int frames)
        {
            ReleaseAll();
            for (int i = 0; i < frames; i++) Step();
        }

        private static void ReleaseAll()
        {
            foreach (UseKeyButton button in EnumHelper.GetValues<UseKeyButton>()) Set(button, UseKeyState.NotPress);
        }

        /// <summary>A key message of the game's window, handed to the keyboard that KeyboardEvent holds.</summary>
        public static void Key(Keys key, bool down)
        {
            var field = typeof(KeyboardEvent).GetField("kb", BindingFlags.NonPublic | BindingFlags.Instance);
            var keyboard = (IMessageFilter)field.GetValue(KeyboardEvent.Instance);
            Message message = Message.Create(IntPtr.Zero, down ? 0x100 : 0x101, (IntPtr)key, IntPtr.Zero);
            keyboard.PreFilterMessage(ref message);
        }

        /// <summary>Draws the current scene as Display does each frame.</summary>
        public static void Render()
        {
            typeof(Display).GetMethod("Render", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Display, null);
        }

        /// <summary>A frame as Display runs it: the keyboard is read, then the scene updates.</summary>
        public static void KeyboardFrame()
        {
            KeyboardEvent.Instance.Updata();
            Step();
        }

        /// <summary>Places an enemy on the floor.</summary>
        public static T Enemy<T>(T enemy, float x, Direction direction) where T : EnemyState
        {
            enemy.X = x;
            enemy.Direction = direction;
            EnemyState.List.Add(enemy);
            return enemy;
        }

        /// <summary>Runs the action with a new empty working directory and returns that directory.</summary>
        public static string InTempDirectory(Action action)
        {
            string old = Environment.CurrentDirectory;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            try
            {
                action();
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
            return dir;
        }
    }
}
