/*
 * Base for DirectInput devices that tracks whether the device is acquired. SetMode sets foreground
 * cooperation, non-exclusive in a window and exclusive otherwise, then tries to acquire. Update
 * re-acquires when needed and reads state through the subclass's GetDeviceState. A failed acquire
 * or read only leaves acquired false, so the next Update tries again.
 */
using System.Windows.Forms;
using SharpDX;
using SharpDX.DirectInput;

namespace Mirai.Win32.Input
{
    public abstract class DirectInputDevice
    {
        protected SharpDX.DirectInput.Device device;
        protected Control parentWindow;
        protected bool acquired;

        protected DirectInputDevice(Control parentWindow, DirectInput directInput)
        {
            this.parentWindow = parentWindow;
            this.acquired = false;
        }

        /// <summary>
        /// Unacquires first, since DirectInput changes the cooperative level only on an unacquired
        /// device.
        /// </summary>
        public void SetMode(bool windowed)
        {
            if (acquired)
            {
                device.Unacquire();
            }

            acquired = false;

            CooperativeLevel flags = CooperativeLevel.Foreground;

            if (windowed)
            {
                device.SetCooperativeLevel(parentWindow, CooperativeLevel.NonExclusive | flags);
            }
            else
            {
                device.SetCooperativeLevel(parentWindow, CooperativeLevel.Exclusive | flags);
            }

            try
            {
                device.Acquire();
                acquired = true;
            }
            catch (SharpDXException)
            {
                
            }
        }

        public void Update()
        {
            try
            {
                if (!acquired)
                {
                    device.Acquire();
                }

                GetDeviceState();
                acquired = true;
            }
            catch (SharpDXException)
            {
                acquired = false;
            }
        }

        public abstract void GetDeviceState();
    }
}
