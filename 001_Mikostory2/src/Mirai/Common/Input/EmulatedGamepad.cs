/*
 * Turns boolean direction and button flags into a GamepadState: callers set the flags, then call
 * Update to copy them into State. Directions become an X/Y vector with negative Y meaning up. The
 * ten buttons map onto face, shoulder, select, start and extra buttons.
 */
namespace Mirai.Common.Input
{
	public class EmulatedGamepad
	{
		public GamepadState State { get; private set; }

		public bool Left { get; set; }
		public bool Right { get; set; }
		public bool Up { get; set; }
		public bool Down { get; set; }
		public bool Button1 { get; set; }
		public bool Button2 { get; set; }
		public bool Button3 { get; set; }
		public bool Button4 { get; set; }
		public bool Button5 { get; set; }
		public bool Button6 { get; set; }
		public bool Button7 { get; set; }
		public bool Button8 { get; set; }
		public bool Button9 { get; set; }
		public bool Button10 { get; set; }

		public EmulatedGamepad()
		{
			State = new GamepadState();
		}

		public void Update()
		{
			// Left wins over Right and Up over Down when both are set. Diagonals use 0.70710677
			// (1/√2) on each axis, so the vector length stays 1.
			if (Left)
			{
				if (Up)
				{
					State.XD = -0.70710677f;
					State.YD = -0.70710677f;
				}
				else if (Down)
				{
					State.XD = -0.70710677f;
					State.YD = 0.70710677f;
				}
				else
				{
					State.XD = -1;
					State.YD = 0;
				}
			}
			else if (Right)
			{
				if (Up)
				{
					State.XD = 0.70710677f;
					State.YD = -0.70710677f;
				}
				else if (Down)
				{
					State.XD = 0.70710677f;
					State.YD = 0.70710677f;
				}
				else
				{
					State.XD = 1;
					State.YD = 0;
				}
			}
			else if (Up)
			{
				State.XD = 0;
				State.YD = -1;
			}
			else if (Down)
			{
				State.XD = 0;
				State.YD = 1;
			}
			else
			{
				State.XD = 0;
				State.YD = 0;
			}

			State.Button1 = Button1;
			State.Button2 = Button2;
			State.Button3 = Button3;
			State.Button4 = Button4;
			State.ShoulderLeft = Button5;
			State.ShoulderRight = Button6;
			State.ButtonSelect = Button7;
			State.ButtonStart = Button8;
			State.ButtonX1 = Button9;
			State.ButtonX2 = Button10;
		}
	}
}
