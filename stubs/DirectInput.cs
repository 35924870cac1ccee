// Stand-in for SharpDX.DirectInput, a device API that needs Windows: the keyboard follows the key messages of the program's windows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharpDX.DirectInput
{
    /// <summary>The keys a player may bind, named and numbered as Windows Forms' Keys.</summary>
    public enum Key
    {
        /// <summary>
        /// Unlike SharpDX, whose Key values are DirectInput scan codes and which names many more
        /// keys, this stub numbers its keys as virtual-key codes, and any other key is never
        /// reported pressed.
        /// </summary>
        Back = Keys.Back, Tab = Keys.Tab, Return = Keys.Return, Escape = Keys.Escape, Space = Keys.Space,
        Left = Keys.Left, Up = Keys.Up, Right = Keys.Right, Down = Keys.Down,
        D0 = Keys.D0, D1 = Keys.D1, D2 = Keys.D2, D3 = Keys.D3, D4 = Keys.D4,
        D5 = Keys.D5, D6 = Keys.D6, D7 = Keys.D7, D8 = Keys.D8, D9 = Keys.D9,
        A = Keys.A, B = Keys.B, C = Keys.C, D = Keys.D, E = Keys.E, F = Keys.F, G = Keys.G, H = Keys.H, I = Keys.I,
        J = Keys.J, K = Keys.K, L = Keys.L, M = Keys.M, N = Keys.N, O = Keys.O, P = Keys.P, Q = Keys.Q, R = Keys.R,
        S = Keys.S, T = Keys.T, U = Keys.U, V = Keys.V, W = Keys.W, X = Keys.X, Y = Keys.Y, Z = Keys.Z,
        F1 = Keys.F1, F2 = Keys.F2, F3 = Keys.F3, F4 = Keys.F4, F5 = Keys.F5, F6 = Keys.F6,
        F7 = Keys.F7, F8 = Keys.F8, F9 = Keys.F9, F10 = Keys.F10, F11 = Keys.F11, F12 = Keys.F12,
    }

    public class DirectInput
    {
    }

    public class KeyboardState
    {
        public List<Key> PressedKeys { get; } = new List<Key>();

        public bool IsPressed(Key key)
        {
            return PressedKeys.Contains(key);
        }
    }

    public class Keyboard : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;

        private readonly List<Key> held = new List<Key>();

        public Keyboard(DirectInput directInput)
        {
        }

        /// <summary>From here on the key-down and key-up messages of the program's windows are followed.</summary>
        public void Acquire()
        {
            Application.AddMessageFilter(this);
        }

        public void GetCurrentState(ref KeyboardState state)
        {
            state.PressedKeys.Clear();
            state.PressedKeys.AddRange(held);
        }

        public bool PreFilterMessage(ref Message m)
        {
            var key = (Key)((int)m.WParam & (int)Keys.KeyCode);
            if (!Enum.IsDefined(typeof(Key), key)) return false;
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && !held.Contains(key)) held.Add(key);
            else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP) held.Remove(key);
            return false;
        }
    }
}
