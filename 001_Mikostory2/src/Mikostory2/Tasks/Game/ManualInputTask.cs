/*
 * Turns keyboard, gamepad and mouse or touch input into movement and interaction commands for one
 * player character each frame. Update, hooked as the task's update function in the constructor,
 * tries the keyboard first, then the gamepads, then touch, and stops at the first source that
 * reports it handled the frame, so a held key hides gamepad and touch input. Keyboard and gamepad
 * turn a direction into a camera-relative MoveManual call, and on the confirm input they pick the
 * nearest eligible character to interact with. Touch instead unprojects the screen point and sets
 * a waypoint. The latch flags remember that a source was moving the character, so that source can
 * issue a single Stop on the frame its input ends.
 */
using System;
using System.Collections.Generic;
using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.System;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Util;

namespace Mikostory2.Tasks.Game
{
    public class ManualInputTask : BaseTask
    {
        /// <summary>
        /// Used below as the positive threshold on the gamepad directional axes XD and YD; the
        /// negative thresholds are written as -0.2f literals, so changing this value moves only the
        /// positive side.
        /// </summary>
        private const float TouchMaximumDistance = 0.2f;
        private const float touchTimeToManual = 0.5f;
        private const int touchFramesToManual = 30;
        
        /// <summary>
        /// Set while the keyboard arrows drive the character; it lets ProcessKeyboard send one Stop
        /// on the first frame with no arrow held.
        /// </summary>
        private bool keyboardLatched;
        /// <summary>
        /// Set while a gamepad drives the character; it lets ProcessGamepad send one Stop on the
        /// first frame with no stick or directional input.
        /// </summary>
        private bool gamepadLatched;
        /// <summary>
        /// True if a press was seen on the previous ProcessTouch call; a new interaction target is
        /// chosen only on the first frame of a press, not while the press is held or dragged.
        /// </summary>
        private bool previousTouch;
        /// <summary>
        /// Chooses which gamepad button confirms an interaction: Button1 when true, Button2
        /// otherwise; UpdateSemantics refreshes it on every Update.
        /// </summary>
        private bool button1IsOK;
        
        /// <summary>
        /// Character controlled by this task; when it is null, Update clears both latches and does
        /// nothing else.
        /// </summary>
        public CharacterKaede TargetCharacter { get; set; }
        /// <summary>
        /// Candidates for interaction and touch picking; it must be set before a confirm press or a
        /// touch, because those loops enumerate it without a null check.
        /// </summary>
        public IEnumerable<Character> Characters { get; set; }
        
        /// <summary>
        /// When false, Update returns at once without clearing the latches or calling Stop.
        /// </summary>
        public bool Enabled { get; set; }
        
        /// <summary>
        /// Passes null to the base task and hooks Update as the per-frame callback; the task starts
        /// enabled with no target.
        /// </summary>
        public ManualInputTask() : base(null)
        {
            this.UpdateFunction = this.Update;
            this.TargetCharacter = null;
            this.Characters = null;
            this.Enabled = true;
        }

        /// <summary>
        /// Reads the language from save data on every frame, so a language change takes effect on
        /// the next Update: English selects Button1 as confirm, and any other language selects
        /// Button2.
        /// </summary>
        private void UpdateSemantics()
        {
            if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
            {
                this.button1IsOK = true;
            }
            else
            {
                this.button1IsOK = false;
            }
        }

        /// <summary>
        /// Returns true when it handled the frame, either by moving or by issuing the one Stop
        /// after release, so Update skips gamepad and touch. Angles use a y-down convention: Down
        /// is 90 degrees and Up is 270. Left and Right are tested first, so Left plus Down gives
        /// 135 degrees. r stays 0 when no arrow is held, which is how the method tells idle from
        /// moving.
        /// </summary>
        private bool ProcessKeyboard()
        {
            if (Input.Keyboard == null)
            {
                return false;
            }
            float r = 0.0f;
            float t = 0.0f;
            if (Input.Keyboard.Keys[Key.Left])
            {
                if (Input.Keyboard.Keys[Key.Down])
                {
                    t = UtilMath.DegToRad(135.0f); r = 1.0f;
                }
                else if ((Input.Keyboard.Keys[Key.Up]))
                {
                    t = UtilMath.DegToRad(225.0f); r = 1.0f;
                }
                else
                {
                    t = UtilMath.DegToRad(180.0f); r = 1.0f;
                }
            }
            else if (Input.Keyboard.Keys[Key.Right])
            {
                if (Input.Keyboard.Keys[Key.Down])
                {
                    t = UtilMath.DegToRad(45.0f); r = 1.0f;
                }
                else if ((Input.Keyboard.Keys[Key.Up]))
                {
                    t = UtilMath.DegToRad(315.0f); r = 1.0f;
                }
                else
                {
                    t = UtilMath.DegToRad(0.0f); r = 1.0f;
                }
            }
            else if (Input.Keyboard.Keys[Key.Down])
            {
                t = UtilMath.DegToRad(90.0f); r = 1.0f;
            }
            else if (Input.Keyboard.Keys[Key.Up])
            {
                t = UtilMath.DegToRad(270.0f); r = 1.0f;
            }
            
            // The interaction target is cleared on every call, so it stays set only for a frame in
            // which Space actually found a character.
            if (this.TargetCharacter != null)
            {
                this.TargetCharacter.InteractionCharacter = null;
            }
            // Picks the nearest character other than the target that is visible, has an
            // OnInteraction handler and has its interaction collider's first collision flag set.
            // It compares squared XZ distances, which avoids the square root. Strict less-than
            // keeps the earlier character on ties; candidates at squared distances 4 and then 1
            // select the second.
            if (Input.Keyboard.Keys[Key.Space])
            {
                Character c = null;
                float cds = 0.0f;
                foreach (Character character in this.Characters)
                {
                    if((character != this.TargetCharacter) &&
                       (character.Visible) &&
                       (character.OnInteraction != null) &&
                       (character.InteractionCollider.Collision[0]))
                    {
                        float sx = character.PositionX - this.TargetCharacter.PositionX;
                        float sz = character.PositionZ - this.TargetCharacter.PositionZ;
                        float ds = sx * sx + sz * sz;
                        if(c == null || ds < cds)
                        {
                            c = character;
                            cds = ds;
                        }
                    }
                }
                if(c != null)
                {
                    this.TargetCharacter.InteractionCharacter = c;
                    this.TargetCharacter.DoInteraction();
                }
            }


            // Subtracting the camera direction makes the arrow angle relative to the view; r is 1
            // for every arrow combination, so the keyboard always moves at full magnitude.
            if (r > 0.0f)
            {
                this.keyboardLatched = true;
                if (this.TargetCharacter != null)
                {
                    this.TargetCharacter.MoveManual(t - this.TargetCharacter.CameraObject.Direction, r);
                }
                return true;
            }
            // First frame after release: the method clears the latch and stops once, and returning
            // true still consumes this frame.
            if (this.keyboardLatched)
            {
                this.keyboardLatched = false;
                if (this.TargetCharacter != null)
                {
                    this.TargetCharacter.Stop();
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Combines every enumerated gamepad's stick, directional axes and confirm button, and
        /// returns true under the same rules as ProcessKeyboard.
        /// </summary>
        private bool ProcessGamepad()
        {
            if (Input.Gamepads == null)
            {
                return false;
            }
            float r = 0.0f;
            float t = 0.0f;
            bool b = false;
            // Pads are handled in enumeration order, and each pad with input overwrites t and r,
            // so the last active pad decides the direction. The confirm flag b becomes true if any
            // pad pressed its button.
            foreach (GamepadState gs in Input.Gamepads)
            {
                // The squared stick length is compared against 0.36, which is a dead zone of 0.6.
                // For example, X=0.5 and Y=0.5 give p=0.5, so r=sqrt(0.5)≈0.707 and
                // t=atan2(0.5,0.5)=45 degrees. X=0.5 and Y=0 give p=0.25, which is ignored.
                float p = gs.X * gs.X + gs.Y * gs.Y;
                if (p > 0.36f)
                {
                    t = UtilMath.Atan2Safe(gs.Y, gs.X);
                    r = (float)Math.Sqrt(p);
                }
                // For the same pad, the directional axes override the stick with full magnitude
                // r=1, using the same angle table as the keyboard.
                if (gs.XD < -0.2f)
                {
                    if (gs.YD > TouchMaximumDistance)
                    {
                        t = UtilMath.DegToRad(135.0f); r = 1.0f;
                    }
                    else if (gs.YD < -0.2f)
                    {
                        t = UtilMath.DegToRad(225.0f); r = 1.0f;
                    }
                    else
                    {
                        t = UtilMath.DegToRad(180.0f); r = 1.0f;
                    }
                }
                else if (gs.XD > TouchMaximumDistance)
                {
                    if (gs.YD > TouchMaximumDistance)
                    {
                        t = UtilMath.DegToRad(45.0f); r = 1.0f;
                    }
                    else if (gs.YD < -0.2f)
                    {
                        t = UtilMath.DegToRad(315.0f); r = 1.0f;
                    }
                    else
                    {
                        t = UtilMath.DegToRad(0.0f); r = 1.0f;
                    }
                }
                else if (gs.YD > TouchMaximumDistance)
                {
                    t = UtilMath.DegToRad(90.0f); r = 1.0f;
                }
                else if (gs.YD < -0.2f)
                {
                    t = UtilMath.DegToRad(270.0f); r = 1.0f;
                }
                if (this.button1IsOK)
                {
                    if (gs.Button1)
                    {
                        b = true;
                    }
                }
                else
                {
                    if (gs.Button2)
                    {
                        b = true;
                    }
                }
            }

            // Same nearest-candidate selection as the Space handling in ProcessKeyboard, triggered
            // by the confirm flag from any pad.
            if (this.TargetCharacter != null)
            {
                this.TargetCharacter.InteractionCharacter = null;
            }
            if (b)
            {
                Character c = null;
                float cds = 0.0f;
                foreach (Character character in this.Characters)
                {
                    if((character != this.TargetCharacter) &&
                       (character.Visible) &&
                       (character.OnInteraction != null) &&
                       (character.InteractionCollider.Collision[0]))
                    {
                        float sx = character.PositionX - this.TargetCharacter.PositionX;
                        float sz = character.PositionZ - this.TargetCharacter.PositionZ;
                        float ds = sx * sx + sz * sz;
                        if(c == null || ds < cds)
                        {
                            c = character;
                            cds = ds;
                        }
                    }
                }
                if(c != null)
                {
                    this.TargetCharacter.InteractionCharacter = c;
                    this.TargetCharacter.DoInteraction();
                }
            }
            
            // Unlike the keyboard, stick input passes its analogue length as r, which is always
            // above 0.6 when the stick alone sets it.
            if (r > 0.0f)
            {
                this.gamepadLatched = true;
                if (this.TargetCharacter != null)
                {
                    this.TargetCharacter.MoveManual(t - this.TargetCharacter.CameraObject.Direction, r);
                }
                return true;
            }
            if (this.gamepadLatched)
            {
                this.gamepadLatched = false;
                if (this.TargetCharacter != null)
                {
                    this.TargetCharacter.Stop();
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Uses the left mouse button or a touch on Overlay01 as a pointer, converts it to a
        /// world-space segment, and sends the character toward it as a waypoint. It returns true
        /// while pressed, a result Update ignores because touch is the last source.
        /// </summary>
        private bool ProcessTouch()
        {
            bool t = false;
            float tx = 0.0f;
            float ty = 0.0f;
            if (Input.Mouse != null)
            {
                if (Input.Mouse.ButtonLeft)
                {
                    t = true;
                    tx = Input.Mouse.X;
                    ty = Input.Mouse.Y;
                }
            }
            // Touches are read after the mouse, so a matching touch overrides the mouse position,
            // and the last matching touch in the list wins.
            if (Input.Touch != null)
            {
                foreach (TouchState touch in Input.Touch)
                {
                    if (touch.Target == TouchTarget.Overlay01)
                    {
                        t = true;
                        tx = touch.X;
                        ty = touch.Y;
                    }
                }
            }
            
            if (t)
            {
                SkeletonRenderer pr = this.TargetCharacter.Renderer;
                // Unprojects the screen point onto the two planes given as 0 and 1. This yields
                // the segment ends ps[0] and ps[1], which are compared against each character's X
                // and Z position.
                PointF[] ps = pr.UnprojectPointAtPlanes(new PointF(tx, ty), Graphics.DeviceWidth, Graphics.DeviceHeight, new float[] { 0.0f, 1.0f });
                Character c  = null;
                foreach (Character character in this.Characters)
                {
                    if(character != this.TargetCharacter && character.Visible)
                    {
                        // A character is hit when the segment passes within 0.35 of its X,Z
                        // position, and hits count only on the first frame of a press. A hit with
                        // an OnInteraction handler is kept once chosen, while a hit without one
                        // can be replaced by a later hit, so characters with handlers win.
                        if(UtilMath.LineSegmentIntersectsCircle(ps[0], ps[1], new PointF(character.PositionX, character.PositionZ), 0.35f))
                        {
                            if(c == null || c.OnInteraction == null)
                            {
                                if(!this.previousTouch)
                                {
                                    c = character;
                                }
                            }
                        }
                    }
                }
                // The waypoint is the plane-0 end of the segment. The interaction target is
                // assigned even when c is null, which clears any earlier target; on held frames c
                // is always null.
                PointF p = ps[0];
                if (this.TargetCharacter != null)
                {
                    this.TargetCharacter.InteractionCharacter = c;
                    this.TargetCharacter.SetWaypoint(p, true);
                }
                this.previousTouch = true;
                return true;
            }
            // Releasing resets previousTouch so the next press can pick a target again.
            this.previousTouch = false;
            return false;
        }
        
        /// <summary>
        /// Per-frame entry point; the order keyboard, gamepad, touch is a priority, because each
        /// Process method returns true when it consumed the frame.
        /// </summary>
        public void Update()
        {
            if(!this.Enabled)
            {
                return;
            }
            this.UpdateSemantics();
        
            if (this.TargetCharacter == null)
            {
                this.keyboardLatched = false;
                this.gamepadLatched = false;
                return;
            }
            // While movement is locked nothing is processed and the latches keep their values, so
            // a Stop still follows once the lock ends with no input held.
            if (this.TargetCharacter.MovementLocked)
            {
                return;
            }
            if (this.ProcessKeyboard())
            {
                return;
            }
            if (this.ProcessGamepad())
            {
                return;
            }
            this.ProcessTouch();
        }
    }
}
