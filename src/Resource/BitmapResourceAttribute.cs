/*
 * Attaches an image file and a frame size to each BitmapResource value and caches the Direct2D
 * bitmap loaded from that file. The attribute table is read once. GetAtt indexes it by the enum
 * value's integer, so the table order must match those values. Load creates the bitmap on its
 * first call and returns the same one until Unload disposes it.
 */
namespace QuickEscaper3.Game.Resource {
    using QuickEscaper3.Game.GUI;
    using SharpDX;
    using SharpDX.Direct2D1;
    using SharpDX.WIC;
    using System;
    using System.IO;
    using Bitmap = SharpDX.Direct2D1.Bitmap;
    using PixelFormat = SharpDX.WIC.PixelFormat;


    /// <summary>
    /// リソース
    /// </summary>
    internal sealed class BitmapResourceAttribute : Attribute {

        private static BitmapResourceAttribute[] ary = AttributeLoader.LoadFromEnumAll<BitmapResource, BitmapResourceAttribute>();

        public const int MassWidth = 20;
        public const int MassHeight = 20;

        private Bitmap bitmap;

        public static BitmapResourceAttribute GetAtt( BitmapResource e ) {
            return ary[ ( int )e ];
        }

        public string Path { get; private set; }

        public Size2F FrameSize { get; private set; }


        public BitmapResourceAttribute( string name, int frameWidth, int frameHeight ) {
            // A name such as abc becomes the relative path リソース/abc.png.
            this.Path = "リソース/" + name + ".png";
            this.FrameSize = new Size2F( frameWidth, frameHeight );
        }

        /// <summary>
        /// The one-argument form uses a single 20 × 20 map cell as the frame.
        /// </summary>
        public BitmapResourceAttribute( string name )
            : this( name, MassWidth, MassHeight ) {
        }

        public Bitmap Load( DisplayRenderer dr ) {
            // The bitmap is made for the render target passed on the first call; later calls
            // return it whatever dr is passed.
            if( bitmap == null ) {
                bitmap = LoadImage( dr );
            }
            return bitmap;
        }

        public void Unload() {
            // using captures the bitmap before the field is cleared, so the old bitmap is disposed
            // after the field becomes null; a null bitmap is skipped.
            using( bitmap ) {
                bitmap = null;
            }
        }

        public Bitmap LoadImage( DisplayRenderer dr ) {
            //========================================
            // WICから画像ロード
            //========================================
            using( FileStream fs = new FileStream( Path, FileMode.Open, FileAccess.Read ) )
            using( ImagingFactory ifactory = new ImagingFactory() )
            using( BitmapDecoder decoder = new BitmapDecoder( ifactory, fs, DecodeOptions.CacheOnDemand ) )
            using( BitmapFrameDecode frame = decoder.GetFrame( 0 ) )
            using( FormatConverter fc = new FormatConverter( ifactory ) ) {
                // Direct2D needs premultiplied 32-bit BGRA, so the first frame is converted before
                // the bitmap is created. Every WIC object is disposed once the bitmap exists.
                fc.Initialize( frame, PixelFormat.Format32bppPBGRA );
                return Bitmap.FromWicBitmap( dr.RenderTarget, fc );
            }
        }
    }
}
