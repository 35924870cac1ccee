/*
 * Base for screens that take keyboard input in Updata and draw in Render.
 */
namespace QuickEscaper3.Game.GUI {
    using QuickEscaper3.Game.Input;


    internal abstract class Scene {

        public Display Display;

        public abstract void Updata( KeyboardEvent e );

        public abstract void Render( DisplayRenderer dr );
    }
}
