// Stand-in for SharpDX.DirectInput's Keyboard (the package is not served here): reports the keys
// held on the bound window, taken from its KeyDown and KeyUp events.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharpDX.DirectInput
{
    /// <summary>
    /// A snapshot of the keyboard: the keys held down.
    /// </summary>
    public class KeyboardState
    {
        public List<Key> PressedKeys { get; } = new List<Key>();
    }

    /// <summary>
    /// The system keyboard as seen by the window it is bound to: a key counts as held from its
    /// KeyDown to its KeyUp there, and every key is let go when the window loses focus.
    /// </summary>
    public class Keyboard : Device
    {
        /// <summary>
        /// WinForms key codes whose names differ from the scan-code names; keys with the same name
        /// in both (letters, digits, F keys, arrows, Escape, Return, Space ...) are added by name.
        /// </summary>
        private static readonly Dictionary<Keys, Key> KeyMap = new Dictionary<Keys, Key>
        {
            { Keys.OemMinus, Key.Minus },
            { Keys.Oemplus, Key.Equals },
            { Keys.OemOpenBrackets, Key.LeftBracket },
            { Keys.OemCloseBrackets, Key.RightBracket },
            { Keys.OemSemicolon, Key.Semicolon },
            { Keys.OemQuotes, Key.Apostrophe },
            { Keys.Oemtilde, Key.Grave },
            { Keys.OemPipe, Key.Backslash },
            { Keys.OemBackslash, Key.Oem102 },
            { Keys.Oemcomma, Key.Comma },
            { Keys.OemPeriod, Key.Period },
            { Keys.OemQuestion, Key.Slash },
            { Keys.ShiftKey, Key.LeftShift },
            { Keys.LShiftKey, Key.LeftShift },
            { Keys.RShiftKey, Key.RightShift },
            { Keys.ControlKey, Key.LeftControl },
            { Keys.LControlKey, Key.LeftControl },
            { Keys.RControlKey, Key.RightControl },
            { Keys.Menu, Key.LeftAlt },
            { Keys.LMenu, Key.LeftAlt },
            { Keys.RMenu, Key.RightAlt },
            { Keys.NumLock, Key.NumberLock },
            { Keys.Scroll, Key.ScrollLock },
            { Keys.NumPad0, Key.NumberPad0 },
            { Keys.NumPad1, Key.NumberPad1 },
            { Keys.NumPad2, Key.NumberPad2 },
            { Keys.NumPad3, Key.NumberPad3 },
            { Keys.NumPad4, Key.NumberPad4 },
            { Keys.NumPad5, Key.NumberPad5 },
            { Keys.NumPad6, Key.NumberPad6 },
            { Keys.NumPad7, Key.NumberPad7 },
            { Keys.NumPad8, Key.NumberPad8 },
            { Keys.NumPad9, Key.NumberPad9 },
            { Keys.LWin, Key.LeftWindowsKey },
            { Keys.RWin, Key.RightWindowsKey },
            { Keys.Apps, Key.Applications }
        };

        static Keyboard()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                Keys keyCode;
                if (key != Key.Unknown && Enum.TryParse(key.ToString(), out keyCode) && !KeyMap.ContainsKey(keyCode))
                {
                    KeyMap.Add(keyCode, key);
                }
            }
        }

        private readonly List<Key> heldKeys = new List<Key>();

        public Keyboard(DirectInput directInput)
        {
        }

        public KeyboardState GetCurrentState()
        {
            KeyboardState state = new KeyboardState();
            state.PressedKeys.AddRange(heldKeys);
            return state;
        }

        protected override void Attach(Control window)
        {
            window.KeyDown += OnKeyDown;
            window.KeyUp += OnKeyUp;
            window.LostFocus += OnLostFocus;
        }

        protected override void Detach(Control window)
        {
            window.KeyDown -= OnKeyDown;
            window.KeyUp -= OnKeyUp;
            window.LostFocus -= OnLostFocus;
            heldKeys.Clear();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            Key key;
            if (KeyMap.TryGetValue(e.KeyCode, out key) && !heldKeys.Contains(key))
            {
                heldKeys.Add(key);
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            Key key;
            if (KeyMap.TryGetValue(e.KeyCode, out key))
            {
                heldKeys.Remove(key);
            }
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            heldKeys.Clear();
        }
    }
}
