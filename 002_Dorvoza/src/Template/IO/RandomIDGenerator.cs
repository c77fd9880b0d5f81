namespace Dorvoza.Template.IO
{
    public static class RandomIDGenerator
    {
        /// <summary>
        /// The table holds exactly 64 characters; GetBase64 indexes all of them and GetBase32 only
        /// the first 32, the ten digits and A through V.
        /// </summary>
        private static readonly char[] _base64chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_-".ToCharArray();
        /// <summary>
        /// One shared Random instance; each draw locks it, as Random is not thread-safe.
        /// </summary>
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// Generates a base 64 key of the specified length.
        /// </summary>
        /// <param name="length">1-?</param>
        public static string GetBase64(int length)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(length);

            for (int j = 0; j < length; j++)
            {
                // Next(64) returns 0 to 63, always a valid index into the table; a length of zero
                // gives an empty string.
                lock (_random)
                {
                    sb.Append(_base64chars[_random.Next(64)]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Generates a base 32 key of the specified length.
        /// </summary>
        /// <param name="length">1-?</param>
        public static string GetBase32(int length)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(length);

            for (int j = 0; j < length; j++)
            {
                lock (_random)
                {
                    sb.Append(_base64chars[_random.Next(32)]);
                }
            }

            return sb.ToString();
        }
    }
}
