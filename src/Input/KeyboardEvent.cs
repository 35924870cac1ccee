/*
 * Polls the keyboard through DirectInput once per call to Updata and turns raw presses into a
 * three-step state for each game key. That state is stored in each key's UseKeyButtonAttribute,
 * and the query methods read it back from there.
 */
using SharpDX.DirectInput;

namespace QuickEscaper3.Game.Input
{
    // 入力情報管理
    sealed class KeyboardEvent
    {
        /// <summary>
        /// The single shared instance; the keyboard is created and acquired when the class is first
        /// used.
        /// </summary>
        public static readonly KeyboardEvent Instance = new KeyboardEvent();

        private Keyboard kb;
        private KeyboardState kbs;
        private UseKeyButton[] useKeys = EnumHelper.GetValues<UseKeyButton>();

        private KeyboardEvent()
        {
            kb = new Keyboard(new DirectInput());
            kbs = new KeyboardState();
            kb.Acquire();
        }

        public void Updata()
        {
            kb.GetCurrentState(ref kbs);

            UseKeyButtonAttribute att;
            foreach (var i in useKeys)
            {
                att = i.GetAtt();
                // A held key moves from NotPress to StartPress to Pressing, so StartPress is seen
                // on exactly one poll per press; releasing the key resets it to NotPress.
                if (kbs.IsPressed(att.NowKey)) att.NowState = att.NowState.GetNextState();
                else att.NowState = UseKeyState.NotPress;
            }
        }

        public bool IsUseKeyPress(UseKeyButton useKey)
        {
            return useKey.GetAtt().NowState.GetPress();
        }

        public UseKeyState GetUseKeyState(UseKeyButton useKey)
        {
            return useKey.GetAtt().NowState;
        }

        /// <summary>
        /// Reads the first key from the last poll; call this only when IsPress is true, because an
        /// empty list has no first element.
        /// </summary>
        public Key GetPressKey()
        {
            return kbs.PressedKeys[0];
        }

        public bool IsPress()
        {
            return kbs.PressedKeys.Count > 0;
        }
    }
}
