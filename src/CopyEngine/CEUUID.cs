using System;
using System.Security.Cryptography;

/// <summary>
/// Ids for saved scene objects. They are random rather than counted, so ids stay unique across a
/// save, a reload and later runs of the app.
/// </summary>
public class CEUUID
{
    public static readonly CEUUID instance = new CEUUID();

    private const string DIGITS = "0123456789abcdefghijklmnopqrstuvwxyz";

    /// <summary>
    /// 64 random bits written in base 36: up to 13 characters, e.g. "3k9x0q7m2ab1c".
    /// </summary>
    public string GetShortUID()
    {
        ulong value = BitConverter.ToUInt64(RandomNumberGenerator.GetBytes(8), 0);
        var chars = new char[13];
        int index = chars.Length;
        do
        {
            chars[--index] = DIGITS[(int)(value % 36)];
            value /= 36;
        } while (value > 0);
        return new string(chars, index, chars.Length - index);
    }

    public string GetGUID()
    {
        return Guid.NewGuid().ToString("N");
    }
}
