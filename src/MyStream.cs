/*
 * Transforms a file eight bytes at a time with a Blowfish object keyed from a password digest, and
 * writes the result to a new file. Blowfish_OFB_Mode hands the public pass field to
 * ReadKeyFromPasswordField. That method hashes it, packs the 64 digest bytes into the shared
 * sixteen-word kk array, and returns that array for the Blowfish constructor. The first two words
 * of kk also serve as iv, but they are copied before this call derives its key, so they come from
 * an earlier derivation or are zero on a fresh instance. Errors are shown in a message box rather
 * than thrown to the caller.
 */
using System;
using System.IO;

using System.Text;
using System.Windows.Forms;

namespace first3
{
    class MyStream
    {
        /// <summary>
        /// Sixteen 32-bit words filled by ReadKeyFromPasswordField; the array is returned by
        /// reference to callers, and its first two words seed iv in Blowfish_OFB_Mode.
        /// </summary>
        uint[] kk;
        /// <summary>
        /// Password text the caller sets before calling Blowfish_OFB_Mode; it is encoded as UTF-8,
        /// so an empty string passes an empty byte array to the digest.
        /// </summary>
        public string pass = "";

        public MyStream()
        {
            kk = new uint[16];
        }

        /// <summary>
        /// Reads fileInput in 8-byte blocks, combines each full block with iv after
        /// blowfish.baseEncrypt(iv), and appends it to fileOutput, which must not already exist
        /// because CreateNew throws otherwise and the catch reports that.
        /// </summary>
        public void Blowfish_OFB_Mode(String fileInput, String fileOutput)
        {
            FileStream streamInput = null, streamOutput = null;
            try
            {
                uint[] iv = new uint[2];
                // These words are read before ReadKeyFromPasswordField runs below, so they hold
                // the previous derivation's values, or zeros on a new instance.
                iv[0] = kk[0];
                iv[1] = kk[1];

                int bytesRead;
                streamInput = new FileStream(fileInput, FileMode.Open, FileAccess.Read);
                // If this throws, streamInput is already open; the catch closes it through the
                // null-conditional call.
                streamOutput = new FileStream(fileOutput, FileMode.CreateNew);

                byte[] arrayWrite = new byte[8];

                Blowfish blowfish;

                blowfish = new Blowfish(ReadKeyFromPasswordField(pass));
                // Key expansion runs once per file, after construction and before any block is
                // processed.
                blowfish.blowfishKeyExpansion();

                do
                {
                    bytesRead = streamInput.Read(arrayWrite, 0, arrayWrite.Length);

                    // True for a full block of 8 and also for 0 at end of file; in the 0 case the
                    // stale buffer is processed but nothing is written. A short read of 1 to 7
                    // bytes skips this branch, so those bytes are copied to the output unchanged.
                    if (bytesRead % arrayWrite.Length == 0)
                    {
                        // baseEncrypt receives the iv array itself; the XOR below uses iv as it
                        // stands after this call.
                        blowfish.baseEncrypt(iv);
                        blowfish.n[1] = 0;

                        // Bytes 0 to 3 are packed big-endian into n[1] and bytes 4 to 7 into n[0],
                        // so the first half of the block is combined with iv[1] and the second
                        // half with iv[0]. Example: bytes 11 22 33 44 give n[1] = 0x11223344.
                        blowfish.n[1] = blowfish.n[1] | ((uint)arrayWrite[0] & 255);
                        blowfish.n[1] = blowfish.n[1] << 8;
                        blowfish.n[1] = blowfish.n[1] | ((uint)arrayWrite[1] & 255);
                        blowfish.n[1] = blowfish.n[1] << 8;
                        blowfish.n[1] = blowfish.n[1] | ((uint)arrayWrite[2] & 255);
                        blowfish.n[1] = blowfish.n[1] << 8;
                        blowfish.n[1] = blowfish.n[1] | ((uint)arrayWrite[3] & 255);

                        blowfish.n[0] = 0;
                        blowfish.n[0] = blowfish.n[0] | ((uint)arrayWrite[4] & 255);
                        blowfish.n[0] = blowfish.n[0] << 8;
                        blowfish.n[0] = blowfish.n[0] | ((uint)arrayWrite[5] & 255);
                        blowfish.n[0] = blowfish.n[0] << 8;
                        blowfish.n[0] = blowfish.n[0] | ((uint)arrayWrite[6] & 255);
                        blowfish.n[0] = blowfish.n[0] << 8;
                        blowfish.n[0] = blowfish.n[0] | ((uint)arrayWrite[7] & 255);

                        blowfish.n[0] = blowfish.n[0] ^ iv[0];
                        blowfish.n[1] = blowfish.n[1] ^ iv[1];

                        // Clearing matters because the next writes OR into the existing bytes;
                        // without it, bits of the input block would mix into the output.
                        arrayWrite[0] = 0;
                        arrayWrite[1] = 0;
                        arrayWrite[2] = 0;
                        arrayWrite[3] = 0;
                        arrayWrite[4] = 0;
                        arrayWrite[5] = 0;
                        arrayWrite[6] = 0;
                        arrayWrite[7] = 0;

                        arrayWrite[0] = (byte)(blowfish.n[1] >> 24 & 255);
                        arrayWrite[1] = (byte)(arrayWrite[1] | (byte)(blowfish.n[1] >> 16 & 255));
                        // Shifting left 16 drops the top two bytes and shifting right 24 then
                        // leaves bits 15 to 8: for n[1] = 0x11223344, 0x33440000 >> 24 = 0x33. The
                        // four writes reverse the packing above byte for byte.
                        arrayWrite[2] = (byte)(arrayWrite[2] | (byte)((blowfish.n[1] << 16) >> 24 & 255));
                        arrayWrite[3] = (byte)(arrayWrite[3] | (byte)(blowfish.n[1] & 255));

                        arrayWrite[4] = (byte)(blowfish.n[0] >> 24 & 255);
                        arrayWrite[5] = (byte)(arrayWrite[5] | (byte)(blowfish.n[0] >> 16 & 255));
                        arrayWrite[6] = (byte)(arrayWrite[6] | (byte)((blowfish.n[0] << 16) >> 24 & 255));
                        arrayWrite[7] = (byte)(arrayWrite[7] | (byte)(blowfish.n[0] & 255));

                    }
                    // Only bytesRead bytes are written, so the output is exactly as long as the
                    // input.
                    streamOutput.Write(arrayWrite, 0, bytesRead);
                }
                while (arrayWrite.Length == bytesRead);
                // Closing here flushes and releases both files on success; on the error path the
                // catch closes whichever streams were opened.
                streamInput.Close();
                streamOutput.Close();

            }
            catch (Exception e)
            {
                streamInput?.Close();
                streamOutput?.Close();
                // The error is shown to the user and not rethrown, so the caller returns normally
                // and a partly written output file may remain.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Encodes password as UTF-8, digests it, and packs result bytes 0 to 63 big-endian into
        /// kk[0] to kk[15], four bytes per word, returning the kk field itself rather than a copy,
        /// so a later call rewrites the array an earlier caller received.
        /// </summary>
        public uint[] ReadKeyFromPasswordField(String password)
        {
            try
            {
                byte[] arrayBytePassword = Encoding.UTF8.GetBytes(password);

                Digest digest = new Digest();
                byte[] arrayByteResult = digest.compute(arrayBytePassword);

                kk[0] = 0;
                // Example: digest bytes 01 02 03 04 become kk[0] = 0x01020304; each later word
                // repeats this with the next four bytes.
                kk[0] = kk[0] | ((uint)arrayByteResult[0]& 255);
                kk[0] = kk[0] << 8;
                kk[0] = kk[0] | ((uint)arrayByteResult[1] & 255);
                kk[0] = kk[0] << 8;
                kk[0] = kk[0] | ((uint)arrayByteResult[2] & 255);
                kk[0] = kk[0] << 8;
                kk[0] = kk[0] | ((uint)arrayByteResult[3] & 255);

                kk[1] = 0;
                kk[1] = kk[1] | ((uint)arrayByteResult[4] & 255);
                kk[1] = kk[1] << 8;
                kk[1] = kk[1] | ((uint)arrayByteResult[5] & 255);
                kk[1] = kk[1] << 8;
                kk[1] = kk[1] | ((uint)arrayByteResult[6] & 255);
                kk[1] = kk[1] << 8;
                kk[1] = kk[1] | ((uint)arrayByteResult[7] & 255);

                kk[2] = 0;
                kk[2] = kk[2] | ((uint)arrayByteResult[8] & 255);
                kk[2] = kk[2] << 8;
                kk[2] = kk[2] | ((uint)arrayByteResult[9] & 255);
                kk[2] = kk[2] << 8;
                kk[2] = kk[2] | ((uint)arrayByteResult[10] & 255);
                kk[2] = kk[2] << 8;
                kk[2] = kk[2] | ((uint)arrayByteResult[11] & 255);

                kk[3] = 0;
                kk[3] = kk[3] | ((uint)arrayByteResult[12] & 255);
                kk[3] = kk[3] << 8;
                kk[3] = kk[3] | ((uint)arrayByteResult[13] & 255);
                kk[3] = kk[3] << 8;
                kk[3] = kk[3] | ((uint)arrayByteResult[14] & 255);
                kk[3] = kk[3] << 8;
                kk[3] = kk[3] | ((uint)arrayByteResult[15] & 255);

                kk[4] = 0;
                kk[4] = kk[4] | ((uint)arrayByteResult[16] & 255);
                kk[4] = kk[4] << 8;
                kk[4] = kk[4] | ((uint)arrayByteResult[17] & 255);
                kk[4] = kk[4] << 8;
                kk[4] = kk[4] | ((uint)arrayByteResult[18] & 255);
                kk[4] = kk[4] << 8;
                kk[4] = kk[4] | ((uint)arrayByteResult[19] & 255);

                kk[5] = 0;
                kk[5] = kk[5] | ((uint)arrayByteResult[20] & 255);
                kk[5] = kk[5] << 8;
                kk[5] = kk[5] | ((uint)arrayByteResult[21] & 255);
                kk[5] = kk[5] << 8;
                kk[5] = kk[5] | ((uint)arrayByteResult[22] & 255);
                kk[5] = kk[5] << 8;
                kk[5] = kk[5] | ((uint)arrayByteResult[23] & 255);

                kk[6] = 0;
                kk[6] = kk[6] | ((uint)arrayByteResult[24] & 255);
                kk[6] = kk[6] << 8;
                kk[6] = kk[6] | ((uint)arrayByteResult[25] & 255);
                kk[6] = kk[6] << 8;
                kk[6] = kk[6] | ((uint)arrayByteResult[26] & 255);
                kk[6] = kk[6] << 8;
                kk[6] = kk[6] | ((uint)arrayByteResult[27] & 255);

                kk[7] = 0;
                kk[7] = kk[7] | ((uint)arrayByteResult[28] & 255);
                kk[7] = kk[7] << 8;
                kk[7] = kk[7] | ((uint)arrayByteResult[29] & 255);
                kk[7] = kk[7] << 8;
                kk[7] = kk[7] | ((uint)arrayByteResult[30] & 255);
                kk[7] = kk[7] << 8;
                kk[7] = kk[7] | ((uint)arrayByteResult[31] & 255);

                kk[8] = 0;
                kk[8] = kk[8] | ((uint)arrayByteResult[32] & 255);
                kk[8] = kk[8] << 8;
                kk[8] = kk[8] | ((uint)arrayByteResult[33] & 255);
                kk[8] = kk[8] << 8;
                kk[8] = kk[8] | ((uint)arrayByteResult[34] & 255);
                kk[8] = kk[8] << 8;
                kk[8] = kk[8] | ((uint)arrayByteResult[35] & 255);

                kk[9] = 0;
                kk[9] = kk[9] | ((uint)arrayByteResult[36] & 255);
                kk[9] = kk[9] << 8;
                kk[9] = kk[9] | ((uint)arrayByteResult[37] & 255);
                kk[9] = kk[9] << 8;
                kk[9] = kk[9] | ((uint)arrayByteResult[38] & 255);
                kk[9] = kk[9] << 8;
                kk[9] = kk[9] | ((uint)arrayByteResult[39] & 255);

                kk[10] = 0;
                kk[10] = kk[10] | ((uint)arrayByteResult[40] & 255);
                kk[10] = kk[10] << 8;
                kk[10] = kk[10] | ((uint)arrayByteResult[41] & 255);
                kk[10] = kk[10] << 8;
                kk[10] = kk[10] | ((uint)arrayByteResult[42] & 255);
                kk[10] = kk[10] << 8;
                kk[10] = kk[10] | ((uint)arrayByteResult[43] & 255);

                kk[11] = 0;
                kk[11] = kk[11] | ((uint)arrayByteResult[44] & 255);
                kk[11] = kk[11] << 8;
                kk[11] = kk[11] | ((uint)arrayByteResult[45] & 255);
                kk[11] = kk[11] << 8;
                kk[11] = kk[11] | ((uint)arrayByteResult[46] & 255);
                kk[11] = kk[11] << 8;
                kk[11] = kk[11] | ((uint)arrayByteResult[47] & 255);

                kk[12] = 0;
                kk[12] = kk[12] | ((uint)arrayByteResult[48] & 255);
                kk[12] = kk[12] << 8;
                kk[12] = kk[12] | ((uint)arrayByteResult[49] & 255);
                kk[12] = kk[12] << 8;
                kk[12] = kk[12] | ((uint)arrayByteResult[50] & 255);
                kk[12] = kk[12] << 8;
                kk[12] = kk[12] | ((uint)arrayByteResult[51] & 255);

                kk[13] = 0;
                kk[13] = kk[13] | ((uint)arrayByteResult[52] & 255);
                kk[13] = kk[13] << 8;
                kk[13] = kk[13] | ((uint)arrayByteResult[53] & 255);
                kk[13] = kk[13] << 8;
                kk[13] = kk[13] | ((uint)arrayByteResult[54] & 255);
                kk[13] = kk[13] << 8;
                kk[13] = kk[13] | ((uint)arrayByteResult[55] & 255);

                kk[14] = 0;
                kk[14] = kk[14] | ((uint)arrayByteResult[56] & 255);
                kk[14] = kk[14] << 8;
                kk[14] = kk[14] | ((uint)arrayByteResult[57] & 255);
                kk[14] = kk[14] << 8;
                kk[14] = kk[14] | ((uint)arrayByteResult[58] & 255);
                kk[14] = kk[14] << 8;
                kk[14] = kk[14] | ((uint)arrayByteResult[59] & 255);

                kk[15] = 0;
                kk[15] = kk[15] | ((uint)arrayByteResult[60] & 255);
                kk[15] = kk[15] << 8;
                kk[15] = kk[15] | ((uint)arrayByteResult[61] & 255);
                kk[15] = kk[15] << 8;
                kk[15] = kk[15] | ((uint)arrayByteResult[62] & 255);
                kk[15] = kk[15] << 8;
                kk[15] = kk[15] | ((uint)arrayByteResult[63] & 255);
            }
            catch (Exception)
            {
            }
            // Any exception, such as a null password or a digest shorter than 64 bytes, is
            // swallowed; words already packed keep their new values, the rest keep earlier ones,
            // and the same array is returned either way.
            return kk;
        }
    }
}
