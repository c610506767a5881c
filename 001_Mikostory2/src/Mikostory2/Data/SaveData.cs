/*
 * Holds a small game-state record of nine three-level flags and three integer counters, and
 * converts it to and from a fixed binary layout. Flags are reached either through named properties
 * or by numeric ID through SetFlagValue, GetFlagValue and GetFlagMaximumValue, which share the
 * same ID set: 1 to 8 and 10. Write emits a version number followed by twelve Int32 fields. Read
 * consumes them in the same order and falls back to the defaults of Initialize when the bytes are
 * short or malformed. The copy constructor duplicates every field, so a snapshot can be changed
 * without touching its source.
 */
using System; 
using System.IO; 
using System.Text; 

namespace Mikostory2.Data 
{ 
    public class SaveData 
    { 
        /// <summary>
        /// Three ordered levels backed by the int values 0, 1 and 2; A is the starting value of
        /// every flag.
        /// </summary>
        public enum FlagValue 
        { 
            A = 0, 
            B, 
            C, 
        } 

        /// <summary>
        /// Upper bound per flag, returned by GetFlagMaximumValue; only flag 7 may reach C, and the
        /// others stop at B.
        /// </summary>
        public const FlagValue Flag1MaximumValue = FlagValue.B; 
        public const FlagValue Flag2MaximumValue = FlagValue.B; 
        public const FlagValue Flag3MaximumValue = FlagValue.B; 
        public const FlagValue Flag4MaximumValue = FlagValue.B; 
        public const FlagValue Flag5MaximumValue = FlagValue.B; 
        public const FlagValue Flag6MaximumValue = FlagValue.B; 
        public const FlagValue Flag7MaximumValue = FlagValue.C; 
        public const FlagValue Flag8MaximumValue = FlagValue.B; 
        public const FlagValue Flag10MaximumValue = FlagValue.B; 

        /// <summary>
        /// Read, Initialize and the copy constructor assign these backing fields directly, so those
        /// paths do not run UpdateFlags.
        /// </summary>
        private FlagValue flag1 = FlagValue.A; 
        private FlagValue flag2 = FlagValue.A; 
        private FlagValue flag3 = FlagValue.A; 
        private FlagValue flag4 = FlagValue.A; 
        private FlagValue flag5 = FlagValue.A; 
        private FlagValue flag6 = FlagValue.A; 
        private FlagValue flag7 = FlagValue.A; 
        private FlagValue flag8 = FlagValue.A; 
        private FlagValue flag10 = FlagValue.A; 

        /// <summary>
        /// Each setter stores the value first and then calls UpdateFlags, so that method always
        /// sees the new value.
        /// </summary>
        public FlagValue Flag1 { get { return flag1; } set { flag1 = value; UpdateFlags(); } } 
        public FlagValue Flag2 { get { return flag2; } set { flag2 = value; UpdateFlags(); } } 
        public FlagValue Flag3 { get { return flag3; } set { flag3 = value; UpdateFlags(); } } 
        public FlagValue Flag4 { get { return flag4; } set { flag4 = value; UpdateFlags(); } } 
        public FlagValue Flag5 { get { return flag5; } set { flag5 = value; UpdateFlags(); } } 
        public FlagValue Flag6 { get { return flag6; } set { flag6 = value; UpdateFlags(); } } 
        public FlagValue Flag7 { get { return flag7; } set { flag7 = value; UpdateFlags(); } } 
        public FlagValue Flag8 { get { return flag8; } set { flag8 = value; UpdateFlags(); } } 
        public FlagValue Flag10 { get { return flag10; } set { flag10 = value; UpdateFlags(); } } 

        /// <summary>
        /// Routes a numeric ID to the matching property setter. Valid IDs are 1 to 8 and 10; 9, 0
        /// or any other number throws InvalidOperationException. The value is not compared with
        /// GetFlagMaximumValue here.
        /// </summary>
        public void SetFlagValue(int flagID, FlagValue value) 
        { 
            switch (flagID) 
            { 
                case 1: 
                    Flag1 = value; 
                    break; 

                case 2: 
                    Flag2 = value; 
                    break; 

                case 3: 
                    Flag3 = value; 
                    break; 

                case 4: 
                    Flag4 = value; 
                    break; 

                case 5: 
                    Flag5 = value; 
                    break; 

                case 6: 
                    Flag6 = value; 
                    break; 

                case 7: 
                    Flag7 = value; 
                    break; 

                case 8: 
                    Flag8 = value; 
                    break; 

                case 10: 
                    Flag10 = value; 
                    break; 

                default: 
                    throw new InvalidOperationException(); 
            } 
        } 

        /// <summary>
        /// Mirrors SetFlagValue with the same ID set, so an ID accepted by one is accepted by the
        /// other.
        /// </summary>
        public FlagValue GetFlagValue(int flagID) 
        { 
            switch (flagID) 
            { 
                case 1: 
                    return Flag1; 

                case 2: 
                    return Flag2; 

                case 3: 
                    return Flag3; 

                case 4: 
                    return Flag4; 

                case 5: 
                    return Flag5; 

                case 6: 
                    return Flag6; 

                case 7: 
                    return Flag7; 

                case 8: 
                    return Flag8; 

                case 10: 
                    return Flag10; 

                default: 
                    throw new InvalidOperationException(); 
            } 
        } 

        /// <summary>
        /// Static, so a limit can be looked up without an instance; for example, ID 7 returns C
        /// (2), ID 3 returns B (1) and ID 9 throws.
        /// </summary>
        public static FlagValue GetFlagMaximumValue(int flagID) 
        { 
            switch (flagID) 
            { 
                case 1: 
                    return Flag1MaximumValue; 

                case 2: 
                    return Flag2MaximumValue; 

                case 3: 
                    return Flag3MaximumValue; 

                case 4: 
                    return Flag4MaximumValue; 

                case 5: 
                    return Flag5MaximumValue; 

                case 6: 
                    return Flag6MaximumValue; 

                case 7: 
                    return Flag7MaximumValue; 

                case 8: 
                    return Flag8MaximumValue; 

                case 10: 
                    return Flag10MaximumValue; 

                default: 
                    throw new InvalidOperationException(); 
            } 
        } 

        /// <summary>
        /// Plain integers with no range check; Initialize sets all three to 0.
        /// </summary>
        public int CurrentPartID { get; set; } 
        public int AmiYukaState { get; set; } 
        public int LastAmiYukaPartID { get; set; } 

        private void UpdateFlags() 
        { 
        } 

        /// <summary>
        /// Resets every field to its default. Read calls it before parsing and again on failure, so
        /// no partly read state survives a bad input.
        /// </summary>
        public void Initialize() 
        { 
            this.flag1 = FlagValue.A; 
            this.flag2 = FlagValue.A; 
            this.flag3 = FlagValue.A; 
            this.flag4 = FlagValue.A; 
            this.flag5 = FlagValue.A; 
            this.flag6 = FlagValue.A; 
            this.flag7 = FlagValue.A; 
            this.flag8 = FlagValue.A; 
            this.flag10 = FlagValue.A; 
            this.CurrentPartID = 0; 
            this.AmiYukaState = 0; 
            this.LastAmiYukaPartID = 0; 
        } 

        /// <summary>
        /// Expects the layout produced by Write. Any version of 1 or higher is parsed with the same
        /// layout, and a version of 0 or less leaves the defaults from Initialize. The enum casts
        /// do not validate, so a stored 5 becomes an out-of-range FlagValue.
        /// </summary>
        public void Read(byte[] data) 
        { 
            try 
            { 
                this.Initialize(); 
                using (MemoryStream stream = new MemoryStream(data)) 
                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8)) 
                { 
                    int version = reader.ReadInt32(); 

                    if (version >= 1) 
                    { 
                        this.flag1 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag2 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag3 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag4 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag5 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag6 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag7 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag8 = (SaveData.FlagValue)reader.ReadInt32(); 
                        this.flag10 = (SaveData.FlagValue)reader.ReadInt32(); 

                        // The counters follow the nine flags in the same order that Write uses;
                        // reordering either side changes which bytes land in which field.
                        this.CurrentPartID = reader.ReadInt32(); 
                        this.AmiYukaState = reader.ReadInt32(); 
                        this.LastAmiYukaPartID = reader.ReadInt32(); 
                    } 
                } 
            } 
            catch (Exception) 
            { 
                // Any exception lands here and resets everything to defaults, so Read never
                // throws. Examples are EndOfStreamException when the array holds fewer than the 52
                // bytes needed for version 1 or higher, and ArgumentNullException for null data.
                this.Initialize(); 
            } 
        } 

        public byte[] Write() 
        { 
            using (MemoryStream stream = new MemoryStream()) 
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8)) 
            { 
                // Writes the version tag 2 as a 4-byte little-endian Int32; Read accepts it
                // because it is at least 1. The total output is 13 × 4 = 52 bytes.
                writer.Write(2); 
                writer.Write((int)this.flag1); 
                writer.Write((int)this.flag2); 
                writer.Write((int)this.flag3); 
                writer.Write((int)this.flag4); 
                writer.Write((int)this.flag5); 
                writer.Write((int)this.flag6); 
                writer.Write((int)this.flag7); 
                writer.Write((int)this.flag8); 
                writer.Write((int)this.flag10); 
                writer.Write(this.CurrentPartID); 
                writer.Write(this.AmiYukaState); 
                writer.Write(this.LastAmiYukaPartID); 

                // Taken inside the using block, while the stream still holds all written bytes.
                return stream.ToArray(); 
            } 
        } 

        /// <summary>
        /// Starts from the same defaults that Read falls back to.
        /// </summary>
        public SaveData() 
        { 
            this.Initialize(); 
        } 

        /// <summary>
        /// Copies the fields directly rather than through the setters, so UpdateFlags is not run; a
        /// null argument throws NullReferenceException at the first field access.
        /// </summary>
        public SaveData(SaveData saveData) 
        { 
            this.flag1 = saveData.flag1; 
            this.flag2 = saveData.flag2; 
            this.flag3 = saveData.flag3; 
            this.flag4 = saveData.flag4; 
            this.flag5 = saveData.flag5; 
            this.flag6 = saveData.flag6; 
            this.flag7 = saveData.flag7; 
            this.flag8 = saveData.flag8; 
            this.flag10 = saveData.flag10; 
            this.CurrentPartID = saveData.CurrentPartID; 
            this.AmiYukaState = saveData.AmiYukaState; 
            this.LastAmiYukaPartID = saveData.LastAmiYukaPartID; 
        } 
    } 
} 
