/*
 * Gives the message types one entry point for encrypting and decrypting byte arrays. Encrypt and
 * Decrypt return null for null input and otherwise pass the bytes to Encryption.EncryptRegular.
 * BouncyCastleCrypto runs a single AES pass with PKCS7 padding under a key taken from a string.
 */
using System.Text;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto;

namespace PARISMessage
{
    class BCEngine
    {


        public static byte[] Encrypt(byte[] toEncrypt)
        {
            if (toEncrypt == null) return null;

            return Encryption.EncryptRegular.Encrypt(toEncrypt);

        }

        public static byte[] Decrypt(byte[] toDecrypt)
        {
            if (toDecrypt == null) return null;

            return Encryption.EncryptRegular.Decrypt(toDecrypt);
        }


        internal static byte[] BouncyCastleCrypto(bool forEncrypt, byte[] input, string key)
        {
            try
            {
                PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
                                                   new AesEngine(),
                                                   new Pkcs7Padding());
                // AES accepts only 16, 24 or 32-byte keys, so the key string must encode to one of
                // those lengths in UTF-8 or the engine rejects it during Init.
                byte[] keyByte = Encoding.UTF8.GetBytes(key);

                cipher.Init(forEncrypt, new KeyParameter(keyByte));
                // DoFinal handles the whole input in one call: on encrypt PKCS7 pads up to the
                // 16-byte block (a 20-byte input becomes 32 bytes), and on decrypt it strips that
                // padding again.
                return cipher.DoFinal(input);
            }
            catch (CryptoException e)
            {
                // Only the message is carried into the new CryptoException that is thrown.
                throw new CryptoException(e.Message);
            }
        }
    }
}
