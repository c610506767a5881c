/*
 * Loads subtitle timings from a binary stream into a map from a path string to its rows. The
 * stream holds an int32 count of paths; each path is a length-prefixed UTF-8 string with an int32
 * row count, followed by that many rows of int32 start, int32 duration and a string of text.
 */
using System.IO;
using System.Text;

using System.Collections.Generic;

namespace Mirai.Common.Data
{
    public class Subtitles
    {
        public class SubtitleEntry
        {
            public int Start { get; private set; }

            public int Duration { get; private set; }

            /// <summary>
            /// Derived, not stored: start 1000 with duration 2500 ends at 3500, in whatever unit
            /// the data uses.
            /// </summary>
            public int End { get { return Start + Duration; } }

            public string Text { get; private set; }

            public SubtitleEntry(int start, int duration, string text)
            {
                Start = start;
                Duration = duration;
                Text = text;
            }
        }

        public Dictionary<string, SubtitleEntry[]> Entries { get; private set; }

        public Subtitles(Stream stream)
        {
            Entries = new Dictionary<string, SubtitleEntry[]>();

            // Disposing the reader at the end of this block also closes the stream that was passed
            // in.
            using (var byteReader = new BinaryReader(stream, Encoding.UTF8))
            {
                int noelements = byteReader.ReadInt32();

                for (int e = 0; e < noelements; e++)
                {
                    string path = byteReader.ReadString();
                    int rows = byteReader.ReadInt32();

                    // Dictionary.Add throws if the same path occurs twice in the data.
                    Entries.Add(path, new SubtitleEntry[rows]);

                    for (int r = 0; r < rows; r++)
                    {
                        Entries[path][r] = new SubtitleEntry
                        (
                            byteReader.ReadInt32(),
                            byteReader.ReadInt32(),
                            byteReader.ReadString()
                        );
                    }
                }
            }
        }
    }
}
