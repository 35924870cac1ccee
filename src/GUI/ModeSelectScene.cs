/*
 * Lets the player pick a difficulty. Each row's Select starts a new game in that row's GameMode
 * and switches to ActionScene, and a press of the Attack key returns to the title. The random
 * message is fetched only once, when the scene is built.
 */
using SharpDX;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.State;

namespace QuickEscaper3.Game.GUI
{
	internal sealed class ModeSelectScene : Scene
	{
		private TextMenuList<TextMenu> menuList = new TextMenuList<TextMenu>();
		private string randomMessage = "";

		public ModeSelectScene()
		{
			this.randomMessage = RandomMessage.Get();
			this.menuList.List.Add(this.CreateEasyMode());
			this.menuList.List.Add(this.CreateMediumMode());
			this.menuList.List.Add(this.CreateHardMode());
			this.menuList.List.Add(this.CreateVeryHardMode());
			this.menuList.List.Add(this.CreateLastMode());
		}

		private TextMenu CreateEasyMode()
		{
			TextMenu textMenu = new TextMenu();
			textMenu.Text = "かんたんモード";
			textMenu.Point = new Vector2(70f, 90f);
			textMenu.Select = delegate
			{
				this.InitState(GameMode.Easy);
			};
			return textMenu;
		}

		private TextMenu CreateMediumMode()
		{
			TextMenu textMenu = new TextMenu();
			textMenu.Text = "ふつうモード";
			textMenu.Point = new Vector2(70f, 140f);
			textMenu.Select = delegate
			{
				this.InitState(GameMode.Medium);
			};
			return textMenu;
		}

		private TextMenu CreateHardMode()
		{
			TextMenu textMenu = new TextMenu();
			textMenu.Text = "むずかしいモード";
			textMenu.Point = new Vector2(70f, 190f);
			textMenu.Select = delegate
			{
				this.InitState(GameMode.Hard);
			};
			return textMenu;
		}

		private TextMenu CreateVeryHardMode()
		{
			TextMenu textMenu = new TextMenu();
			textMenu.Text = "超むずモード";
			textMenu.Point = new Vector2(270f, 90f);
			textMenu.Select = delegate
			{
				this.InitState(GameMode.VeryHard);
			};
			return textMenu;
		}

		private TextMenu CreateLastMode()
		{
			TextMenu textMenu = new TextMenu();
			textMenu.Text = "無理だよモード";
			textMenu.Point = new Vector2(270f, 140f);
			textMenu.Select = delegate
			{
				this.InitState(GameMode.Last);
			};
			return textMenu;
		}

		private void InitState(GameMode gameMode)
		{
			// The selected row's label becomes ModeString, which Save later writes into the result
			// text. Reset has to run before InitStartFloor so the floor layout reads the new
			// GameMode.
			StateInitializer.Reset(this.menuList.SelectMenu.Text, gameMode);
			StateInitializer.InitStartFloor();
			base.Display.Scene = new ActionScene();
		}

		public override void Updata(KeyboardEvent e)
		{
			// This is checked first, and the early return keeps the same frame's input from also
			// reaching the menu list.
			if (e.GetUseKeyState(UseKeyButton.Attack) == UseKeyState.StartPress)
			{
				base.Display.Scene = new TitleScene();
				return;
			}
			this.menuList.Updata(e);
		}

		public override void Render(DisplayRenderer dr)
		{
			dr.DrawTextNormal("・難易度を選択してください", Color.Lime, 120f, 20f);
			dr.DrawTextSmall("・ランダムメッセージ", Color.Lime, 120f, 250f);
			dr.DrawTextSmall(this.randomMessage, Color.Lime, 20f, 275f);
			this.menuList.Render(dr);
		}
	}
}
