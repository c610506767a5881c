// Stand-in for SharpDX.DirectInput's DirectInput object (the package is not served here):
// device enumeration that never finds a game controller.
using System;
using System.Collections.Generic;

namespace SharpDX.DirectInput
{
    /// <summary>
    /// Kind of device asked for in <see cref="DirectInput.GetDevices"/>.
    /// </summary>
    public enum DeviceClass
    {
        GameControl = 4
    }

    /// <summary>
    /// Which devices <see cref="DirectInput.GetDevices"/> lists.
    /// </summary>
    [Flags]
    public enum DeviceEnumerationFlags
    {
        AttachedOnly = 1
    }

    /// <summary>
    /// One device found by <see cref="DirectInput.GetDevices"/>.
    /// </summary>
    public class DeviceInstance
    {
        public Guid InstanceGuid { get; set; }
    }

    /// <summary>
    /// The input system the devices are created from. No game controller is ever attached here.
    /// </summary>
    public class DirectInput
    {
        /// <summary>
        /// Always an empty list: the stand-in has no game controllers.
        /// </summary>
        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags flags)
        {
            return new List<DeviceInstance>();
        }
    }
}
