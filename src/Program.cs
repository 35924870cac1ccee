/*
 * Loads the configuration, opens the shared display on the title scene, and saves the
 * configuration once Start returns. Width and Height set the render target's pixel size and the
 * text layout box.
 */
using SharpDX.Direct2D1;
using QuickEscaper3.Game.Config;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.Resource;
using System.Windows.Forms;

namespace QuickEscaper3.Game
{
    static class Program
    {
        public const string Title = "クイックエスケーパー3";
        public const string Copyright = "(C) gallera 2016";

        public const int Width = 440;
        public const int Height = 340;

        // メインとなるぜ
        static void Main()
        {
            ConfigData.Load();
            Start();
            ConfigData.Save();
        }

        static void Start()
        {
            Display display = Display.Instance;
            display.Scene = new TitleScene();
            display.Show();
        }
    }
}
