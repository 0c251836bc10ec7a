/*
 * Returns the MD5 of a string's UTF-8 bytes as 32 lowercase hex characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class MD5
{
    public MD5()
    {              
    }
 
    public static string create(string _v)
    {
		UTF8Encoding enc = new UTF8Encoding();
		byte[] bytes = enc.GetBytes(_v);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes2 = md5.ComputeHash(bytes);
		string s = string.Empty;
        for (int i = 0; i < bytes2.Length; i++)
        {
			// Each byte becomes two digits; for example, 10 becomes "a" and is padded to "0a".
			s += Convert.ToString(bytes2[i], 16).PadLeft(2, '0');
        }
        return s.PadLeft(32, '0');
    }

}
