/*
 * Shows the title image and a two-entry text menu. The menu list handles key input and, on
 * selection, runs that entry's Select, which replaces Display.Scene with the mode-select or config
 * scene.
 */
namespace QuickEscaper3.Game.GUI {
    using QuickEscaper3.Game.Input;
    using QuickEscaper3.Game.Resource;
    using SharpDX;


    /// <summary>
    /// タイトル画面
    /// </summary>
    internal sealed class TitleScene : Scene {

        private TextMenuList<TextMenu> menuList = new TextMenuList<TextMenu>();

        public TitleScene() {
            this.menuList.List.Add( this.CreateGameStartMenu() );
            this.menuList.List.Add( this.CreateConfigMenu() );
        }

        private TextMenu CreateGameStartMenu() {
            return new TextMenu {
                Text = "はじめる",
                Point = new Vector2( 180, 180 ),
                Select = () => {
                    Display.Scene = new ModeSelectScene();
                }
            };
        }

        private TextMenu CreateConfigMenu() {
            return new TextMenu {
                Text = "せってい",
                Point = new Vector2( 180, 250 ),
                Select = () => {
                    Display.Scene = new ConfigScene();
                }
            };
        }

        public override void Updata( KeyboardEvent e ) {
            this.menuList.Updata( e );
        }

        public override void Render( DisplayRenderer dr ) {
            dr.DrawImage( BitmapResource.Title, Direction.Right, 100, 10 );
            dr.DrawTextNormal( "(C) やまびこ 2016", Color.Lime, 10, 315 );
            this.menuList.Render( dr );
        }
    }
}
