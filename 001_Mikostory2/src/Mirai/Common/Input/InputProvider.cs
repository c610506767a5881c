/*
 * Abstract base for platform input: subclasses implement Update and publish device state through
 * the protected setters. Each device property starts as null, and callers such as the part-select
 * screen treat null as no such device and fall back to another one. The two constants give a stick
 * deadzone and its square.
 */
using System.Collections.Generic;
using Mirai.Common.System;

namespace Mirai.Common.Input
{
    /// <summary>
    /// GamepadDeadzone2 equals 0.6*0.6, so a squared stick length can be compared against it
    /// without taking a square root.
    /// </summary>
    public abstract class InputProvider : MiraiProvider
    {
        #region 定数定義

        /// <summary>
        /// ゲームパッドのスティックのディジタルにみなす基準の遊び。（ニュートラル付近）
        /// </summary>
        public const float GamepadDeadzone = 0.6f;
        /// <summary>
        /// ゲームパッドのスティックの遊びの二乗。
        /// </summary>
        public const float GamepadDeadzone2 = 0.36f;

        #endregion

        /// <summary>
        /// 入力プロバイダを初期化します。
        /// </summary>
        public InputProvider()
        {
            // All devices start absent. They stay null until a subclass assigns them, so readers
            // must check for null before use.
            Mouse = null;
            Keyboard = null;
            Touch = null;
            Gamepads = null;
        }

        /// <summary>
        /// デバイスの入力を更新します。
        /// </summary>
        public abstract void Update();

        #region プロパティ

        /// <summary>
        /// マウスの状態を取得します。
        /// </summary>
        public virtual MouseState Mouse { get; protected set; }

        /// <summary>
        /// キーボードの状態を取得します。
        /// </summary>
        public virtual KeyboardState Keyboard { get; protected set; }

        /// <summary>
        /// タッチスクリーンの状態を取得します。
        /// </summary>
        public virtual IEnumerable<TouchState> Touch { get; protected set; }

        /// <summary>
        /// ゲームパッドの状態を取得します。
        /// </summary>
        public virtual IEnumerable<GamepadState> Gamepads { get; protected set; }

        #endregion
    }

}
