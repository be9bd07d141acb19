/*
 * Stores each string in PlayerPrefs beside a SHA-256 hash of salt, key and value, kept under the
 * key plus ".h", and reads back the default when the stored hash no longer matches.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurePrefs
{
	private const string SALT = "dw.8f3a1c";

	public static string GetString(string key, string defaultValue)
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		string value = PlayerPrefs.GetString(key);
		// A missing key and a mismatched hash both yield defaultValue.
		return PlayerPrefs.GetString(key + ".h") == Hash(key, value) ? value : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + ".h", Hash(key, value));
	}

	private static string Hash(string key, string value)
	{
		using (var sha = SHA256.Create())
		{
			return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(SALT + key + "\n" + value)));
		}
	}
}
