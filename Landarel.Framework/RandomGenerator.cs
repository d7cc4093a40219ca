using System.Security.Cryptography;

namespace Landarel.Framework
{
    public static class RandomGenerator
    {
        private const string AlphaNumChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A string of the given length, drawn at random from letters and digits.
        /// </summary>
        public static string AlphaNum(int length)
        {
            return RandomNumberGenerator.GetString(AlphaNumChars, length);
        }
    }
}
