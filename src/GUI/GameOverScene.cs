/*
 * Shows the result text, which is written to the results file when this scene is built. On a press
 * of the currently bound OkayAndJump key, it resets all game state and returns to the title.
 */
using SharpDX;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.State;

namespace QuickEscaper3.Game.GUI
{
	internal sealed class GameOverScene : Scene
	{
		private string text;

		public GameOverScene()
		{
			this.text = StateInitializer.Save();
		}

		public override void Updata(KeyboardEvent e)
		{
			if (e.GetUseKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
			{
				StateInitializer.Reset("", GameMode.Easy);
				base.Display.Scene = new TitleScene();
			}
		}

		public override void Render(DisplayRenderer dr)
		{
			dr.DrawTextNormal(this.text, Color.Lime, 50f, 20f);
			dr.DrawTextNormal("上記結果を「結果.txt」として保存しました", Color.Lime, 50f, 200f);
			dr.DrawTextNormal(UseKeyButtonEx.GetAtt(UseKeyButton.OkayAndJump).NowKey + "キーを押すとタイトルに", Color.Lime, 50f, 240f);
		}
	}
}
