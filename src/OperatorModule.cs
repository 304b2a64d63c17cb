/*
 * Static helpers: a modulo whose result stays in range for a positive divisor, an MD5 digest
 * rendered as lowercase hex, and compact K/M/B formatting of large numbers.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;

public static class OperatorModule
{
    public static int ModulusOperator(int dividend, int divisor)
    {
        // C# % keeps the dividend's sign, so -3 % 2 is -1; adding 2 gives 1, and the final % 2
        // keeps it 1. For 5 % 2 it is (1 + 2) % 2 = 1.
        return ((dividend % divisor) + divisor) % divisor;
    }

    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two hex digits, e.g. 10 gives "a", padded to "0a".
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    public static string SubstringValue(float val)
    {
        string t = val.ToString("N0");

        // Thresholds are strict: 1000 stays the N0-grouped whole number, while 1500 becomes
        // "1.50K", since F gives two decimals.
        if (val > 1000000000)
            t = (val / 1000000000).ToString("F") + "B";
        else if (val > 1000000)
            t = (val / 1000000).ToString("F") + "M";
        else if (val > 1000)
            t = (val / 1000).ToString("F") + "K";

        return t;
    }
}
