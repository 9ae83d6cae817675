namespace PARISMessage.Encryption
{
    /// <summary>
    /// The cipher of messages and report contents: AES over BCEngine's helper with one key that both
    /// ends of the wire hold.
    /// </summary>
    public static class EncryptRegular
    {
        private const string Key = "PARISMessage.Key.For.Both.Ends!!";

        public static byte[] Encrypt(byte[] toEncrypt)
        {
            return BCEngine.BouncyCastleCrypto(true, toEncrypt, Key);
        }

        public static byte[] Decrypt(byte[] toDecrypt)
        {
            return BCEngine.BouncyCastleCrypto(false, toDecrypt, Key);
        }
    }
}
