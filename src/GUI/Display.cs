/*
 * Owns the single game window and runs the frame loop. On each frame, if the window is active, it
 * polls the keyboard and updates the current scene; it then renders that scene between the
 * renderer's Begin and End calls. Scenes switch by assigning Display.Scene, which links the new
 * scene back to this display and unloads every bitmap resource.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectInput;
using SharpDX.Windows;
using QuickEscaper3.Game.Input;
using QuickEscaper3.Game.Resource;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuickEscaper3.Game.GUI
{
	internal sealed class Display
	{
		public const int Width = 440;

		public const int Height = 340;

		public static readonly Display Instance = new Display();

		private readonly Form form;

		private readonly DisplayRenderer renderer;

		private Scene scene;

		private BitmapResource[] resources = EnumHelper.GetValues<BitmapResource>();

		public Scene Scene
		{
			get
			{
				return this.scene;
			}
			set
			{
				// The back-reference has to be set before the scene's Updata runs, because scene
				// code switches scenes through base.Display.
				value.Display = this;
				this.scene = value;
				this.ResourceClear();
			}
		}

		private Display()
		{
			this.form = this.CreateForm();
			this.renderer = new DisplayRenderer(this.form.Handle);
		}

		private Form CreateForm()
		{
			Form form = new Form();
			form.Text = Program.Title;
			form.ClientSize = new Size(Width, Height);
			form.MaximizeBox = false;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.Icon = Icon.ExtractAssociatedIcon(typeof(Display).Assembly.Location);
			return form;
		}

		public void Show()
		{
			RenderLoop.Run(this.form, delegate
			{
				if (Form.ActiveForm == this.form)
				{
					this.Updata();
				}
				this.Render();
			});
		}

		private void Updata()
		{
			KeyboardEvent.Instance.Updata();
			this.scene.Updata(KeyboardEvent.Instance);
		}

		private void Render()
		{
			this.renderer.Begin();
			this.scene.Render(this.renderer);
			this.renderer.End();
		}

		private void ResourceClear()
		{
			foreach (BitmapResource value in this.resources)
			{
				BitmapResourceEx.GetAtt(value).Unload();
			}
			System.GC.Collect();
		}
	}
}
