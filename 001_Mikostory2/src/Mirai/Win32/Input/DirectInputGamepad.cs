/*
 * Wraps each attached game controller as a joystick whose axes, buttons and first POV are read
 * into arrays. The constructor builds an axis list from the device's axis objects with their
 * reported ranges, sorts it into X, Y, Z, Rx, Ry, Rz order and sizes the state arrays.
 * GetDeviceState, called through the base Update, fills AxisState in that sorted order, scaled to
 * -1..1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SharpDX.DirectInput;
using Mirai.Common.Util;

namespace Mirai.Win32.Input
{
    public class DirectInputGamepad : DirectInputDevice
    {
        public int AxisCount { get; private set; }
        public int ButtonCount { get; private set; }
        public bool POVAvailable { get; private set; }
        public float[] AxisState { get; private set; }
        public bool[] ButtonState { get; private set; }
        public int POVState { get; private set; }

        /// <summary>
        /// Pairs an axis ID, 0 to 5 for X through Rz, with the raw range reported for it.
        /// </summary>
        public class AxisMapping
        {
            public int AxisID;
            public int Minimum;
            public int Maximum;

            public AxisMapping(
                int axisID,
                int minimum, int maximum)
            {
                AxisID = axisID;
                Minimum = minimum;
                Maximum = maximum;
            }
        }

        private List<AxisMapping> axisMapping;
        
        /// <summary>
        /// Private, so instances come from GetDeviceList; it ends with SetMode(true), so each pad
        /// starts windowed and non-exclusive.
        /// </summary>
        private DirectInputGamepad(
            Control parentWindow,
            DirectInput directInput,
            DeviceInstance deviceInstance)
            : base(parentWindow, directInput)
        {
            axisMapping = new List<AxisMapping>();

            device = new SharpDX.DirectInput.Joystick(directInput, deviceInstance.InstanceGuid);

            foreach (DeviceObjectInstance instance in device.GetObjects(DeviceObjectTypeFlags.Axis))
            {
                int axisID = 0;

                if (instance.ObjectType == ObjectGuid.XAxis) { axisID = 0; }
                else if (instance.ObjectType == ObjectGuid.YAxis) { axisID = 1; }
                else if (instance.ObjectType == ObjectGuid.ZAxis) { axisID = 2; }
                else if (instance.ObjectType == ObjectGuid.RxAxis) { axisID = 3; }
                else if (instance.ObjectType == ObjectGuid.RyAxis) { axisID = 4; }
                else if (instance.ObjectType == ObjectGuid.RzAxis) { axisID = 5; }

                var properties = device.GetObjectPropertiesById(instance.ObjectId);

                axisMapping.Add(
                    new AxisMapping(
                        axisID,
                        properties.Range.Minimum,
                        properties.Range.Maximum));
            }

            // Sorting by ID keeps AxisState indices dense: a pad with only X and Rx gets
            // AxisState[0] = X and AxisState[1] = Rx.
            axisMapping.Sort((AxisMapping x, AxisMapping y) => { return x.AxisID - y.AxisID; });
            AxisCount = axisMapping.Count;
            AxisState = new float[AxisCount];
            
            ButtonCount = device.Capabilities.ButtonCount;
            ButtonState = new bool[ButtonCount];

            POVAvailable = (device.Capabilities.PovCount > 0);

            SetMode(true);
        }

        public static List<DirectInputGamepad> GetDeviceList(
            Control parentWindow,
            DirectInput directInput)
        {
            List<DirectInputGamepad> gamepadList = new List<DirectInputGamepad>();

            // Only controllers attached at call time are enumerated, one wrapper per device.
            foreach (DeviceInstance instance in directInput.GetDevices(DeviceClass.GameControl, DeviceEnumerationFlags.AttachedOnly))
            {
                gamepadList.Add(new DirectInputGamepad(parentWindow, directInput, instance));
            }
            
            return gamepadList;
        }

        public override void GetDeviceState()
        {
            var state = ((Joystick)device).GetCurrentState();

            int axisIndex = 0;

            foreach (AxisMapping axis in axisMapping)
            {
                int axisID = axis.AxisID;
                float value = 0.0f;

                switch (axisID)
                {
                    case 0: value = state.X; break;
                    case 1: value = state.Y; break;
                    case 2: value = state.Z; break;
                    case 3: value = state.RotationX; break;
                    case 4: value = state.RotationY; break;
                    case 5: value = state.RotationZ; break;
                }

                // Raw values map linearly from the axis range onto -1..1, e.g. with range
                // 0..65535, 0 gives -1 and 65535 gives 1; Lerp does not clamp, so values outside
                // the range go past -1 or 1.
                this.AxisState[axisIndex] = UtilMath.Lerp(
                    (float)axis.Minimum,
                    (float)axis.Maximum,
                    -1.0f,
                    1.0f,
                    value);
                axisIndex++;
            }

            // ButtonCount comes from the device capabilities, and that many buttons are copied
            // each read.
            for (int i = 0; i < this.ButtonCount; i++)
            {
                this.ButtonState[i] = state.Buttons[i];
            }

            if (this.POVAvailable)
            {
                // Only the first POV controller is read; POVState stays at its default on a pad
                // without one.
                this.POVState = state.PointOfViewControllers[0];
            }
        }
    }
}
