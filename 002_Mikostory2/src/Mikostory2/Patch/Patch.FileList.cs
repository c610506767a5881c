using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Mikostory2.Patch
{
    public partial class Patch
    {
        /// <summary>
        /// Builds fileEntries from the patch's file list (embedded filelist.txt, one line per file: name TAB plain size TAB copied).
        /// </summary>
        private void CreateFileList()
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Mikostory2.Patch.filelist.txt"))
            using (var reader = new StreamReader(stream))
            using (var random = RandomNumberGenerator.Create())
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }

                    SetDefiniteProgress(PatchState.CreatingDictionary, currentFile, Mikostory2.Patch.Patch.totalFiles);
                    currentFile++;
                    var fields = line.Split('\t');
                    var plainSize = UInt32.Parse(fields[1]);
                    var key = new byte[32];
                    var iv = new byte[16];
                    random.GetBytes(key);
                    random.GetBytes(iv);
                    // Size is the AES-CBC (PKCS7) ciphertext length
                    fileEntries.Add(fields[0], new FileEntry(0, 16 * (plainSize / 16 + 1), key, iv, bool.Parse(fields[2])));
                }
            }

            // Offsets are the running sum in the dictionary's own iteration order
            UInt32 offset = 0;
            foreach (var name in fileEntries.Keys.ToList())
            {
                var entry = fileEntries[name];
                fileEntries[name] = new FileEntry(offset, entry.Size, entry.Key, entry.IV, entry.Copied);
                offset += entry.Size;
            }
        }
    }
}
