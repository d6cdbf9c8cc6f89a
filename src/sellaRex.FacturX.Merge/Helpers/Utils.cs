/*
 * Computes the MD5 digest of the data and maps each of its 16 bytes to the char with the same
 * code, giving a 16-character string rather than hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace sellaRex.FacturX.Merge.Helpers
{
    internal static class Utils
    {
        public static string CalculateChecksum(byte[] data)
        {
            var sb = new StringBuilder();
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(data);
                foreach (var b in hash)
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }
    }
}
