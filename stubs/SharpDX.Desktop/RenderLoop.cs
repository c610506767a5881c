// Stand-in for SharpDX.Desktop's SharpDX.Windows.RenderLoop (the package is not served here):
// shows the window, then alternates window messages and the frame callback until it is closed.
using System.Windows.Forms;

namespace SharpDX.Windows
{
    /// <summary>
    /// Called once per frame by <see cref="RenderLoop.Run"/>.
    /// </summary>
    public delegate void RenderCallback();

    /// <summary>
    /// Runs a frame loop on a window without a message loop of its own.
    /// </summary>
    public static class RenderLoop
    {
        /// <summary>
        /// Shows the window and, while it stays open, handles its pending messages and then calls
        /// the callback; returns once the window is closed or disposed.
        /// </summary>
        public static void Run(Control form, RenderCallback renderCallback)
        {
            bool closed = false;
            form.Disposed += delegate { closed = true; };
            Form topLevel = form as Form;
            if (topLevel != null)
            {
                topLevel.FormClosed += delegate { closed = true; };
            }

            form.Show();
            while (!closed)
            {
                Application.DoEvents();
                if (closed)
                {
                    break;
                }
                renderCallback();
            }
        }
    }
}
