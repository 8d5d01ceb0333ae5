/*
 * Converts text into a string of substitute characters and back. Encrypter takes the UTF-16
 * little-endian bytes of the text and swaps each byte for one entry of a 256-character table in
 * EncryptData; Decrypter looks each character up again and rebuilds the text. Each input character
 * becomes two output characters, e.g. "A" becomes two table entries.
 */
using System;
using System.Text;
using UnityEngine;

public class Decrypter
{
    public static string fDecrypt(string text)
    {
        // One byte per encoded character, the reverse of the one-character-per-byte encoding.
        byte[] bytes = new byte[(text.Length)];

        for(int i = 0; i < text.Length; i++)
        {
            bytes[i] = EncryptData.gate.fGetDecryptedByte(text[i]);
        }

        return Encoding.Unicode.GetString(bytes);
    }
}

public class EncryptData
{
    public static readonly EncryptData gate = new EncryptData();

    private char[] encryptBytes;

    private EncryptData()
    {
        // Entry i is the character a fixed offset above i, so the 256 entries are distinct and map
        // one-to-one onto byte values.
        encryptBytes = new char[256];

        for(int i = 0; i < encryptBytes.Length; i++)
        {
            encryptBytes[i] = (char)(13376 + i);
        }
    }

    public char fGetEncryptedByte(byte b)
    {
        return encryptBytes[b];
    }

    public byte fGetDecryptedByte(char c)
    {
        // Linear search through the table; a character outside the table logs an error and yields
        // byte 0.
        for(int i = 0; i < encryptBytes.Length; i++)
        {
            if(encryptBytes[i] == c)
            {
                return (byte)i;
            }
        }

        Debug.LogError("Encrypted Byte not found!");
        return 0;
    }
}

public class Encrypter
{
    public static string fEncrypt(string text)
    {
        StringBuilder str = new StringBuilder();
        byte[] bytes = Encoding.Unicode.GetBytes(text);

        for(int i = 0; i < bytes.Length; i++)
        {
            str.Append(EncryptData.gate.fGetEncryptedByte(bytes[i]));
        }

        return str.ToString();
    }
}
