// Stand-in for the Google Play cloud save reached through the Android Native plugin: not the plugin's code.
// The saved values are kept in memory (for the tests to read) and logged.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleCloudSave
{
	public static readonly Dictionary<string, string> Data = new Dictionary<string, string>();

	public static void Write(string key, string value)
	{
		Data[key] = value;
		Debug.Log("[Cloud save stand-in] " + key + " = " + value);
	}

	public static void Clear()
	{
		Data.Clear();
		Debug.Log("[Cloud save stand-in] cleared");
	}
}
