/*
 * Maps each key state to whether it counts as held, and to the state it moves to on the next poll
 * while the key is still down.
 */
namespace QuickEscaper3.Game.Input
{
    static class UseKeyStateEx
    {
        public static bool GetPress(this UseKeyState ex)
        {
            switch (ex)
            {
                case UseKeyState.NotPress: return false;
                case UseKeyState.StartPress: return true;
                case UseKeyState.Pressing: return true;
                // Values outside the three handled states throw instead of being treated as
                // released.
                default: throw new System.NotImplementedException();
            }
        }

        public static UseKeyState GetNextState(this UseKeyState ex)
        {
            switch (ex)
            {
                case UseKeyState.NotPress: return UseKeyState.StartPress;
                case UseKeyState.StartPress: return UseKeyState.Pressing;
                // Pressing repeats for as long as the key stays down; only the release branch in
                // KeyboardEvent.Updata leaves it.
                case UseKeyState.Pressing: return UseKeyState.Pressing;
                default: throw new System.NotImplementedException();
            }
        }
    }
}
