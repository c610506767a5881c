/*
 * Keeps the window's client area within an aspect ratio of 1.8 in either direction while the user
 * drags a border. The constructor measures the frame around the client area once. WndProc catches
 * each sizing message and turns the proposed outer rectangle into a client size. It then
 * recomputes the side that is free to change, writes the corrected rectangle back into the
 * message, and passes the message on to the base class.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharpDX.Windows;

namespace Mikostory2.Win32
{
    public class Mikostory2Form : RenderForm
    {
        /// <summary>
        /// Limits on width divided by height and on height divided by width, applied to the client
        /// area rather than the outer window.
        /// </summary>
        private const float MaximumAspectRatioH = 1.8f;
        private const float MaximumAspectRatioV = 1.8f;

        /// <summary>
        /// The Win32 sizing message and the edge codes it carries in WParam.
        /// </summary>
        private const int WM_SIZING = 532;
        private const int WMSZ_LEFT = 1;
        private const int WMSZ_RIGHT = 2;
        private const int WMSZ_TOP = 3;
        private const int WMSZ_TOPLEFT = 4;
        private const int WMSZ_TOPRIGHT = 5;
        private const int WMSZ_BOTTOM = 6;
        private const int WMSZ_BOTTOMLEFT = 7;
        private const int WMSZ_BOTTOMRIGHT = 8;

        /// <summary>
        /// Field order matches the Win32 RECT that LParam points to, so it can be marshalled
        /// directly.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private int PreviousWidth { get; set; }
        private int PreviousHeight { get; set; }
        private bool Resizing { get; set; }
        private int ChromeWidth { get; set; }
        private int ChromeHeight { get; set; }

        public Mikostory2Form()
        {
            PreviousWidth = Width;
            PreviousHeight = Height;
            // Outer size minus client size gives the frame thickness, which is reused below to
            // convert between the dragged outer rectangle and the client area.
            ChromeWidth = Width - ClientSize.Width;
            ChromeHeight = Height - ClientSize.Height;

            MinimumSize = new Size(300, 300);
            Resizing = false;
        }

        protected override void WndProc(ref Message message)
        {
            if (message.Msg == WM_SIZING)
            {
                // LParam points to the proposed window rectangle; it is read here and overwritten
                // at the end.
                RECT rect = (RECT)Marshal.PtrToStructure(message.LParam, typeof(RECT));

                int currentWidth = rect.Right - rect.Left;
                int currentHeight = rect.Bottom - rect.Top;

                float clientWidth = currentWidth - ChromeWidth;
                float clientHeight = currentHeight - ChromeHeight;

                // Both ratios are kept so one check can catch a client that is too wide and one
                // that is too tall.
                float aspectRatioH = clientWidth / clientHeight;
                float aspectRatioV = clientHeight / clientWidth;

                float wide = clientWidth;
                float height = clientHeight;

                int edge = message.WParam.ToInt32();
                switch (edge)
                {
                    case WMSZ_LEFT:
                    case WMSZ_RIGHT:
                    case WMSZ_TOPLEFT:
                    case WMSZ_TOPRIGHT:
                    case WMSZ_BOTTOMLEFT:
                    case WMSZ_BOTTOMRIGHT:
                    default:
                        // Side and corner drags, and any unknown edge code, keep the width and
                        // derive the height; e.g. a 1000x400 client gives 2.5, above 1.8, so
                        // height becomes 1000 / 1.8, truncated to 555 below.
                        if (aspectRatioH > MaximumAspectRatioH)
                        {
                            height = clientWidth / MaximumAspectRatioH;
                        }
                        else if (aspectRatioV > MaximumAspectRatioV)
                        {
                            height = clientWidth * MaximumAspectRatioV;
                        }
                        break;
                    case WMSZ_TOP:
                    case WMSZ_BOTTOM:
                        // Top and bottom drags keep the height and derive the width; e.g. 300x800
                        // gives a vertical ratio of about 2.67, so width becomes 800 / 1.8,
                        // truncated to 444.
                        if (aspectRatioH > MaximumAspectRatioH)
                        {
                            wide = clientHeight * MaximumAspectRatioH;
                        }
                        else if (aspectRatioV > MaximumAspectRatioV)
                        {
                            wide = clientHeight / MaximumAspectRatioV;
                        }
                        break;
                }

                // The cast drops the fraction, then the frame size is added back to get outer
                // dimensions.
                int resolveWidth = (int)wide + ChromeWidth;
                int resolveHeight = (int)height + ChromeHeight;

                // The dragged edge moves while the opposite edge stays put, so left-side drags
                // recompute Left from Right and all others recompute Right.
                if (edge == WMSZ_LEFT || edge == WMSZ_TOPLEFT || edge == WMSZ_BOTTOMLEFT)
                {
                    rect.Left = rect.Right - resolveWidth;
                }
                else
                {
                    rect.Right = rect.Left + resolveWidth;
                }
                // Likewise, top-side drags recompute Top and all others recompute Bottom.
                if (edge == WMSZ_TOP || edge == WMSZ_TOPLEFT || edge == WMSZ_TOPRIGHT)
                {
                    rect.Top = rect.Bottom - resolveHeight;
                }
                else
                {
                    rect.Bottom = rect.Top + resolveHeight;
                }
                
                PreviousWidth = resolveWidth;
                PreviousHeight = resolveHeight;
                
                // Writing into the message buffer is what makes the window take the corrected
                // size.
                Marshal.StructureToPtr(rect, message.LParam, true);
            }
            
            // Every message, the adjusted sizing one included, still reaches the base handler.
            base.WndProc(ref message);
        }
    }
}
