// Replacement of the community PlayerPrefsX script: booleans and int arrays kept in PlayerPrefs, so they
// last as PlayerPrefs do.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		return stored == "" ? new int[0] : stored.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
