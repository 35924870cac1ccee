using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Resource;
using SharpDX;
using System;

namespace QuickEscaper3.Game
{
	/// <summary>
	/// One selectable text row. Select runs when the row is chosen.
	/// </summary>
	internal class TextMenu
	{
		public virtual string Text
		{
			get;
			set;
		}

		public Vector2 Point
		{
			get;
			set;
		}

		public Action Select
		{
			get;
			set;
		}

		public void Render(DisplayRenderer dr, bool isCursorView = true)
		{
			if (isCursorView)
			{
				// The cursor is the player bitmap, drawn 30 pixels left of the text.
				dr.DrawImage(BitmapResource.Player, Direction.Right, this.Point.X - 30f, this.Point.Y);
			}
			dr.DrawTextNormal(this.Text, Color.Lime, this.Point.X, this.Point.Y);
		}
	}
}
