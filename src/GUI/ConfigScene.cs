/*
 * Shows the key-binding menu and rebinds one UseKeyButton at a time through a small state machine
 * held in flag. A key row's Select only moves flag to Start. Updata then waits for every key to be
 * released, takes the next pressed key as the new binding, and waits for release again before
 * passing input back to the menu list. While flag is not Not, menu navigation is paused and Render
 * swaps the header prompt. The back row has no button and replaces the display's scene with a
 * TitleScene.
 */
using QuickEscaper3.Game.Input;
using SharpDX;

namespace QuickEscaper3.Game.GUI
{
	internal sealed class ConfigScene : Scene
	{
		/// <summary>
		/// Rebinding phases: Not lets the menu handle input, Start waits for release, Changing
		/// waits for a new key, and End waits for that key to be released.
		/// </summary>
		private enum ConfigFlag
		{
			Not,
			Start,
			Changing,
			End
		}

		/// <summary>
		/// Menu row whose label is computed each time it is read, so a new binding shows at once
		/// without the row being updated.
		/// </summary>
		private sealed class KeyConfigMenu : TextMenu
		{
			public string Header
			{
				get;
				private set;
			}

			/// <summary>
			/// Null for a row that rebinds nothing, such as the back row. Updata reads Value only
			/// in the Changing phase, and only rows with a button can reach that phase.
			/// </summary>
			public UseKeyButton? ChangeKey
			{
				get;
				private set;
			}

			public override string Text
			{
				get
				{
					string text = this.Header;
					if (this.ChangeKey != null)
					{
						text += " : " + UseKeyButtonEx.GetAtt(this.ChangeKey.Value).NowKey;
					}
					return text;
				}
				set
				{
					// Text is derived from Header and ChangeKey, so assigning it throws; set
					// labels through the constructor.
					throw new System.MethodAccessException("setterは使用禁止");
				}
			}

			public KeyConfigMenu(string header, UseKeyButton? changeKey)
			{
				this.Header = header;
				this.ChangeKey = changeKey;
			}
		}

		private ConfigFlag flag;
		private TextMenuList<KeyConfigMenu> menuList = new TextMenuList<KeyConfigMenu>();

		public ConfigScene()
		{
			this.menuList.List.Add(this.CreateUpKeyMenu());
			this.menuList.List.Add(this.CreateDownKeyMenu());
			this.menuList.List.Add(this.CreateLeftKeyMenu());
			this.menuList.List.Add(this.CreateRightKeyMenu());
			this.menuList.List.Add(this.CreateOkayAndJumpKeyMenu());
			this.menuList.List.Add(this.CreateAttackKeyMenu());
			this.menuList.List.Add(this.CreatePauseKeyMenu());
			this.menuList.List.Add(this.CreateBackMenu());
		}

		private KeyConfigMenu CreateUpKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("上キー", UseKeyButton.Up);
			keyConfigMenu.Point = new Vector2(50f, 70f);
			// Selecting only starts the rebinding, and Updata later reads the button from
			// menuList.SelectMenu. menuList gets no input until flag is back at Not, so the
			// selection cannot move in the meantime.
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateDownKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("下キー", UseKeyButton.Down);
			keyConfigMenu.Point = new Vector2(50f, 100f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateLeftKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("左キー", UseKeyButton.Left);
			keyConfigMenu.Point = new Vector2(50f, 130f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateRightKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("右キー", UseKeyButton.Right);
			keyConfigMenu.Point = new Vector2(50f, 160f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateOkayAndJumpKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("決定キー", UseKeyButton.OkayAndJump);
			keyConfigMenu.Point = new Vector2(210f, 70f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateAttackKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("攻撃キー", UseKeyButton.Attack);
			keyConfigMenu.Point = new Vector2(210f, 100f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreatePauseKeyMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("一時停止キー", UseKeyButton.Pause);
			keyConfigMenu.Point = new Vector2(210f, 160f);
			keyConfigMenu.Select = delegate
			{
				this.flag = ConfigFlag.Start;
			};
			return keyConfigMenu;
		}

		private KeyConfigMenu CreateBackMenu()
		{
			KeyConfigMenu keyConfigMenu = new KeyConfigMenu("戻る", null);
			keyConfigMenu.Point = new Vector2(120f, 310f);
			keyConfigMenu.Select = delegate
			{
				base.Display.Scene = new TitleScene();
			};
			return keyConfigMenu;
		}

		public override void Updata(KeyboardEvent e)
		{
			switch (this.flag)
			{
			// Without this wait, the key that selected the row would still be held and would be
			// taken as the new binding at once.
			case ConfigFlag.Start:
				if (!e.IsPress())
				{
					this.flag = ConfigFlag.Changing;
					return;
				}
				break;
			case ConfigFlag.Changing:
				// Any pressed key is accepted here, including one already bound to another button.
				if (e.IsPress())
				{
					UseKeyButtonEx.GetAtt(this.menuList.SelectMenu.ChangeKey.Value).NowKey = e.GetPressKey();
					this.flag = ConfigFlag.End;
					return;
				}
				break;
			// Waiting for release keeps the newly bound key from also acting on the menu in the
			// next frame.
			case ConfigFlag.End:
				if (!e.IsPress())
				{
					this.flag = ConfigFlag.Not;
					return;
				}
				break;
			default:
				this.menuList.Updata(e);
				break;
			}
		}

		public override void Render(DisplayRenderer dr)
		{
			if (this.flag == ConfigFlag.Not)
			{
				dr.DrawTextNormal("・キー設定", Color.Lime, 100f, 20f);
			}
			else
			{
				dr.DrawTextNormal("・キーを押すと変更", Color.Lime, 100f, 20f);
			}
			this.menuList.Render(dr);
		}
	}
}
