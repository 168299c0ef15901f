/*
 * Splits a string into consecutive pieces of count characters, where the last piece may be
 * shorter; for example, "abcdefg" with count 3 gives "abc", "def" and "g".
 */
using System;
using System.Collections.Generic;

public static class StringExtensions {
    /// <summary>
    /// 指定した文字数（count）で文字列を区切った配列を返します
    /// </summary>
    public static string[] SubstringAtCount(this string self, int count) {
        List<string> returnString = new List<string>();
        // The piece count is the length divided by count, rounded up: 7/3 gives 3. An empty string
        // yields an empty array.
        for (int charCount = (int)Math.Ceiling(self.Length / (double)count), i = 0; i < charCount; i++) {
            var substringBeginIndex = count * i;
            if (self.Length <= substringBeginIndex) {
                break;
            }
            else if (self.Length < substringBeginIndex + count) {
                returnString.Add(self.Substring(substringBeginIndex));
            } else {
                returnString.Add(self.Substring(substringBeginIndex, count));
            }
        }
        return returnString.ToArray();
    }
}
