using System;

namespace Mirai.Common.Input
{
	// Key
	public static class Key
	{
        /// <summary>
        /// These values follow the DirectInput keyboard scan codes, so they can be compared
        /// directly with the key codes that DirectInput reports; changing one breaks that match.
        /// </summary>
        public const int Unknown = 0x0000;
        public const int Escape = 0x0001;             
        /// <summary>
        /// The digit row runs from D1 at 0x02 to D0 at 0x0B, so D0 comes after D9 and not before
        /// D1.
        /// </summary>
        public const int D1 = 0x0002;                 
        public const int D2 = 0x0003;                 
        public const int D3 = 0x0004;                 
        public const int D4 = 0x0005;                 
        public const int D5 = 0x0006;                 
        public const int D6 = 0x0007;                 
        public const int D7 = 0x0008;                 
        public const int D8 = 0x0009;                 
        public const int D9 = 0x000A;                 
        public const int D0 = 0x000B;                 
        public const int Minus = 0x000C;                /* - on main keyboard */
        public const int Equals = 0x000D;               
        public const int Back = 0x000E;                 /* backspace */
        public const int Tab = 0x000F;                
        /// <summary>
        /// Letters follow their physical row position, not alphabetical order: Q to P is 0x10 to
        /// 0x19.
        /// </summary>
        public const int Q = 0x0010;                  
        public const int W = 0x0011;                  
        public const int E = 0x0012;                  
        public const int R = 0x0013;                  
        public const int T = 0x0014;                  
        public const int Y = 0x0015;                  
        public const int U = 0x0016;                  
        public const int I = 0x0017;                  
        public const int O = 0x0018;                  
        public const int P = 0x0019;                  
        public const int LeftBracket = 0x001A;          /* [ */
        public const int RightBracket = 0x001B;         /* ] */
        public const int Return = 0x001C;               /* Enter on main keyboard */
        public const int LeftControl = 0x001D;          
        /// <summary>
        /// The home row A to L runs from 0x1E to 0x26.
        /// </summary>
        public const int A = 0x001E;                  
        public const int S = 0x001F;                  
        public const int D = 0x0020;                  
        public const int F = 0x0021;                  
        public const int G = 0x0022;                  
        public const int H = 0x0023;                  
        public const int J = 0x0024;                  
        public const int K = 0x0025;                  
        public const int L = 0x0026;                  
        public const int Semicolon = 0x0027;          
        public const int Apostrophe = 0x0028;         
        public const int Grave = 0x0029;                /* accent grave */
        public const int LeftShift = 0x002A;		  
        public const int Backslash = 0x002B;          
        /// <summary>
        /// The bottom row Z to M runs from 0x2C to 0x32.
        /// </summary>
        public const int Z = 0x002C;                  
        public const int X = 0x002D;                  
        public const int C = 0x002E;                  
        public const int V = 0x002F;                  
        public const int B = 0x0030;                  
        public const int N = 0x0031;                  
        public const int M = 0x0032;                  
        public const int Comma = 0x0033;              
        public const int Period = 0x0034;               /* . on main keyboard */
        public const int Slash = 0x0035;                /* / on main keyboard */
        public const int RightShift = 0x0036;         
        public const int Multiply = 0x0037;             /* * on numeric keypad */
        public const int LeftAlt = 0x0038;          
        public const int Space = 0x0039;                /* spacebar */
        public const int Capital = 0x003A;
        /// <summary>
        /// F1 to F10 are contiguous from 0x3B to 0x44, but F11 and F12 sit apart at 0x57 and 0x58.
        /// </summary>
        public const int F1 = 0x003B;            
        public const int F2 = 0x003C;              
        public const int F3 = 0x003D;              
        public const int F4 = 0x003E;               
        public const int F5 = 0x003F;              
        public const int F6 = 0x0040;             
        public const int F7 = 0x0041;            
        public const int F8 = 0x0042;            
        public const int F9 = 0x0043;            
        public const int F10 = 0x0044;             
        public const int NumberLock = 0x0045;
        public const int ScrollLock = 0x0046;         
        /// <summary>
        /// Numeric keypad codes follow the physical keypad rows, so NumberPad7 to NumberPad9 are
        /// lowest and NumberPad0 is highest.
        /// </summary>
        public const int NumberPad7 = 0x0047;
        public const int NumberPad8 = 0x0048;         
        public const int NumberPad9 = 0x0049;         
        public const int Subtract = 0x004A;             /* - on numeric keypad */
        public const int NumberPad4 = 0x004B;         
        public const int NumberPad5 = 0x004C;         
        public const int NumberPad6 = 0x004D;         
        public const int Add = 0x004E;                  /* + on numeric keypad */
        public const int NumberPad1 = 0x004F;         
        public const int NumberPad2 = 0x0050;         
        public const int NumberPad3 = 0x0051;         
        public const int NumberPad0 = 0x0052;         
        public const int Decimal = 0x0053;              /* . on numeric keypad */
		/// <summary>
		/// Values skip 0x54 and 0x55, so a loop over the range 0 to 0x58 meets codes with no name
		/// here.
		/// </summary>
		public const int Oem102 = 0x0056;				/* <> or \| on RT 102-key keyboard (Non-U.S.) */
        public const int F11 = 0x0057;             
		public const int F12 = 0x0058;            
		/// <summary>
		/// Codes from here up are sparse, and many apply only to certain regional or older
		/// keyboards.
		/// </summary>
		public const int F13 = 0x0064;				/*					(NEC PC98) */
		public const int F14 = 0x0065;				/*					(NEC PC98) */
		public const int F15 = 0x0066;				/*					(NEC PC98) */
		public const int Kana = 0x0070;				/* (Japanese keyboard)*/
		public const int AbntC1 = 0x0073;				/* /? on Brazilian keyboard */
		public const int Convert = 0x0079;				/* (Japanese keyboard) */
		public const int NoConvert = 0x007B;			/* (Japanese keyboard) */
		public const int Yen = 0x007D;				/* (Japanese keyboard) */
		public const int AbntC2 = 0x007E;				/* Numpad . on Brazilian keyboard */
		public const int NumberPadEquals = 0x008D;				/* = on numeric keypad */
		public const int PreviousTrack = 0x0090;				/* Previous Track */
		public const int AT = 0x0091;					/*					(NEC PC98) */
		public const int Colon = 0x0092;				/*					(NEC PC98) */
		public const int Underline = 0x0093;                 /*					(NEC PC98) */
		public const int Kanji = 0x0094;				/* (Japanese keyboard)*/
		public const int Stop = 0x0095;				/*					(NEC PC98) */
		public const int AX = 0x0096;					/*					(Japan AX) */
		public const int Unlabeled = 0x0097;			/*			(J3100) */
		public const int NextTrack = 0x0099;          /* Next Track */
		/// <summary>
		/// In DirectInput, codes at 0x80 and above are extended keys, such as this keypad Enter,
		/// which shares its base code 0x1C with Return.
		/// </summary>
		public const int NumberPadEnter = 0x009C;				/* Enter on numeric keypad */
		/// <summary>
		/// RightControl is LeftControl 0x1D plus 0x80, and RightAlt below is LeftAlt 0x38 plus
		/// 0x80.
		/// </summary>
		public const int RightControl = 0x009D;       
		public const int Mute = 0x00A0;               /* Mute */
		public const int Calculator = 0x00A1;         /* Calculator */
		public const int PlayPause = 0x00A2;          /* Play / Pause */
		public const int MediaStop = 0x00A4;          /* Media Stop */
		public const int VolumeDown = 0x00AE;         /* Volume - */
		public const int VolumeUp = 0x00B0;           /* Volume + */
		public const int WebHome = 0x00B2;            /* Web home */
		public const int NumberPadComma = 0x00B3;		/* , on numeric keypad (NEC PC98) */
		/// <summary>
		/// Divide is Slash 0x35 plus 0x80, which tells the keypad slash apart from the main one.
		/// </summary>
		public const int Divide = 0x00B5;             /* / on numeric keypad */
		public const int PrintScreen = 0x00B7;		/* Print Screen */
        public const int RightAlt = 0x00B8;           /* right Alt */
        public const int Pause = 0x00C5;		/* Pause */
		/// <summary>
		/// The arrow block shares its base codes with NumberPad7 to NumberPad0 and adds 0x80, so Up
		/// 0xC8 is NumberPad8 0x48 plus 0x80.
		/// </summary>
		public const int Home = 0x00C7;               /* Home on arrow keypad */
		public const int Up = 0x00C8;                 /* UpArrow on arrow keypad */
		public const int PageUp = 0x00C9;             /* PgUp on arrow keypad */
		public const int Left = 0x00CB;               /* LeftArrow on arrow keypad */
		public const int Right = 0x00CD;              /* RightArrow on arrow keypad */
        public const int End = 0x00CF;                /* End on arrow keypad */
		public const int Down = 0x00D0;               /* DownArrow on arrow keypad */
		public const int PageDown = 0x00D1;           /* PgDn on arrow keypad */
        public const int Insert = 0x00D2;             /* Insert on arrow keypad */
		public const int Delete = 0x00D3;             /* Delete on arrow keypad */
		/// <summary>
		/// The Windows and AppMenu keys take the contiguous codes 0xDB to 0xDD.
		/// </summary>
		public const int LeftWindowsKey = 0x00DB;     /* Left Windows key */
		public const int RightWindowsKey = 0x00DC;    /* Right Windows key */
		public const int Applications = 0x00DD;       /* AppMenu key */
		public const int Power = 0x00DE;              /* System Power */
		public const int Sleep = 0x00DF;              /* System Sleep */
		public const int Wake = 0x00E3;               /* System Wake */
		/// <summary>
		/// The web keys run contiguously from 0xE5 to 0xEA, while WebHome sits apart at 0xB2.
		/// </summary>
		public const int WebSearch = 0x00E5;          /* Web Search */
		public const int WebFavorites = 0x00E6;       /* Web Favorites */
		public const int WebRefresh = 0x00E7;         /* Web Refresh */
		public const int WebStop = 0x00E8;            /* Web Stop */
		public const int WebForward = 0x00E9;         /* Web Forward */
		public const int WebBack = 0x00EA;            /* Web Back */
		public const int MyComputer = 0x00EB;         /* My Computer */
		public const int Mail = 0x00EC;               /* Mail */
		public const int MediaSelect = 0x00ED;		/* Media Select */
	};
}
