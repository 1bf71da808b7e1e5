using UnityEngine;

/// <summary>
/// Saves arrays in PlayerPrefs: the length under the key and each item under the key and its index,
/// so a string comes back exactly as stored. An array never set comes back empty.
/// </summary>
public class PlayerPrefsX
{
	public static void SetStringArray(string key, string[] values)
	{
		Set(key, values, PlayerPrefs.SetString);
	}

	public static string[] GetStringArray(string key)
	{
		return Get(key, PlayerPrefs.GetString);
	}

	public static void SetIntArray(string key, int[] values)
	{
		Set(key, values, PlayerPrefs.SetInt);
	}

	public static int[] GetIntArray(string key)
	{
		return Get(key, PlayerPrefs.GetInt);
	}

	static void Set<T>(string key, T[] values, System.Action<string, T> setItem)
	{
		PlayerPrefs.SetInt(key, values.Length);
		for(int i = 0; i < values.Length; i++)
		{
			setItem(key + "[" + i + "]", values[i]);
		}
	}

	static T[] Get<T>(string key, System.Func<string, T> getItem)
	{
		T[] values = new T[PlayerPrefs.GetInt(key)];
		for(int i = 0; i < values.Length; i++)
		{
			values[i] = getItem(key + "[" + i + "]");
		}
		return values;
	}
}
