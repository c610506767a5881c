/*
 * Holds a keyboard snapshot as one Keys array of flags.
 */
using System.Windows.Forms;

using SharpDX.Windows;

namespace Mirai.Common.Input
{
    public class KeyboardState
    {
        public bool[] Keys;
    }
}
