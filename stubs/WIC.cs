// Stand-in for SharpDX.WIC, which wraps Windows' native imaging component: images are decoded by System.Drawing.
using System;
using System.IO;

namespace SharpDX.WIC
{
    public enum DecodeOptions { CacheOnDemand }

    public static class PixelFormat
    {
        public static readonly System.Drawing.Imaging.PixelFormat Format32bppPBGRA = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
    }

    public class ImagingFactory : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class BitmapSource : IDisposable
    {
        internal System.Drawing.Bitmap Image;

        public void Dispose()
        {
            Image?.Dispose();
        }
    }

    public class BitmapFrameDecode : BitmapSource
    {
    }

    public class BitmapDecoder : IDisposable
    {
        private readonly BitmapFrameDecode frame = new BitmapFrameDecode();

        public BitmapDecoder(ImagingFactory factory, Stream stream, DecodeOptions options)
        {
            using (var image = System.Drawing.Image.FromStream(stream))
                frame.Image = new System.Drawing.Bitmap(image);
        }

        /// <summary>A PNG holds one frame.</summary>
        public BitmapFrameDecode GetFrame(int index)
        {
            // Any index gives the one decoded frame in this stub, unlike WIC, which fails for an
            // index past the frame count.
            return frame;
        }

        public void Dispose()
        {
            frame.Dispose();
        }
    }

    public class FormatConverter : BitmapSource
    {
        public FormatConverter(ImagingFactory factory)
        {
        }

        public void Initialize(BitmapSource source, System.Drawing.Imaging.PixelFormat destinationFormat)
        {
            var bounds = new System.Drawing.Rectangle(0, 0, source.Image.Width, source.Image.Height);
            Image = source.Image.Clone(bounds, destinationFormat);
        }
    }
}
