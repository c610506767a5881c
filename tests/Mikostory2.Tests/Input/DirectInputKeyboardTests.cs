/*
 * Checks that a key pressed on a shown form makes the keyboard from DirectInputKeyboard.GetDevice
 * report the matching key as held after Update, and as released after the key-up and another
 * Update.
 */
using System.Windows.Forms;
using Mirai.Win32.Input;
using Xunit;

namespace Mikostory2.Tests
{
    public class DirectInputKeyboardTests
    {
        /// <summary>
        /// Exposes Form's protected OnKeyDown and OnKeyUp, so the test can raise key events without
        /// real input.
        /// </summary>
        private class KeyForm : Form
        {
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
            public void Release(Keys key) { OnKeyUp(new KeyEventArgs(key)); }
        }

        [Fact]
        public void KeyHeldOnTheWindowIsPressedByScanCodeUntilReleased()
        {
            using (var form = new KeyForm())
            {
                form.Show();
                var keyboard = DirectInputKeyboard.GetDevice(form, new SharpDX.DirectInput.DirectInput());

                form.Press(Keys.Left);
                // KeyState is read only after Update, which refreshes it from the window's key
                // events.
                keyboard.Update();
                Assert.True(keyboard.KeyState[Mirai.Common.Input.Key.Left]);

                form.Release(Keys.Left);
                keyboard.Update();
                Assert.False(keyboard.KeyState[Mirai.Common.Input.Key.Left]);
            }
        }
    }
}
