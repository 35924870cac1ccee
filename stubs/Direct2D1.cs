// Stand-in for SharpDX.Direct2D1, which wraps Windows' native Direct2D: this one draws with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using SharpDX.DirectWrite;
using SharpDX.WIC;

namespace SharpDX.Direct2D1
{
    public enum AntialiasMode { PerPrimitive, Aliased }

    public enum TextAntialiasMode { Default, Aliased }

    public enum BitmapInterpolationMode { NearestNeighbor, Linear }

    public enum OpacityMaskContent { Graphics }

    public class Factory
    {
    }

    public struct RenderTargetProperties
    {
    }

    public struct HwndRenderTargetProperties
    {
        public IntPtr Hwnd;
        public Size2 PixelSize;
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(RenderTarget renderTarget, Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        internal System.Drawing.Color GdiColor => System.Drawing.Color.FromArgb(Color.A, Color.R, Color.G, Color.B);
    }

    public class Bitmap : IDisposable
    {
        internal readonly System.Drawing.Bitmap Image;

        private Bitmap(System.Drawing.Bitmap image)
        {
            Image = image;
        }

        public static Bitmap FromWicBitmap(RenderTarget renderTarget, BitmapSource wicBitmap)
        {
            return new Bitmap(new System.Drawing.Bitmap(wicBitmap.Image));
        }

        public void Dispose()
        {
            Image.Dispose();
        }
    }

    /// <summary>Draws into a back buffer; Transform and the clip apply as they do in Direct2D.</summary>
    public class RenderTarget
    {
        internal readonly System.Drawing.Bitmap BackBuffer;
        private readonly Graphics graphics;
        private readonly Stack<GraphicsState> clips = new Stack<GraphicsState>();

        internal RenderTarget(Size2 pixelSize)
        {
            BackBuffer = new System.Drawing.Bitmap(pixelSize.Width, pixelSize.Height);
            graphics = Graphics.FromImage(BackBuffer);
            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = PixelOffsetMode.Half;
        }

        public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

        public AntialiasMode AntialiasMode
        {
            get { return graphics.SmoothingMode == SmoothingMode.None ? AntialiasMode.Aliased : AntialiasMode.PerPrimitive; }
            set { graphics.SmoothingMode = value == AntialiasMode.Aliased ? SmoothingMode.None : SmoothingMode.AntiAlias; }
        }

        public TextAntialiasMode TextAntialiasMode
        {
            get { return graphics.TextRenderingHint == TextRenderingHint.SingleBitPerPixelGridFit ? TextAntialiasMode.Aliased : TextAntialiasMode.Default; }
            set { graphics.TextRenderingHint = value == TextAntialiasMode.Aliased ? TextRenderingHint.SingleBitPerPixelGridFit : TextRenderingHint.SystemDefault; }
        }

        private Graphics Prepared()
        {
            Matrix3x2 m = Transform;
            graphics.Transform = new System.Drawing.Drawing2D.Matrix(m.M11, m.M12, m.M21, m.M22, m.M31, m.M32);
            return graphics;
        }

        private static System.Drawing.RectangleF Gdi(RectangleF r)
        {
            return new System.Drawing.RectangleF(r.X, r.Y, r.Width, r.Height);
        }

        public void BeginDraw()
        {
        }

        public virtual void EndDraw()
        {
            graphics.Flush();
        }

        public void Clear(Color color)
        {
            graphics.Clear(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        public void FillRectangle(RectangleF rect, SolidColorBrush brush)
        {
            using (var b = new SolidBrush(brush.GdiColor))
                Prepared().FillRectangle(b, Gdi(rect));
        }

        public void DrawRectangle(RectangleF rect, SolidColorBrush brush, float strokeWidth)
        {
            using (var pen = new Pen(brush.GdiColor, strokeWidth))
                Prepared().DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public void DrawText(string text, TextFormat textFormat, RectangleF layoutRect, SolidColorBrush brush)
        {
            using (var b = new SolidBrush(brush.GdiColor))
                Prepared().DrawString(text, textFormat.Font, b, Gdi(layoutRect));
        }

        /// <summary>
        /// The opacity argument is ignored in this stub, so the bitmap always draws fully opaque,
        /// unlike Direct2D, which scales the bitmap's alpha by it.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, RectangleF destinationRectangle, float opacity, BitmapInterpolationMode interpolationMode)
        {
            Graphics g = Prepared();
            // This mode stays set on the shared Graphics for every later draw in this stub, while
            // Direct2D applies it to this call only.
            g.InterpolationMode = interpolationMode == BitmapInterpolationMode.NearestNeighbor ? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
            g.DrawImage(bitmap.Image, Gdi(destinationRectangle));
        }

        /// <summary>Paints the brush colour wherever the mask is opaque.</summary>
        public void FillOpacityMask(Bitmap opacityMask, SolidColorBrush brush, OpacityMaskContent content, RectangleF destinationRectangle)
        {
            Color c = brush.Color;
            var matrix = new ColorMatrix(new[]
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, c.A / 255f, 0 },
                new float[] { c.R / 255f, c.G / 255f, c.B / 255f, 0, 1 },
            });
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                System.Drawing.Bitmap image = opacityMask.Image;
                var dest = destinationRectangle;
                Prepared().DrawImage(image, new[] { new PointF(dest.X, dest.Y), new PointF(dest.Right, dest.Y), new PointF(dest.X, dest.Bottom) },
                    new System.Drawing.RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// The antialias mode argument is ignored in this stub; Direct2D uses it for the clip's
        /// edges.
        /// </summary>
        public void PushAxisAlignedClip(RectangleF clipRect, AntialiasMode antialiasMode)
        {
            clips.Push(graphics.Save());
            Prepared().SetClip(Gdi(clipRect), CombineMode.Intersect);
        }

        public void PopAxisAlignedClip()
        {
            graphics.Restore(clips.Pop());
        }
    }

    /// <summary>Shows the back buffer on the window whose handle it was given, at EndDraw.</summary>
    public class WindowRenderTarget : RenderTarget
    {
        private readonly Control window;

        public WindowRenderTarget(Factory factory, RenderTargetProperties properties, HwndRenderTargetProperties hwndProperties)
            : base(hwndProperties.PixelSize)
        {
            window = Control.FromHandle(hwndProperties.Hwnd);
        }

        public override void EndDraw()
        {
            base.EndDraw();
            using (Graphics g = window.CreateGraphics())
                g.DrawImageUnscaled(BackBuffer, 0, 0);
        }
    }
}
