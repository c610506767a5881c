/*
 * Replaces an executable and rebuilds an AES-encrypted data archive on a background thread,
 * rolling back to the originals if anything fails. Start launches ExecutePatch, which checks the
 * SHA-256 of both input files, renames them to .bak, and reads the backup archive's encrypted
 * index into originalFileEntries. WriteFiles then writes a new archive: a 4-byte header, an
 * encrypted index built from fileEntries, and each entry's re-encrypted body. Each body comes from
 * the backup archive or from an embedded resource, and the executable is taken from a resource.
 * The callers poll GetProgress under a shared lock and collect the outcome with Finish once the
 * state reaches Finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Mikostory2.Patch
{
    /// <summary>
    /// One archive index entry: where the encrypted body sits, its encrypted length, and its own
    /// AES key and IV. Copied selects the source in WriteFiles: true reads from the backup archive,
    /// false from an embedded resource.
    /// </summary>
    public class FileEntry
    {
        /// <summary>
        /// In originalFileEntries this is an absolute file position, because the header base has
        /// been added. In WriteFiles it is compared as relative to the data area that follows the
        /// header and index.
        /// </summary>
        public UInt32 Offset { get; private set; }
        /// <summary>
        /// Length of the ciphertext, not the plaintext; WriteFiles throws if the re-encrypted body
        /// differs from it.
        /// </summary>
        public UInt32 Size { get; private set; }
        public byte[] Key { get; private set; }
        public byte[] IV { get; private set; }
        public bool Copied { get; private set; }

        public FileEntry(UInt32 offset, UInt32 size, byte[] key, byte[] iv, bool copied)
        {
            this.Offset = offset;
            this.Size = size;
            this.Key = key;
            this.IV = iv;
            this.Copied = copied;
        }
    }

    public partial class Patch
    {
        /// <summary>
        /// Used only as the total in progress reports, not taken from the number of entries
        /// actually written.
        /// </summary>
        private const int totalFiles = 3489;
        private const int BlockBitSize = 128;
        private const int KeyBitSize = 256;
        // placeholder: 32-byte dictionary key
        private static readonly byte[] dictionaryKey = new byte[32];
        // placeholder: 16-byte dictionary IV
        private static readonly byte[] dictionaryIV = new byte[16];
        /// <summary>
        /// One shared AES instance; each use builds a fresh encryptor or decryptor with an explicit
        /// key and IV, so the default CBC mode and PKCS7 padding are what matter.
        /// </summary>
        private static readonly SymmetricAlgorithm Algorithm = Aes.Create();
        /// <summary>
        /// Assigned only on failure paths, so a run that fails nowhere keeps the value this field
        /// started with.
        /// </summary>
        private PatchResult patchResult;
        /// <summary>
        /// Count of entries handed to the writer, fed into the progress reports.
        /// </summary>
        private int currentFile;
        private Thread backgroundThread;
        private PatchProgress patchProgress = new PatchProgress();
        /// <summary>
        /// Guards every read and write of patchProgress between the worker thread and callers.
        /// </summary>
        private object patchProgressLock = new object();

        private string WorkPath { get; set; }
        private string OldPath { get; set; }
        private string NewPath { get; set; }
        private string OutputPath { get; set; }
        /// <summary>
        /// Sorted by name, so iterating fileEntries in WriteFiles emits bodies in key order; the
        /// stored offsets must follow that same order.
        /// </summary>
        private SortedDictionary<string, FileEntry> originalFileEntries = new SortedDictionary<string, FileEntry>();
        private SortedDictionary<string, FileEntry> fileEntries = new SortedDictionary<string, FileEntry>();

        /// <summary>
        /// Reads the whole file into memory before hashing.
        /// </summary>
        private static byte[] GetHash(string path)
        {
            using (var hasher = SHA256.Create())
            {
                var bytes = File.ReadAllBytes(path);
                hasher.ComputeHash(bytes);
                return hasher.Hash;
            }
        }

        private static byte[] GetHash(byte[] bytes)
        {
            using (var hasher = SHA256.Create())
            {
                hasher.ComputeHash(bytes);
                return hasher.Hash;
            }
        }

        public static string GetDefaultDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "xinoro", "mikostory2");
        }

        /// <summary>
        /// Does nothing unless the current state is Stopped, so a run already in progress is not
        /// restarted.
        /// </summary>
        public void Start(string path)
        {
            if (GetProgress().CurrentState != PatchState.Stopped)
            {
                return;
            }

            this.WorkPath = path;
            // The patch runs off the caller's thread; the caller observes it through GetProgress
            // and Finish.
            backgroundThread = new Thread(new ThreadStart(ExecutePatch));
            backgroundThread.Start();
        }

        private void ExecutePatch()
        {
            // These flags record which renames really happened, so rollback only restores files
            // that were moved.
            bool exeMoved = false;
            bool datMoved = false;
            try
            {
                if (!VerifyInitialFiles())
                {
                    patchResult = PatchResult.VerificationFailed;
                }
                else
                {
                    // The originals become .bak files before anything is written. The backup
                    // archive is then the source that LoadOriginalDictionary and ReadOriginalFile
                    // read, and the new files take the original names.
                    File.Move(Path.Combine(WorkPath, "mikostory2.exe"), Path.Combine(WorkPath, "mikostory2.exe.bak"));
                    exeMoved = true;
                    File.Move(Path.Combine(WorkPath, "mikostory2-win32.dat"), Path.Combine(WorkPath, "mikostory2-win32.dat.bak"));
                    datMoved = true;
                    currentFile = 0;
                    CreateFileList();
                    LoadOriginalDictionary();
                    currentFile = 0;
                    WriteFiles();

                    if (!VerifyFinalFiles())
                    {
                        patchResult = PatchResult.FinalVerificationFailed;
                    }
                }
            }
            catch (Exception)
            {
                // Every exception, including the consistency throws in WriteFiles and a lookup of
                // a missing name, turns into Error here and triggers rollback.
                patchResult = PatchResult.Error;
            }

            if (patchResult == PatchResult.Okay)
            {
                File.Delete(Path.Combine(WorkPath, "mikostory2.exe.bak"));
                File.Delete(Path.Combine(WorkPath, "mikostory2-win32.dat.bak"));
            }
            else
            {
                // Rollback deletes the partly written file and moves the backup back. If either
                // step throws, it waits 100 ms and retries, for up to 10 tries (about one second).
                if (exeMoved && File.Exists(Path.Combine(WorkPath, "mikostory2.exe.bak")))
                {
                    int attempts = 10;
                    while (attempts > 0)
                    {
                        try
                        {
                            File.Delete(Path.Combine(WorkPath, "mikostory2.exe"));
                            File.Move(Path.Combine(WorkPath, "mikostory2.exe.bak"), Path.Combine(WorkPath, "mikostory2.exe"));
                            break;
                        }
                        catch (Exception)
                        {
                            if (attempts <= 0)
                            {
                                patchResult = PatchResult.Error;
                                break;
                            }
                            else
                            {
                                Thread.Sleep(100);
                                attempts--;
                            }
                        }
                    }
                }
                if (datMoved && File.Exists(Path.Combine(WorkPath, "mikostory2-win32.dat.bak")))
                {
                    int attempts = 10;
                    while (attempts > 0)
                    {
                        try
                        {
                            File.Delete(Path.Combine(WorkPath, "mikostory2-win32.dat"));
                            File.Move(Path.Combine(WorkPath, "mikostory2-win32.dat.bak"), Path.Combine(WorkPath, "mikostory2-win32.dat"));
                            break;
                        }
                        catch (Exception)
                        {
                            if (attempts <= 0)
                            {
                                patchResult = PatchResult.Error;
                                break;
                            }
                            else
                            {
                                Thread.Sleep(100);
                                attempts--;
                            }
                        }
                    }
                }
            }

            // Finished is set only after cleanup or rollback is complete, so Finish never reports
            // a result while files are still being moved.
            SetIndefiniteProgress(PatchState.Finished);
        }

        /// <summary>
        /// Hashes the executable first; the archive is only hashed if the executable digest matches
        /// the expected bytes.
        /// </summary>
        private bool VerifyInitialFiles()
        {
            var exeHash = new byte[] { 0xF5, 0x1D, 0x88, 0x82, 0xA1, 0x2B, 0xC4, 0x9F, 0xBA, 0x96, 0xFE, 0x1C, 0x45, 0xB0, 0x23, 0x60, 0x09, 0x20, 0xF4, 0x01, 0x80, 0x6E, 0x41, 0x9A, 0x71, 0xB7, 0x5D, 0x92, 0xFB, 0x67, 0x90, 0xF1 };
            var datHash = new byte[] { 0x24, 0xB1, 0x48, 0x30, 0xB6, 0xC8, 0x01, 0x30, 0x26, 0xC4, 0x13, 0x6D, 0xBD, 0xE9, 0x00, 0xF8, 0x91, 0xE2, 0x34, 0x08, 0x16, 0xF7, 0xE7, 0x2F, 0x0B, 0x6F, 0xBF, 0x94, 0x62, 0xC4, 0xF6, 0x53 };
            SetIndefiniteProgress(PatchState.Verifying);

            var computedExeHash = GetHash(Path.Combine(WorkPath, "mikostory2.exe"));
            if (!exeHash.SequenceEqual(computedExeHash))
            {
                return false;
            }
            var computedDatHash = GetHash(Path.Combine(WorkPath, "mikostory2-win32.dat"));
            if (!datHash.SequenceEqual(computedDatHash))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same comparison against the expected post-patch digests, run after WriteFiles has
        /// produced both files.
        /// </summary>
        private bool VerifyFinalFiles()
        {
            var exeHash = new byte[] { 0xBF, 0x2F, 0xA5, 0x79, 0x98, 0x15, 0xBD, 0xF3, 0xCF, 0x76, 0xD2, 0x40, 0xDB, 0xB8, 0xA8, 0x14, 0xEE, 0x45, 0x1A, 0xF1, 0xF0, 0xFA, 0x3E, 0x3E, 0x6D, 0x55, 0x13, 0x44, 0xDF, 0x36, 0xEB, 0x77 };
            var datHash = new byte[] { 0xD9, 0xCF, 0xDB, 0x97, 0xD1, 0xA5, 0x41, 0x95, 0x65, 0xF1, 0x47, 0x2A, 0xC9, 0x73, 0x7F, 0xF7, 0x8E, 0xC9, 0x5E, 0xEE, 0x89, 0x39, 0xC6, 0xF8, 0x7C, 0xEE, 0xAD, 0xEF, 0xC6, 0x62, 0x50, 0xC1 };
            SetIndefiniteProgress(PatchState.FinalCheck);

            var computedExeHash = GetHash(Path.Combine(WorkPath, "mikostory2.exe"));
            if (!exeHash.SequenceEqual(computedExeHash))
            {
                return false;
            }
            var computedDatHash = GetHash(Path.Combine(WorkPath, "mikostory2-win32.dat"));
            if (!datHash.SequenceEqual(computedDatHash))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first 4 bytes give the base offset of the data area. The rest is an AES-encrypted
        /// index: a count, then per entry a length-prefixed UTF-8 name, a relative offset, a size,
        /// a 32-byte key and a 16-byte IV. With a base of 4004 and a stored offset of 16, the body
        /// is read from position 4020.
        /// </summary>
        private void LoadOriginalDictionary()
        {
            using (var stream = new FileStream(Path.Combine(WorkPath, "mikostory2-win32.dat.bak"), FileMode.Open, FileAccess.Read))
            {
                var buffer = new byte[4];
                stream.Read(buffer, 0, 4);
                var offsetOffset = BitConverter.ToUInt32(buffer, 0);

                try
                {
                    // The CryptoStream wraps the file stream after the 4-byte header, so
                    // decryption begins at byte 4.
                    using (var cryptoStream = new CryptoStream(stream, Patch.Algorithm.CreateDecryptor(dictionaryKey, dictionaryIV), CryptoStreamMode.Read))
                    using (var reader = new BinaryReader(cryptoStream, Encoding.UTF8))
                    {
                        var filesCount = reader.ReadUInt32();

                        for (var i = 0; i < filesCount; i++)
                        {
                            var fileName = reader.ReadString();
                            var fileOffset = reader.ReadUInt32() + offsetOffset;
                            var fileSize = reader.ReadUInt32();
                            var fileKey = reader.ReadBytes(32);
                            var fileIV = reader.ReadBytes(16);

                            // Add throws on a duplicate name; that exception is not caught here
                            // and ends the run as Error.
                            originalFileEntries.Add(
                                fileName,
                                new FileEntry(fileOffset, fileSize, fileKey, fileIV, false)
                            );
                        }

                        cryptoStream.FlushFinalBlock();
                    }
                }
                catch (CryptographicException ex)
                {
                }
                catch (IOException ex)
                {
                }
            }
        }

        /// <summary>
        /// Writes the new archive in the same layout that LoadOriginalDictionary reads, and then
        /// replaces the executable.
        /// </summary>
        private void WriteFiles()
        {
            byte[] encryptedBytes = null;
            using (var stream = new MemoryStream())
            using (var cryptoStream = new CryptoStream(stream, Algorithm.CreateEncryptor(dictionaryKey, dictionaryIV), CryptoStreamMode.Write))
            using (var writer = new BinaryWriter(cryptoStream, Encoding.UTF8))
            {
                // An int is 4 bytes, matching the ReadUInt32 on the reading side.
                writer.Write(fileEntries.Count);

                foreach (var entry in fileEntries)
                {
                    // The name is written length-prefixed, matching ReadString when the archive is
                    // read back.
                    writer.Write(entry.Key);
                    writer.Write(entry.Value.Offset);
                    writer.Write(entry.Value.Size);
                    writer.Write(entry.Value.Key);
                    writer.Write(entry.Value.IV);
                }
                // Closing finalizes the CryptoStream so the last padded block reaches the
                // MemoryStream; ToArray still works on the closed MemoryStream.
                writer.Close();

                encryptedBytes = stream.ToArray();
            }

            // The header holds the index length plus its own 4 bytes, which makes it the start of
            // the data area. An index of 4000 bytes gives 4004, so a body at relative offset 0
            // begins right after the index.
            var newLengthBytes = BitConverter.GetBytes(encryptedBytes.Length + 4);

            using (var outputStream = new FileStream(Path.Combine(WorkPath, "mikostory2-win32.dat"), FileMode.Create, FileAccess.Write))
            {
                outputStream.Write(newLengthBytes, 0, newLengthBytes.Length);
                outputStream.Write(encryptedBytes, 0, encryptedBytes.Length);

                foreach (var entry in fileEntries)
                {
                    byte[] plaintextBytes = null;
                    // Reported before the entry is processed, so CurrentProgress counts the
                    // entries already finished.
                    SetDefiniteProgress(PatchState.WritingFiles, currentFile, Mikostory2.Patch.Patch.totalFiles);
                    currentFile++;
                    if (entry.Value.Copied)
                    {
                        plaintextBytes = ReadOriginalFile(entry.Key);
                    }
                    else
                    {
                        plaintextBytes = ReadEmbeddedFile(entry.Key);
                    }

                    byte[] encryptedFileBytes;
                    using (var inMemoryStream = new MemoryStream())
                    {
                        // Each body uses the key and IV of its own entry, not the index key.
                        using (var cryptoStream = new CryptoStream(inMemoryStream, Algorithm.CreateEncryptor(entry.Value.Key, entry.Value.IV), CryptoStreamMode.Write))
                        {
                            using (var writer = new BinaryWriter(cryptoStream, Encoding.UTF8))
                            {
                                writer.Write(plaintextBytes);
                                // The writer is closed before ToArray so the final padded block is
                                // included in the ciphertext.
                                writer.Close();
                                encryptedFileBytes = inMemoryStream.ToArray();
                            }
                        }
                    }

                    // With PKCS7 padding, n plaintext bytes encrypt to (n/16+1)*16 bytes: 100
                    // becomes 112 and 32 becomes 48. The plaintext must therefore fit the recorded
                    // size exactly in block terms.
                    if (entry.Value.Size != encryptedFileBytes.Length)
                    {
                        throw new Exception();
                    }

                    // Check current position with the offset
                    if (outputStream.Position != entry.Value.Offset + encryptedBytes.Length + 4)
                    {
                        throw new Exception();
                    }

                    outputStream.Write(encryptedFileBytes, 0, encryptedFileBytes.Length);
                }
            }
            // The executable is replaced whole from a resource, after the archive has been
            // completely written.
            File.WriteAllBytes(Path.Combine(WorkPath, "mikostory2.exe"), ReadEmbeddedFile("mikostory2.exe"));
        }

        /// <summary>
        /// Opens the backup archive again for each call and looks up the name in
        /// originalFileEntries. An unknown name throws outside the try and ends the run as Error.
        /// </summary>
        private byte[] ReadOriginalFile(string fileName)
        {
            byte[] plaintextBytes = null;
            using (var fileStream = new FileStream(Path.Combine(WorkPath, "mikostory2-win32.dat.bak"), FileMode.Open, FileAccess.Read))
            {
                var item = originalFileEntries[fileName];

                fileStream.Seek(item.Offset, SeekOrigin.Begin);
                try
                {
                    var encryptedFileBytes = new byte[item.Size];
                    int totalRead = 0;
                    // Loops because Read may return fewer bytes than asked; it stops early at end
                    // of file.
                    while (totalRead < encryptedFileBytes.Length)
                    {
                        var bytesRead = fileStream.Read(encryptedFileBytes, totalRead, encryptedFileBytes.Length - totalRead);
                        if (bytesRead <= 0)
                        {
                            break;
                        }
                        totalRead += bytesRead;
                    }
                    // Decrypts only the bytes actually read, using the entry's own key and IV.
                    using (var cryptoStream = new CryptoStream(new MemoryStream(encryptedFileBytes, 0, totalRead), Algorithm.CreateDecryptor(item.Key, item.IV), CryptoStreamMode.Read))
                    using (var plaintextStream = new MemoryStream())
                    {
                        cryptoStream.CopyTo(plaintextStream);
                        plaintextBytes = plaintextStream.ToArray();
                    }
                }
                catch (CryptographicException ex)
                {
                }
                catch (IOException ex)
                {
                }
            }

            return plaintextBytes;
        }

        /// <summary>
        /// The resource name is a fixed prefix plus the file name with '/' replaced by '='. For
        /// example, "data/a.png" becomes "Mikostory2.Patch.patch.data=a.png".
        /// </summary>
        private byte[] ReadEmbeddedFile(string fileName)
        {
            byte[] plaintextBytes = null;
            var assembly = Assembly.GetExecutingAssembly();
            var resourcePath = "Mikostory2.Patch.patch." + fileName.Replace('/', '=');
            try
            {
                // GetManifestResourceStream returns null for an unknown name, and the Length
                // access then throws an exception these catches do not handle, so the run ends as
                // Error.
                using (Stream stream = assembly.GetManifestResourceStream(resourcePath))
                {
                    var length = (int)stream.Length;
                    plaintextBytes = new byte[length];
                    stream.Read(plaintextBytes, 0, length);
                }
            }
            catch (CryptographicException ex)
            {
            }
            catch (IOException ex)
            {
            }

            return plaintextBytes;
        }

        /// <summary>
        /// Returns StillRunning until the worker has marked the state Finished. It then joins the
        /// thread, which returns at once because Finished is set last, and clears it so later calls
        /// skip the join.
        /// </summary>
        public PatchResult Finish()
        {
            if (GetProgress().CurrentState != PatchState.Finished)
            {
                return PatchResult.StillRunning;
            }

            if (backgroundThread != null)
            {
                backgroundThread.Join();
                backgroundThread = null;
            }

            return patchResult;
        }

        /// <summary>
        /// Returns the shared instance itself, so the caller sees later updates through the same
        /// object.
        /// </summary>
        public PatchProgress GetProgress()
        {
            lock (patchProgressLock) {
                return patchProgress;
            }
        }

        /// <summary>
        /// Zero counts signal a phase with no measurable progress, such as hashing.
        /// </summary>
        private void SetIndefiniteProgress(PatchState state)
        {
            lock (patchProgressLock)
            {
                patchProgress.CurrentState = state;
                patchProgress.CurrentProgress = 0;
                patchProgress.TotalProgress = 0;
            }
        }

        /// <summary>
        /// Sets all three fields under one lock so a reader never sees a new state paired with old
        /// counts.
        /// </summary>
        private void SetDefiniteProgress(PatchState state, int currentProgress, int totalProgress)
        {
            lock (patchProgressLock)
            {
                patchProgress.CurrentState = state;
                patchProgress.CurrentProgress = currentProgress;
                patchProgress.TotalProgress = totalProgress;
            }
        }
    }
}
