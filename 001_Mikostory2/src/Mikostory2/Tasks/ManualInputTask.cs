/*
 * Drives one target character from keyboard, gamepad, mouse or touch input, once per update.
 * Update tries the keyboard, then the gamepads, then the pointer, and stops at the first source
 * that reports activity, so held keys hide gamepad and touch input for that frame. Keyboard and
 * gamepad give a direction in radians and a distance, which go to MoveManual after the camera's
 * direction is subtracted; a latch per source sends one Stop when that source goes idle. The
 * interaction key or button triggers the first eligible character, while a pointer sets a walk
 * waypoint and picks a character near the pointed line.
 */
using System;
using System.Collections.Generic;
using Mirai.Common.System;
using Mirai.Common.Input;
using Mirai.Common.Util;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.Tasks
{
    public class ManualInputTask : BaseTask
    {
        /// <summary>
        /// Used as the threshold that the gamepad's XD and YD axes must pass to count as a digital
        /// direction press.
        /// </summary>
        private const float TouchMaximumDistance = 0.2f;
        private const float GamepadDeadzone = 0.6f;
        /// <summary>
        /// Squared so the stick length can be compared without a square root: 0.6 becomes 0.36.
        /// </summary>
        private const float GamepadDeadzone2 = GamepadDeadzone * GamepadDeadzone;

        private const float touchTimeToManual = 0.5f;
        private const int touchFramesToManual = 30;

        public Character TargetCharacter { get; set; }
        public IEnumerable<Character> Characters { get; set; }
        
        /// <summary>
        /// True while that source is moving the character, so releasing it sends Stop exactly once.
        /// </summary>
        private bool keyboardLatched;
        private bool gamepadLatched;

        public ManualInputTask()
        {
            UpdateFunction = Update;
            TargetCharacter = null;
            Characters = null;
        }

        private bool ProcessKeyboard()
        {
            if (Input.Keyboard == null)
            {
                return false;
            }
            

            
            float distance = 0f;
            float direction = 0f;

            // Key 203 gives 180 degrees, 205 gives 0, 208 gives 90 and 200 gives 270. Combining
            // 203 or 205 with 208 or 200 gives the diagonal between them, e.g. 203 with 208 gives
            // 135. If 203 and 205 are both held, 203 wins.
            if (Input.Keyboard.Keys[203])
            {
                if (Input.Keyboard.Keys[208])
                {
                    direction = UtilMath.DegToRad(135f);
                    distance = 1f;
                }
                else if (Input.Keyboard.Keys[200])
                {
                    direction = UtilMath.DegToRad(225f);
                    distance = 1f;
                }
                else
                {
                    direction = UtilMath.DegToRad(180f);
                    distance = 1f;
                }
            }
            else if (Input.Keyboard.Keys[205])
            {
                if (Input.Keyboard.Keys[208])
                {
                    direction = UtilMath.DegToRad(45f);
                    distance = 1f;
                }
                else if (Input.Keyboard.Keys[200])
                {
                    direction = UtilMath.DegToRad(315f);
                    distance = 1f;
                }
                else
                {
                    direction = UtilMath.DegToRad(0f);
                    distance = 1f;
                }
            }
            else if (Input.Keyboard.Keys[208])
            {
                direction = UtilMath.DegToRad(90f);
                distance = 1f;
            }
            else if (Input.Keyboard.Keys[200])
            {
                direction = UtilMath.DegToRad(270f);
                distance = 1f;
            }

            // Interacts with the first character in Characters, other than the target, that is
            // visible, has an OnInteraction handler and whose interaction collider reports its
            // first collision flag. Characters must be set whenever this key is held.
            if (Input.Keyboard.Keys[0x39])
            {
                foreach (var character in Characters)
                {
                    if (character != TargetCharacter
                        && character.Visible
                        && character.OnInteraction != null
                        && character.InteractionCollider.Collision[0]
                        )
                    {
                        TargetCharacter.InteractionCharacter = character;
                        TargetCharacter.DoInteraction();
                        break;
                    }
                }
            }

            if (distance > 0f)
            {
                keyboardLatched = true;

                if (TargetCharacter != null)
                {
                    // The camera's direction is subtracted from the input angle before moving;
                    // keys always use distance 1.
                    TargetCharacter.MoveManual(direction - TargetCharacter.CameraObject.Direction, distance);
                }

                return true;
            }

            else if (keyboardLatched)
            {
                // Releasing every direction key after movement stops the character once and still
                // claims this frame, so touch is skipped until the next update.
                keyboardLatched = false;
                if (TargetCharacter != null)
                {
                    TargetCharacter.Stop();
                }

                return true;
            }

            // False lets Update fall through to the gamepad and touch handlers.
            return false;
        }

        private bool ProcessGamepad()
        {
            if (Input.Gamepads == null)
            {
                return false;
            }

            float distance = 0f;
            float direction = 0f;

            bool interaction = false;

            // Every connected pad is read in turn, and a later pad's input overwrites an earlier
            // one's; within one pad, the digital axes override the stick.
            foreach (GamepadState gamepadState in Input.Gamepads)
            {
                float distanceSquared = (gamepadState.X * gamepadState.X) + (gamepadState.Y * gamepadState.Y);
                // Stick readings inside the 0.6 radius are ignored. For example, X = 0.5 and Y =
                // 0.5 gives 0.5 > 0.36, so distance is about 0.707 and direction is atan2(0.5,
                // 0.5), which is 45 degrees.
                if (distanceSquared > GamepadDeadzone2)
                {
                    direction = (float)Math.Atan2(gamepadState.Y, gamepadState.X);
                    distance = (float)Math.Sqrt(distanceSquared);
                }

                // Digital axes beyond ±0.2 map to the same eight angles as the keyboard at full
                // distance 1, with positive YD at 90 degrees.
                if (gamepadState.XD < -TouchMaximumDistance)
                {
                    if (gamepadState.YD > TouchMaximumDistance)
                    {
                        direction = UtilMath.DegToRad(135f);
                        distance = 1f;
                    }
                    else if (gamepadState.YD < -TouchMaximumDistance)
                    {
                        direction = UtilMath.DegToRad(225f);
                        distance = 1f;
                    }
                    else
                    {
                        direction = UtilMath.DegToRad(180f);
                        distance = 1f;
                    }
                }
                else if (gamepadState.XD > TouchMaximumDistance)
                {
                    if (gamepadState.YD > TouchMaximumDistance)
                    {
                        direction = UtilMath.DegToRad(45f);
                        distance = 1f;
                    }
                    else if (gamepadState.YD < -TouchMaximumDistance)
                    {
                        direction = UtilMath.DegToRad(315f);
                        distance = 1f;
                    }
                    else
                    {
                        direction = UtilMath.DegToRad(0f);
                        distance = 1f;
                    }
                }
                else if (gamepadState.YD > TouchMaximumDistance)
                {
                    direction = UtilMath.DegToRad(90f);
                    distance = 1f;
                }
                else if (gamepadState.YD < -TouchMaximumDistance)
                {
                    direction = UtilMath.DegToRad(270f);
                    distance = 1f;
                }


                // Button1 on any pad requests an interaction, which is handled once after all pads
                // are read.
                if (gamepadState.Button1)
                {
                    interaction = true;
                }
            }

            if (interaction)
            {
                foreach (var character in Characters)
                {
                    if (character != TargetCharacter
                        && character.Visible
                        && character.OnInteraction != null
                        && character.InteractionCollider.Collision[0]
                        )
                    {
                        TargetCharacter.InteractionCharacter = character;
                        TargetCharacter.DoInteraction();
                        break;
                    }
                }
            }

            if (distance > 0f)
            {
                gamepadLatched = true;

                if (TargetCharacter != null)
                {
                    TargetCharacter.MoveManual(direction - TargetCharacter.CameraObject.Direction, distance);
                }

                return true;
            }

            else if (gamepadLatched)
            {
                gamepadLatched = false;
                if (TargetCharacter != null)
                {
                    TargetCharacter.Stop();
                }

                return true;
            }

            return false;
        }

        private bool ProcessTouch()
        {
            bool present = false;
            float x = 0f;
            float y = 0f;

            // A held left mouse button acts as a touch. A later touch with target Touch overrides
            // it, and with several touches the last one wins.
            if (Input.Mouse != null && Input.Mouse.ButtonLeft)
            {
                present = true;
                x = Input.Mouse.X;
                y = Input.Mouse.Y;
            }
            
            if (Input.Touch != null)
            {
                foreach (TouchState touchState in Input.Touch)
                {
                    if (touchState.Target != Mirai.Common.TouchTargets.Touch)
                    {
                        continue;
                    }

                    present = true;
                    x = touchState.X;
                    y = touchState.Y;
                }
            }

            if (present)
            {
                // Unprojects the screen point at two planes (parameters 0 and 1.2). The segment
                // between the two results is tested against each character's X/Z position, and the
                // first point becomes the waypoint.
                PointF[] points = TargetCharacter.Renderer.UnprojectPointAtPlanes(
                        new PointF(x, y),
                        Graphics.DeviceWidth,
                        Graphics.DeviceHeight,
                        0f,
                        1.2f
                    );
                
                Character interaction = null;
                
                foreach (Character character in Characters)
                {
                    if (character != TargetCharacter
                        && character.Visible
                        && UtilMath.LineSegmentIntersectsCircle(points[0], points[1], new PointF(character.PositionX, character.PositionZ), 0.35f))
                    {
                        // Keeps replacing the choice while the current one has no OnInteraction
                        // handler. So the first hit character that has a handler wins, and if none
                        // has one, the last hit is kept.
                        if (interaction == null || interaction.OnInteraction == null)
                        {
                            interaction = character;
                        }
                    }
                }
                
                
                PointF target = points[0];

                if (TargetCharacter != null)
                {
                    // Assigned even when null, which clears any earlier interaction partner when
                    // the pointer hits no character.
                    TargetCharacter.InteractionCharacter = interaction;
                    TargetCharacter.SetWaypoint(target, true);
                }
                
                // A pointer press always claims the frame, whether or not a character was hit.
                return true;
            }
            
            return false;
        }
        
        public void Update()
        {
            // With no target nothing is moved, and the latches are cleared so that a later target
            // does not get a stray Stop.
            if (TargetCharacter == null)
            {
                keyboardLatched = false;
                gamepadLatched = false;
                return;
            }

            // Each handler returns true when it acted, which ends this update's processing.
            if (ProcessKeyboard()) return;
            if (ProcessGamepad()) return;
            ProcessTouch();
        }
    }
}
