// Stand-in for the outside signed-save package: each value is stored in PlayerPrefs under its own
// key (ints with SetInt, strings with SetString, arrays as JSON strings) and a signature of key and value under key + ".sig",
// so a missing or hand-edited value fails VerifyInt.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsElite
{
	const string Secret = "hc-save-signature-v1";

	static string Sign(string key, string value)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Secret + "\n" + key + "\n" + value)));
	}

	static void Store(string key, string value) { PlayerPrefs.SetString(key + ".sig", Sign(key, value)); }

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		Store(key, value.ToString());
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		Store(key, value);
	}

	public static void SetIntArray(string key, int[] value) { SetString(key, JsonSerializer.Serialize(value ?? new int[0])); }

	public static void SetStringArray(string key, string[] value) { SetString(key, JsonSerializer.Serialize(value ?? new string[0])); }

	/// <summary>True only when the int stored under key matches its signature.</summary>
	public static bool VerifyInt(string key)
	{
		string sig = PlayerPrefs.GetString(key + ".sig", "");
		return sig.Length > 0 && sig == Sign(key, PlayerPrefs.GetInt(key, 0).ToString());
	}

	/// <summary>The array stored with SetIntArray (empty when missing).</summary>
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s.Length == 0 ? new int[0] : JsonSerializer.Deserialize<int[]>(s);
	}

	/// <summary>The array stored with SetStringArray (empty when missing).</summary>
	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s.Length == 0 ? new string[0] : JsonSerializer.Deserialize<string[]>(s);
	}
}
