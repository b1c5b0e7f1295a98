/*
 * Turns strings into hex digests: an MD5 of the UTF-8 text, or an HMAC-SHA512 of the message keyed
 * with the UTF-8 key. The two differ in letter case, so compare their results as text only after
 * normalising case.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Crypto
{
    public Crypto()
    {

    }
    public static string genHashMD5(string toHash) {
        MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
        byte[] data;
        data = Encoding.UTF8.GetBytes(toHash);
        data = crypto.ComputeHash(data);
        StringBuilder sb = new StringBuilder();
        foreach (byte b in data) {
            // Each byte becomes two lowercase hex digits, so the 16-byte MD5 gives 32 characters
            // and 0xAB gives "ab".
            sb.Append(b.ToString("x2").ToLower());
        }
        return sb.ToString();
    } 
    public static string genHashSHA512(string message, string key)
    {
        byte[] keyByte = Encoding.UTF8.GetBytes(key);
        HMACSHA512 crypto = new HMACSHA512(keyByte);
        byte[] messageBytes = Encoding.UTF8.GetBytes(message);
        byte[] hash = crypto.ComputeHash(messageBytes);
        return ByteToString(hash);
    }
    public static string ByteToString(byte[] buff)
    {
        string sbinary = string.Empty;

        for (int i = 0; i < buff.Length; i++)
        {
            // "X2" is uppercase, so 0xAB gives "AB" and the 64-byte HMAC-SHA512 gives 128
            // characters.
            sbinary += buff[i].ToString("X2");
        }
        return (sbinary);
    }
}
