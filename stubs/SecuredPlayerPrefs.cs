// A small working replacement for the secured player-prefs package: the ints are kept in memory for
// the life of the program, across scene loads.
using System.Collections.Generic;

public static class SecuredPlayerPrefs {
	static string secretKey;
	static Dictionary<string, int> ints = new Dictionary<string, int>();

	public static void SetSecretKey (string key) { secretKey = key; }
	public static bool HasKey (string key) { return ints.ContainsKey(key); }
	public static int GetInt (string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
	public static void SetInt (string key, int value) { ints[key] = value; }
	// For tests, to start clean.
	public static void DeleteAll () { ints.Clear(); }
}
