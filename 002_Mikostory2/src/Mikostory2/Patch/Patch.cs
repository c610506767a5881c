using System.Security.Cryptography;

namespace Mikostory2.Patch
{
    public partial class Patch
    {
        /// <summary>
        /// Sizes in bits; 128 bits is 16 bytes per cipher block.
        /// </summary>
        private const int BlockBitSize = 128;
        /// <summary>
        /// 256 bits gives a 32-byte key.
        /// </summary>
        private const int KeyBitSize = 256;
        private const int totalFiles = 3489;
        private PatchResult patchResult;
        private int currentFile;
        private System.Threading.Thread backgroundThread;
    }
}
