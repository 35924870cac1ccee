/*
 * Turns a Direction into a horizontal sign and a mirror transform. Left flips a sprite around its
 * frame's vertical centre line, and Right leaves it unchanged.
 */
namespace QuickEscaper3.Game.GUI {
    using QuickEscaper3.Game.Resource;
    using SharpDX;
    using System;


    internal static class DirectionEx {

        public static Matrix3x2 GetScalling(this Direction ex, BitmapResource resource, float x, float y) {
            BitmapResourceAttribute att = resource.GetAtt();
            var size = att.FrameSize;
            // For x = 100 and a 20-px frame, the mirror line is x = 110, so the sprite flips in
            // place.
            Vector2 center = new Vector2(x + size.Width / 2, y);
            return Matrix3x2.Scaling(ex.GetHorizonFloat(), 1, center);
        }

        public static float GetHorizonFloat(this Direction ex) {
            switch (ex) {
                case Direction.Left: return -1;
                case Direction.Right: return 1;
            }
            throw new ArgumentOutOfRangeException("ex");
        }
    }
}
