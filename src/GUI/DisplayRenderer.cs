/*
 * Wraps Direct2D and DirectWrite drawing for the game window. The constructor builds a window
 * render target sized Program.Width by Program.Height, one shared brush and two text formats. Each
 * frame starts with Begin, which clears to black and zeroes the offsets, and ends with End. Every
 * draw method adds OffsetX and OffsetY to its coordinates and sets the shared brush's color before
 * drawing. Image methods set a transform from Direction.GetScalling, so the rectangle and text
 * methods reset the transform to unit scaling first.
 */
using SharpDX;
using SharpDX.Direct2D1;
using QuickEscaper3.Game.Resource;
using SharpDX.DirectWrite;
using System;

namespace QuickEscaper3.Game.GUI
{
    // D2Dレンダラ
    sealed class DisplayRenderer
    {
        /// <summary>
        /// Added to every x passed to the draw methods; Begin resets it to zero, so a shift lasts
        /// one frame unless it is set again.
        /// </summary>
        public float OffsetX { get; set; }

        public float OffsetY { get; set; }

        public SharpDX.Direct2D1.Factory Dx2DFactory { get; private set; }

        public WindowRenderTarget RenderTarget { get; private set; }

        public SolidColorBrush Brush { get; private set; }

        public SharpDX.DirectWrite.Factory DxWriteFactory { get; private set; }

        public TextFormat TextFormatNormal { get; private set; }

        public TextFormat TextFormatSmall { get; private set; }

        public DisplayRenderer(IntPtr hwnd)
        {
            HwndRenderTargetProperties hwp;
            hwp = new HwndRenderTargetProperties();
            hwp.Hwnd = hwnd;
            hwp.PixelSize = new Size2(Program.Width, Program.Height);

            Dx2DFactory = new SharpDX.Direct2D1.Factory();
            // Binds the render target to the given window handle at the fixed pixel size taken
            // from Program's constants.
            RenderTarget = new WindowRenderTarget(Dx2DFactory, new RenderTargetProperties(), hwp);
            // The only brush every draw method uses; each call overwrites its color, so no color
            // carries over between calls.
            Brush = new SolidColorBrush(RenderTarget, Color.Black);

            DxWriteFactory = new SharpDX.DirectWrite.Factory();
            TextFormatNormal = new TextFormat(DxWriteFactory, "MS Gothic", 16);
            TextFormatSmall = new TextFormat(DxWriteFactory, "MS Gothic", 15);

            // Direct2D requires aliased antialiasing for FillOpacityMask, which DrawImageMask
            // uses.
            RenderTarget.AntialiasMode = AntialiasMode.Aliased;
            RenderTarget.TextAntialiasMode = TextAntialiasMode.Aliased;
        }

        /// <summary>
        /// Must be paired with End, and all draw calls go between the two.
        /// </summary>
        public void Begin()
        {
            RenderTarget.BeginDraw();
            RenderTarget.Clear(Color.Black);

            OffsetX = 0f;
            OffsetY = 0f;
        }

        public void End()
        {
            RenderTarget.EndDraw();
        }



        public void DrawRectangle(Color color,float strokeWidth, float x, float y,float width,float height)// レクタングル描画
        {
            Brush.Color = color;
            // Clears any mirror transform left by DrawImage or DrawImageMask, so the rectangle
            // lands at its plain coordinates.
            RenderTarget.Transform = Matrix3x2.Scaling(1f, 1f);
            RenderTarget.DrawRectangle(new RectangleF(x + OffsetX, y + OffsetY, width, height), Brush, strokeWidth);
        }

        public void FillRectangle(Color color, float x, float y, float width, float height)// レクタングル描画
        {
            Brush.Color = color;
            RenderTarget.Transform = Matrix3x2.Scaling(1f, 1f);
            RenderTarget.FillRectangle(new RectangleF(x + OffsetX, y + OffsetY, width, height), Brush);
        }

        //*画像描画
        public void DrawImage(BitmapResource resource,Direction dir,float x, float y)
        {
            BitmapResourceAttribute att = resource.GetAtt();
            Size2F size = att.FrameSize;
            var rect = new RectangleF(x+ OffsetX, y+ OffsetY, size.Width, size.Height);

            // The transform is built from the offset position, so any mirroring happens about the
            // sprite's on-screen location rather than the origin.
            RenderTarget.Transform = dir.GetScalling( resource, x + OffsetX, y + OffsetY);

            // Nearest-neighbor sampling keeps pixel art blocky when the transform flips or scales
            // it.
            RenderTarget.DrawBitmap(att.Load(this), rect, 1f, BitmapInterpolationMode.NearestNeighbor);
        }

        public void DrawImageMask(BitmapResource resource,Color color ,Direction dir,float x, float y)
        {
            BitmapResourceAttribute att = resource.GetAtt();
            Size2F size = att.FrameSize;
            var rect = new RectangleF(x + OffsetX, y + OffsetY, size.Width, size.Height);
            
            Brush.Color = color;

            RenderTarget.Transform = dir.GetScalling(resource, x + OffsetX, y + OffsetY);

            // Paints the brush color wherever the bitmap is opaque, which gives a solid
            // silhouette; enemies use it in white while invincible.
            RenderTarget.FillOpacityMask(att.Load(this), Brush, OpacityMaskContent.Graphics, rect);
        }
        
        public void DrawTextNormal(string text,Color color,float x,float y)
        {
            Brush.Color = color;
            RenderTarget.Transform = Matrix3x2.Scaling(1f, 1f);
            // The layout box starts at x,y and is a full window wide and tall, so text wraps only
            // when it runs past that box.
            RenderTarget.DrawText(text, TextFormatNormal, new RectangleF(x + OffsetX, y + OffsetY, Program.Width, Program.Height), Brush);
        }

        public void DrawTextSmall(string text, Color color, float x, float y)
        {
            Brush.Color = color;
            RenderTarget.Transform = Matrix3x2.Scaling(1f, 1f);
            RenderTarget.DrawText(text, TextFormatSmall, new RectangleF(x + OffsetX, y + OffsetY, Program.Width, Program.Height), Brush);
        }
    }
}
