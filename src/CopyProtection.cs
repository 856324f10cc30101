/*
 * Derives a five-digit code from a device ID and compares it with a code the user entered.
 * encryptID reorders the first five characters and shifts each digit modulo 10. testStrings parses
 * both as integers, so leading zeros do not matter.
 */
using System;

namespace GalaxyHopper
{
    static class CopyProtection
    {
        public static bool testStrings(string id, string code)
        {
            string convertedID = encryptID(id);
            int id1 = Int32.Parse(convertedID);
            int id2 = Int32.Parse(code);
            
            return (id1 == id2);
        }

        /// <summary>
        /// Reads id[0] to id[4], so the ID needs at least five characters; e.g. "12345" reorders to
        /// "53124", then becomes 1, 5, 4, 6, 3, giving "15463".
        /// </summary>
        public static string encryptID(string id)
        {
            string res = "";

            // permutation :D
            res += id[4];
            res += id[2];
            res += id[0];
            res += id[1];
            res += id[3];

            // convert to digits
            int a0 = res[0] - 48;
            int a1 = res[1] - 48;
            int a2 = res[2] - 48;
            int a3 = res[3] - 48;
            int a4 = res[4] - 48;

            // multiply the first and last digit
            a0 *= 2;
            a0 %= 10;
            a4 *= 2;
            a4 %= 10;

            // blend with addition
            a0 += 1;
            a0 %= 10;
            a1 += 2;
            a1 %= 10;
            a2 += 3;
            a2 %= 10;
            a3 += 4;
            a3 %= 10;
            a4 += 5;
            a4 %= 10;

            return a0.ToString() + a1.ToString() + a2.ToString() + a3.ToString() + a4.ToString();
        }
    }
}
