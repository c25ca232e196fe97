// Plug-in replacement (not the ZPlayerPrefs plug-in): PlayerPrefs whose keys and values are stored
// AES-encrypted (Base64) with a key made from the password and salt given to Initialize.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
	static byte[] key, iv;

	public static void Initialize(string password, string salt)
	{
		key = SHA256.HashData(Encoding.UTF8.GetBytes(password + "\n" + salt));
		iv = MD5.HashData(Encoding.UTF8.GetBytes(salt + "\n" + password));
	}

	static Aes Cipher() { var aes = Aes.Create(); aes.Key = key; return aes; }
	static string Encrypt(string plain) { using (var aes = Cipher()) return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), iv)); }
	static string Decrypt(string stored) { using (var aes = Cipher()) return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(stored), iv)); }

	public static void SetString(string key, string value) { PlayerPrefs.SetString(Encrypt(key), Encrypt(value ?? "")); }
	public static string GetString(string key, string defaultValue)
	{
		var k = Encrypt(key);
		return PlayerPrefs.HasKey(k) ? Decrypt(PlayerPrefs.GetString(k)) : defaultValue;
	}
	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	public static int GetInt(string key) { return int.Parse(GetString(key, "0")); }
	public static void Save() { PlayerPrefs.Save(); }
}
