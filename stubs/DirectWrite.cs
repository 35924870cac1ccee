// Stand-in for SharpDX.DirectWrite, which wraps Windows' native DirectWrite: fonts come from System.Drawing.
namespace SharpDX.DirectWrite
{
    public class Factory
    {
    }

    public class TextFormat
    {
        /// <summary>The size is in pixels; a family the system lacks falls back to the system's font.</summary>
        internal readonly System.Drawing.Font Font;

        public TextFormat(Factory factory, string fontFamilyName, float fontSize)
        {
            Font = new System.Drawing.Font(fontFamilyName, fontSize, System.Drawing.GraphicsUnit.Pixel);
        }
    }
}
