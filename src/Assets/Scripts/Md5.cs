/*
 * MD5 of a string's UTF-8 bytes, returned as 32 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

public static class Md5
{
	public static string GetHash(string str)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString();
	}
}
