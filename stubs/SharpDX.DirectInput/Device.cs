// Stand-in for SharpDX.DirectInput's Device and its object descriptions (the package is not
// served here): a device bound to the window handed to SetCooperativeLevel.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharpDX.DirectInput
{
    /// <summary>
    /// How a device shares its input with other programs.
    /// </summary>
    [Flags]
    public enum CooperativeLevel
    {
        Exclusive = 1,
        NonExclusive = 2,
        Foreground = 4
    }

    /// <summary>
    /// Kinds of device objects listed by <see cref="Device.GetObjects"/>.
    /// </summary>
    [Flags]
    public enum DeviceObjectTypeFlags
    {
        Axis = 3
    }

    /// <summary>
    /// Counts of a device's buttons and hats.
    /// </summary>
    public class Capabilities
    {
        public int ButtonCount { get; set; }
        public int PovCount { get; set; }
    }

    /// <summary>
    /// Identifies one object (axis, button) of a device.
    /// </summary>
    public struct DeviceObjectId
    {
    }

    /// <summary>
    /// One object (axis, button) of a device.
    /// </summary>
    public class DeviceObjectInstance
    {
        public Guid ObjectType { get; set; }
        public DeviceObjectId ObjectId { get; set; }
    }

    /// <summary>
    /// Lowest and highest value an axis reports.
    /// </summary>
    public struct InputRange
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }

    /// <summary>
    /// Properties of one device object.
    /// </summary>
    public class ObjectProperties
    {
        public InputRange Range { get; set; }
    }

    /// <summary>
    /// The object type GUIDs of the six axes (values of dinput.h).
    /// </summary>
    public static class ObjectGuid
    {
        public static readonly Guid XAxis = new Guid("a36d02e0-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid YAxis = new Guid("a36d02e1-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid ZAxis = new Guid("a36d02e2-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid RxAxis = new Guid("a36d02f4-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid RyAxis = new Guid("a36d02f5-c9f3-11cf-bfc7-444553540000");
        public static readonly Guid RzAxis = new Guid("a36d02e3-c9f3-11cf-bfc7-444553540000");
    }

    /// <summary>
    /// An input device. It watches the window handed to <see cref="SetCooperativeLevel"/>;
    /// acquiring always succeeds.
    /// </summary>
    public abstract class Device
    {
        private Control window;

        public Capabilities Capabilities { get; } = new Capabilities();

        public void Acquire()
        {
        }

        public void Unacquire()
        {
        }

        /// <summary>
        /// Binds the device to a window; binding the same window again changes nothing.
        /// </summary>
        public void SetCooperativeLevel(Control window, CooperativeLevel level)
        {
            if (window == this.window)
            {
                return;
            }
            if (this.window != null)
            {
                Detach(this.window);
            }
            this.window = window;
            Attach(window);
        }

        public IList<DeviceObjectInstance> GetObjects(DeviceObjectTypeFlags flags)
        {
            return new List<DeviceObjectInstance>();
        }

        public ObjectProperties GetObjectPropertiesById(DeviceObjectId objectId)
        {
            return new ObjectProperties();
        }

        /// <summary>
        /// Starts watching the window's input.
        /// </summary>
        protected virtual void Attach(Control window)
        {
        }

        /// <summary>
        /// Stops watching a window that the device is no longer bound to.
        /// </summary>
        protected virtual void Detach(Control window)
        {
        }
    }
}
