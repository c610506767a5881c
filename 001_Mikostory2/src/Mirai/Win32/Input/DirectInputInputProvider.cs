/*
 * Gathers keyboard, mouse and gamepad input into InputProvider's state objects. The constructor
 * opens the DirectInput keyboard and gamepads, hooks the form's mouse button events, and makes one
 * EmulatedGamepad per pad in a list ordered like the devices. Each Update polls the keyboard,
 * reads the cursor position, and then for every pad polls it and copies its hat, its first ten
 * buttons and its first six axes into the matching emulated pad.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mirai.Common.Input;

namespace Mirai.Win32.Input
{
    /// <summary>
    /// DirectInput のキーボード・ゲームパッドと、フォーム上のマウスから入力を取得する入力プロバイダ。
    /// </summary>
    public class DirectInputInputProvider : InputProvider
    {
        private Control form;
        private DirectInputKeyboard keyboardDevice;
        private List<DirectInputGamepad> gamepadDevices;
        private List<EmulatedGamepad> emulatedGamepads;

        /// <summary>
        /// 入力プロバイダを初期化します。
        /// </summary>
        /// <param name="form">入力を受け取るフォーム。</param>
        public DirectInputInputProvider(Control form)
            : base()
        {
            this.form = form;

            var directInput = new SharpDX.DirectInput.DirectInput();
            keyboardDevice = DirectInputKeyboard.GetDevice(form, directInput);
            gamepadDevices = DirectInputGamepad.GetDeviceList(form, directInput);

            // キーの状態はデバイスの配列をそのまま参照する。
            Keyboard = new KeyboardState();
            Keyboard.Keys = keyboardDevice.KeyState;

            Mouse = new MouseState();
            // The left button state changes only through these form events, which run between
            // Update calls; the cursor position is polled in Update instead.
            form.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Mouse.ButtonLeft = true;
                }
            };
            form.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Mouse.ButtonLeft = false;
                }
            };

            // ゲームパッドごとに EmulatedGamepad でハットとボタンを GamepadState に変換する。
            emulatedGamepads = new List<EmulatedGamepad>();
            var gamepadStates = new List<GamepadState>();
            foreach (DirectInputGamepad gamepad in gamepadDevices)
            {
                var emulated = new EmulatedGamepad();
                emulatedGamepads.Add(emulated);
                gamepadStates.Add(emulated.State);
            }
            // 接続されていなければ null のまま。
            if (gamepadStates.Count > 0)
            {
                Gamepads = gamepadStates;
            }
        }

        /// <summary>
        /// デバイスの入力を更新します。
        /// </summary>
        public override void Update()
        {
            // Polled first, which refreshes the array that Keyboard.Keys points at.
            keyboardDevice.Update();

            // マウスの位置はフォームのクライアント座標（ピクセル）。
            Point position = form.PointToClient(Control.MousePosition);
            // These are client coordinates, so they go negative or past the client size when the
            // cursor is outside the form.
            Mouse.X = position.X;
            Mouse.Y = position.Y;

            // Index i pairs each device with the emulated pad made for it in the constructor.
            for (int i = 0; i < gamepadDevices.Count; i++)
            {
                DirectInputGamepad gamepad = gamepadDevices[i];
                EmulatedGamepad emulated = emulatedGamepads[i];
                gamepad.Update();

                // ハットは北から時計回りに 1/100 度単位、中央は -1。斜めは二方向になる。
                int pov = gamepad.POVAvailable ? gamepad.POVState : -1;
                // For example, 4500 sets Up and Right, 0 sets only Up, 9000 only Right and 27000
                // only Left. A value of -1, which is also used for a pad without a hat, sets none.
                emulated.Up = pov >= 0 && (pov < 9000 || pov > 27000);
                emulated.Right = pov > 0 && pov < 18000;
                emulated.Down = pov > 9000 && pov < 27000;
                emulated.Left = pov > 18000;
                emulated.Button1 = GetButton(gamepad, 0);
                emulated.Button2 = GetButton(gamepad, 1);
                emulated.Button3 = GetButton(gamepad, 2);
                emulated.Button4 = GetButton(gamepad, 3);
                emulated.Button5 = GetButton(gamepad, 4);
                emulated.Button6 = GetButton(gamepad, 5);
                emulated.Button7 = GetButton(gamepad, 6);
                emulated.Button8 = GetButton(gamepad, 7);
                emulated.Button9 = GetButton(gamepad, 8);
                emulated.Button10 = GetButton(gamepad, 9);
                emulated.Update();

                // 軸は並び順に左スティック X, Y, Z、右スティック X1, Y1, Z1 とする。
                emulated.State.X = GetAxis(gamepad, 0);
                emulated.State.Y = GetAxis(gamepad, 1);
                emulated.State.Z = GetAxis(gamepad, 2);
                emulated.State.X1 = GetAxis(gamepad, 3);
                emulated.State.Y1 = GetAxis(gamepad, 4);
                emulated.State.Z1 = GetAxis(gamepad, 5);
            }
        }

        /// <summary>
        /// ゲームパッドの軸の値を取得します。ない軸は 0。
        /// </summary>
        private static float GetAxis(DirectInputGamepad gamepad, int index)
        {
            // A two-axis pad therefore leaves Z and all three right-stick values at 0.
            return index < gamepad.AxisCount ? gamepad.AxisState[index] : 0.0f;
        }

        /// <summary>
        /// ゲームパッドのボタンの状態を取得します。ないボタンは false。
        /// </summary>
        private static bool GetButton(DirectInputGamepad gamepad, int index)
        {
            // Short-circuits so ButtonState is never indexed past ButtonCount; a six-button pad
            // reports Button7 to Button10 as released.
            return index < gamepad.ButtonCount && gamepad.ButtonState[index];
        }
    }
}
