// Stand-in for SharpDX.Windows.RenderLoop (SharpDX.Desktop): a Windows Forms message loop with a frame timer.
using System.Windows.Forms;

namespace SharpDX.Windows
{
    public delegate void RenderCallback();

    public static class RenderLoop
    {
        /// <summary>Shows the form and calls the callback about 60 times a second until the form is closed.</summary>
        public static void Run(Form form, RenderCallback renderCallback)
        {
            using (var timer = new Timer { Interval = 1000 / 60 })
            {
                timer.Tick += delegate { renderCallback(); };
                timer.Start();
                Application.Run(form);
            }
        }
    }
}
