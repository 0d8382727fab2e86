// Replacement for the PlayerPrefsX helper: int arrays kept in PlayerPrefs, one string a key.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	// The array stored under key, or defaultSize entries of defaultValue when none is stored.
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string stored = PlayerPrefs.GetString(key);
		if (stored == string.Empty) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return stored.Split(',').Select(int.Parse).ToArray();
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}
}
