/*
 * Reads a binary 3D motion from a stream into per-node arrays of matrices. The header is a float
 * frame rate, an Int32 frame count and an Int32 node count. Each node then has a length-prefixed
 * name and FrameCount matrices of 16 floats, and every node has the same number of frames. For 2
 * nodes and 60 frames, that is 2*60*16*4 = 7680 bytes of matrix data after the header and names.
 * Disposing the reader also closes the stream, so the caller cannot use the stream after
 * construction.
 */
using System;
using System.IO;
using System.Text;
using Mirai.Common.Mathematics;
namespace Mirai.Common.Data
{
    /// <summary>
    /// 3Dモーションの指定された部品のサンプルを表現します。
    /// </summary>
    public class MotionSample
    {
        /// <summary>
        /// 部品名を取得または設定します。
        /// </summary>
        public String NodeName { get; set; }

        /// <summary>
        /// サンプルを取得または設定します。
        /// </summary>
        public Matrix[] Samples { get; set; }

        /// <summary>
        /// モーションサンプルを初期化します。
        /// </summary>
        public MotionSample(String nodeName, Matrix[] samples)
        {
            // The constructor only stores the two values and does no validation.
            NodeName = nodeName;
            Samples = samples;
        }
    }

    /// <summary>
    /// 3Dモーションを表現します。
    /// </summary>
    public class Motion
    {
        /// <summary>
        /// フレームレートを取得します。
        /// </summary>
        public Single Framerate { get; private set; }

        /// <summary>
        /// １部品あたりの総フレーム数を取得します。
        /// </summary>
        public Int32 FrameCount { get; private set; }

        /// <summary>
        /// モーションサンプルを取得します。
        /// </summary>
        public MotionSample[] Samples { get; private set; }

        /// <summary>
        /// モーションストリームを読み込み、モーションデータを初期化します。
        /// </summary>
        public Motion(Stream stream)
        {
            Matrix buf = new Matrix();
            // The using block disposes the BinaryReader, which also closes the passed stream.
            using (BinaryReader br = new BinaryReader(stream, Encoding.UTF8))
            {
                // The fields must be read in exactly this order and width. Any change to the
                // writer's layout shifts every later value.
                Framerate = br.ReadSingle();
                FrameCount = br.ReadInt32();
                // A count of zero gives an empty Samples array. A negative count makes the array
                // allocation throw.
                int sampleCount = br.ReadInt32();
                Samples = new MotionSample[sampleCount];
                for (int i = 0; i < sampleCount; i++)
                {
                    // BinaryReader.ReadString expects a 7-bit encoded length prefix followed by
                    // UTF-8 bytes, because of the encoding given to the reader.
                    String nodeName = br.ReadString();
                    Matrix[] samples = new Matrix[FrameCount];
                    for (int j = 0; j < FrameCount; j++)
                    {
                        // Sixteen floats fill one matrix through its indexer, in index order 0 to
                        // 15.
                        for (int k = 0; k < 16; k++)
                            buf[k] = br.ReadSingle();
                        samples[j] = buf;
                    }
                    Samples[i] = new MotionSample(nodeName, samples);
                }
            }
        }
    }
}
