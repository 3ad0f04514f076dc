/*
 * Converts strings to and from Base64 text, using the caller's Encoding for the step between
 * string and bytes in both directions.
 */
using System;
using System.Text;

public class Base64
    {
        public static string Base64Encrypt(string input, Encoding encode)
        {
            return Convert.ToBase64String(encode.GetBytes(input));
        }

        public static string Base64Decrypt(string input, Encoding encode)
        {
            return encode.GetString(Convert.FromBase64String( input));
        }
    }
