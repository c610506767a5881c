/*
 * Keeps a language setting, three sets of integer ids, a set of script names, an integer and three
 * flags, and turns them into a versioned binary buffer and back. Write always emits version 4 with
 * every field in a fixed order. Read parses the same order but only the sections that the stored
 * version contains. Initialize sets the defaults and runs from the constructor, at the start of
 * Read and after any read failure, so a bad buffer leaves defaults instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
namespace Mikostory2.Data
{
    public class SystemSaveData
    {
        public LanguageType Language { get; set; }
        /// <summary>
        /// Initialize swaps in new set instances, so a caller holding a reference to one of these
        /// sets from before Read or Initialize keeps the old, detached set.
        /// </summary>
        public HashSet<int> InoriSchoolAreaParts { get; private set; }
        public HashSet<int> InoriForestBParts { get; private set; }
        public HashSet<int> ClearedEndings { get; private set; }
        public HashSet<string> ClearedScripts { get; private set; }
        /// <summary>
        /// Initialize sets this to -1, and it stays -1 when a buffer older than version 3 is read.
        /// </summary>
        public int MaximumAmiYuka { get; set; }
        public bool DefeatedHonoka { get; set; }
        public bool IgnoredTsukasa { get; set; }
        public bool IgnoredTsukasaAgain { get; set; }
        public SystemSaveData()
        {
            this.Initialize();
        }
        public void Read(byte[] data)
        {
            try
            {
                // Resetting first keeps earlier contents out of the sets and gives default values
                // to fields that older versions do not store.
                this.Initialize();
                using (MemoryStream memoryStream = new MemoryStream(data))
                {
                    using (BinaryReader binaryReader = new BinaryReader(memoryStream, Encoding.UTF8))
                    {
                        // Version 1 adds the language and three integer sets, version 3 adds an
                        // int and three bools, and version 4 adds the script names. A version 2
                        // buffer therefore reads like version 1, and a version of 0 or below
                        // leaves every default in place.
                        int version = binaryReader.ReadInt32();
                        if (version >= 1)
                        {
                            this.Language = (LanguageType)binaryReader.ReadInt32();
                            // Each set is stored as a count followed by that many values. A
                            // negative count reads nothing, and repeated values collapse into one
                            // entry of the set.
                            int schoolAreaPartCount = binaryReader.ReadInt32();
                            int schoolAreaPartIndex = 0;
                            while (schoolAreaPartIndex < schoolAreaPartCount)
                            {
                                this.InoriSchoolAreaParts.Add(binaryReader.ReadInt32());
                                schoolAreaPartIndex++;
                            }
                            int forestBPartCount = binaryReader.ReadInt32();
                            int forestBPartIndex = 0;
                            while (forestBPartIndex < forestBPartCount)
                            {
                                this.InoriForestBParts.Add(binaryReader.ReadInt32());
                                forestBPartIndex++;
                            }
                            int endingCount = binaryReader.ReadInt32();
                            int endingIndex = 0;
                            while (endingIndex < endingCount)
                            {
                                this.ClearedEndings.Add(binaryReader.ReadInt32());
                                endingIndex++;
                            }
                        }
                        if (version >= 3)
                        {
                            this.MaximumAmiYuka = binaryReader.ReadInt32();
                            this.DefeatedHonoka = binaryReader.ReadBoolean();
                            this.IgnoredTsukasa = binaryReader.ReadBoolean();
                            this.IgnoredTsukasaAgain = binaryReader.ReadBoolean();
                        }
                        if (version >= 4)
                        {
                            int scriptCount = binaryReader.ReadInt32();
                            int scriptIndex = 0;
                            while (scriptIndex < scriptCount)
                            {
                                // ReadString reads the length-prefixed UTF-8 form that
                                // BinaryWriter.Write(string) produces in Write.
                                this.ClearedScripts.Add(binaryReader.ReadString());
                                scriptIndex++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as one from a truncated buffer, discards the partly read
                // values and returns to defaults. Bytes left after the last section are ignored.
                this.Initialize();
            }
        }
        public byte[] Write()
        {
            byte[] result;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.UTF8))
                {
                    // This number must match the highest version branch in Read, and the writes
                    // below must follow the same order as the reads there.
                    binaryWriter.Write(4);
                    binaryWriter.Write((int)this.Language);
                    // HashSet enumeration order is not defined, so equal sets can give different
                    // byte orders, though reading back yields the same contents.
                    binaryWriter.Write(this.InoriSchoolAreaParts.Count);
                    foreach (int part in this.InoriSchoolAreaParts)
                    {
                        binaryWriter.Write(part);
                    }
                    binaryWriter.Write(this.InoriForestBParts.Count);
                    foreach (int part in this.InoriForestBParts)
                    {
                        binaryWriter.Write(part);
                    }
                    binaryWriter.Write(this.ClearedEndings.Count);
                    foreach (int ending in this.ClearedEndings)
                    {
                        binaryWriter.Write(ending);
                    }
                    binaryWriter.Write(this.MaximumAmiYuka);
                    binaryWriter.Write(this.DefeatedHonoka);
                    binaryWriter.Write(this.IgnoredTsukasa);
                    binaryWriter.Write(this.IgnoredTsukasaAgain);
                    binaryWriter.Write(this.ClearedScripts.Count);
                    foreach (string script in this.ClearedScripts)
                    {
                        binaryWriter.Write(script);
                    }
                    // Copies every byte written so far into a new array before the writer and
                    // stream are disposed.
                    result = memoryStream.ToArray();
                }
            }
            return result;
        }
        public void Initialize()
        {
            // The check uses the UI culture, not the formatting culture. For example, "ja-JP"
            // gives "ja" and selects Japanese, and any other language selects English.
            bool flag = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja";
            if (flag)
            {
                this.Language = LanguageType.Japanese;
            }
            else
            {
                this.Language = LanguageType.English;
            }
            this.InoriSchoolAreaParts = new HashSet<int>();
            this.InoriForestBParts = new HashSet<int>();
            this.ClearedEndings = new HashSet<int>();
            this.ClearedScripts = new HashSet<string>();
            this.MaximumAmiYuka = -1;
        }
    }
}
