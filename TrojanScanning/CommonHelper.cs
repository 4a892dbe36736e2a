/*
 * Joins an array of strings into one text, ending every element with a CRLF line break.
 */
using System;

namespace TrojanScanning
{
    class CommonHelper
    {
        public static String StringsToString(String[] sa)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (String s in sa)
            {
                // The last element also gets a trailing CRLF, and an empty array returns an empty
                // string.
                sb.Append(s).Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
