/*
 * Advances and draws every object on the action stage, once per frame, for ActionScene. The player
 * updates first, so the item and door checks see this frame's position; shots and enemies follow.
 * Drawing goes in layers: doors, keys, item, shots, enemies, and the player last so it sits on
 * top.
 */
namespace QuickEscaper3.Game.State {
    using QuickEscaper3.Game.GUI;
    using QuickEscaper3.Game.Input;


    internal sealed class ActionPart {

        public static readonly ActionPart Instance = new ActionPart();

        /// <summary>
        /// These mirror ActionScene's grid and map size, so both classes work from the same
        /// numbers.
        /// </summary>
        public const int MassXCount = ActionScene.MassXCount;
        public const int MassYCount = ActionScene.MassYCount;

        public const int MassWidth = ActionScene.MassWidth;
        public const int MassHeight = ActionScene.MassHeight;

        public const float MapWidth = ActionScene.MapWidth;
        public const float MapHeight = ActionScene.MapHeight;

        private ActionPart() {
        }


        public void Updata( KeyboardEvent e, ActionScene scene ) {
            PlayerState.Instance.Updata( e );
            ItemState.Instance.Updata();
            DoorState.Instance.Updata( e, scene );
            KeyState.Instance.Updata();
            // Walked backwards, as a shot or an enemy may remove itself from its list while it
            // updates.
            for( int i = EnemyShot.List.Count - 1; i >= 0; i-- ) {
                EnemyShot.List[ i ].Updata();
            }
            for( int i = EnemyState.List.Count - 1; i >= 0; i-- ) {
                EnemyState.List[ i ].Updata();
            }
        }

        public void Render( DisplayRenderer dr ) {
            DoorState.Instance.Render( dr );
            KeyState.Instance.Render( dr );
            ItemState.Instance.Render( dr );
            // Forward order sets the draw order here: later entries are drawn over earlier ones.
            for( int i = 0; i < EnemyShot.List.Count; i++ ) {
                EnemyShot.List[ i ].Render( dr );
            }
            for( int i = 0; i < EnemyState.List.Count; i++ ) {
                EnemyState.List[ i ].Render( dr );
            }
            PlayerState.Instance.Render( dr );
        }
    }
}
