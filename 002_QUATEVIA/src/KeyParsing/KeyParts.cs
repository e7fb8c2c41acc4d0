/*
 * Splits a key string into four consecutive fixed-width pieces of 9, 9, 5 and 5 characters and
 * stores them, as objects, in Header, Body, Footer and Trailer.
 */
namespace KeyParsing
{
    class KeyParts
    { 
        public object Header;

        public object Body;

        public object Footer;

        public object Trailer;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static KeyParts Parse(string key)
        {
            KeyParts parts = new KeyParts();

            // The key needs at least 28 characters, or Substring throws
            // ArgumentOutOfRangeException. Characters after the 28th are ignored, so a
            // 30-character key leaves its last two unused.
            parts.Header = SubstringOf(key, 0, 9);
            parts.Body = SubstringOf(key, 9, 9);
            parts.Footer = SubstringOf(key, 18, 5);
            parts.Trailer = SubstringOf(key, 23, 5);

            return parts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object text, int start, int length)
        {
            // A null text reaches Substring as a null string and throws NullReferenceException.
            return ((string)text).Substring(start, length);
        }
    }
}
