/*
 * Rewrites a string so that only printable ASCII characters outside the HTTP separator set are
 * kept, and every other character becomes an underscore. ReplaceNotValidCharacters builds a new
 * 128-entry lookup table with InitUnusableChars on each call. It then asks IsUsabChar about each
 * input character in turn, so the output always has the same length as the input. Both the input
 * and the output are written to the console log.
 */
using System;
using ZALTETOR.SPApp.MOBILE.Common.Log;

namespace ZALTETOR.SPApp.MOBILE.Common.WebCommunication.Controller
{
    public static class HttpRuleExtension
    {
        public static string ReplaceNotValidCharacters(string input)
        {
            ConsoleLog.WriteLine($"ReplaceNotValidCharacters input  = {input}");

            string newString = string.Empty;
            bool[] unusableChars = InitUnusableChars();
            // Null and empty input both return string.Empty.
            if (!string.IsNullOrEmpty(input))
            {
                foreach (var character in input)
                {
                    if (IsUsabChar(unusableChars, character))
                    {
                        newString += character;
                    }
                    else
                    {
                        // Appends "_" in place of the rejected character, so "a b/é" becomes
                        // "a_b__".
                        newString += character.ToString().Replace(character, '_');
                    }
                }
            }

            ConsoleLog.WriteLine($"ReplaceNotValidCharacters output = {newString}");
            return newString;
        }

        internal static bool[] InitUnusableChars()
        {
            // The table is indexed by ASCII code, and true means keep; control codes 0–32 and DEL
            // (127) stay false from default initialization.
            bool[] unUsableChars = new bool[128];
            for (int i = 33; i < 127; i++)
            {
                unUsableChars[i] = true;
            }

            // Separator characters inside the printable range are then cleared, so they also
            // become underscores.
            unUsableChars[(int)' '] = false;
            unUsableChars[(int)'('] = false;
            unUsableChars[(int)')'] = false;
            unUsableChars[(int)'<'] = false;
            unUsableChars[(int)'>'] = false;
            unUsableChars[(int)'@'] = false;
            unUsableChars[(int)','] = false;
            unUsableChars[(int)';'] = false;
            unUsableChars[(int)':'] = false;
            unUsableChars[(int)'\\'] = false;
            unUsableChars[(int)'\"'] = false;
            unUsableChars[(int)'/'] = false;
            unUsableChars[(int)'['] = false;
            unUsableChars[(int)']'] = false;
            unUsableChars[(int)'?'] = false;
            unUsableChars[(int)'='] = false;
            unUsableChars[(int)'{'] = false;
            unUsableChars[(int)'}'] = false;

            return unUsableChars;
        }

        internal static bool IsUsabChar(bool[] unUsableChars, char character)
        {
            bool isUsable = false;
            // Anything above 127 lies beyond the table and counts as unusable.
            if (character > 127)
            {
                return isUsable;
            }
            try
            {
                isUsable = unUsableChars[(int)character];
            }
            catch (IndexOutOfRangeException ex)
            {
                ConsoleLog.WriteLine("IsUsabChar exception character = " + character + " exception = " + ex);
                isUsable = false;
            }
            return isUsable;
        }
    }
}
