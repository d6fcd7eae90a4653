using System.Security.Cryptography;

namespace first3
{
    class Digest
    {
        // The 512-bit digest of the password: SHA-512, 64 bytes.
        public byte[] compute(byte[] data)
        {
            using (SHA512 sha = SHA512.Create())
            {
                return sha.ComputeHash(data);
            }
        }
    }
}
