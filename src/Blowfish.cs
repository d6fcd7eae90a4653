/*
 * Adapts a key and 64-bit blocks held as 32-bit words to BouncyCastle's byte-based BlowfishEngine.
 * blowfishKeyExpansion must run first: it turns the key words into bytes and keys the shared
 * engine, which baseEncrypt then uses to transform a two-word block in place.
 */
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace first3
{
    // Blowfish over 32-bit words; the rounds are Portable.BouncyCastle's BlowfishEngine.
    class Blowfish
    {
        public uint[] n = new uint[2];

        uint[] key;
        BlowfishEngine engine = new BlowfishEngine();

        public Blowfish(uint[] key)
        {
            this.key = key;
        }

        public void blowfishKeyExpansion()
        {
            byte[] keyBytes = new byte[key.Length * 4];
            for (int i = 0; i < key.Length; i++)
            {
                // Each word becomes four bytes, most significant first, so 0x01020304 gives 01 02
                // 03 04.
                keyBytes[4 * i] = (byte)(key[i] >> 24);
                keyBytes[4 * i + 1] = (byte)(key[i] >> 16);
                keyBytes[4 * i + 2] = (byte)(key[i] >> 8);
                keyBytes[4 * i + 3] = (byte)key[i];
            }
            // The argument true selects the encrypting direction, and nothing here sets up
            // decryption.
            engine.Init(true, new KeyParameter(keyBytes));
        }

        // Encrypts the block x in place: x[1] is its left half, x[0] its right half.
        public void baseEncrypt(uint[] x)
        {
            byte[] block = new byte[8];
            for (int i = 0; i < 4; i++)
            {
                block[i] = (byte)(x[1] >> (24 - 8 * i));
                block[4 + i] = (byte)(x[0] >> (24 - 8 * i));
            }
            // Input and output share one buffer at offset 0, and each call handles exactly one
            // 8-byte block.
            engine.ProcessBlock(block, 0, block, 0);
            x[1] = (uint)(block[0] << 24 | block[1] << 16 | block[2] << 8 | block[3]);
            x[0] = (uint)(block[4] << 24 | block[5] << 16 | block[6] << 8 | block[7]);
        }
    }
}
