/*
 * Every lookup, replace and removal scans the whole pair list and compares names with ordinal
 * case-insensitive rules, so the work grows with the number of stored values. Pairs keep their
 * insertion order, which callers see through GetProperty's index and GetKeysAsArray.
 */
namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;

// An ordered bag of named string values; a name may hold several values, and names ignore case.
// A name ending in '#' adds one more value under the name without the '#'.
internal class RowBuilder {
	private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

	private static string BaseName(string name) {
		return name.EndsWith("#") ? name.Substring(0, name.Length - 1) : name;
	}

	public string GetProperty(string name) {
		return GetProperty(name, 0);
	}

	/// <summary>
	/// Counts the matches in insertion order and returns the index-th one, or null when there are
	/// fewer; with pairs Col=1 and col=2, GetProperty("COL", 1) gives "2" and GetProperty("Col", 2)
	/// gives null.
	/// </summary>
	public string GetProperty(string name, int index) {
		name = BaseName(name);
		foreach (KeyValuePair<string, string> entry in entries) {
			if (string.Equals(entry.Key, name, StringComparison.OrdinalIgnoreCase) && index-- == 0) {
				return entry.Value;
			}
		}
		return null;
	}

	public string GetString(string name) {
		return GetProperty(name);
	}

	public int GetCount(string name) {
		name = BaseName(name);
		return entries.FindAll(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase)).Count;
	}

	/// <summary>
	/// Without '#', every earlier value under the name is dropped first, so only one value remains;
	/// with '#', the value is appended after the others.
	/// </summary>
	public void SetProperty(string name, string value) {
		if (!name.EndsWith("#")) {
			entries.RemoveAll(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase));
		}
		AddProperty(name, value);
	}

	public void AddProperty(string name, string value) {
		entries.Add(new KeyValuePair<string, string>(BaseName(name), value));
	}

	public void AddValue(string name, string value) {
		SetProperty(name, value);
	}

	public void SetValue(string name, string value) {
		SetProperty(name, value);
	}

	// Removes every value; "*" names them all.
	public void Clear(string name) {
		if (name == "*") {
			entries.Clear();
		} else {
			entries.RemoveAll(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase));
		}
	}

	public void Reset(bool all) {
		entries.Clear();
	}

	public string[] GetKeysAsArray() {
		List<string> keys = new List<string>();
		foreach (KeyValuePair<string, string> entry in entries) {
			if (!keys.Exists(k => string.Equals(k, entry.Key, StringComparison.OrdinalIgnoreCase))) {
				keys.Add(entry.Key);
			}
		}
		return keys.ToArray();
	}

	internal List<KeyValuePair<string, string>> Entries {
		get { return entries; }
	}

	/// <summary>
	/// The new row gets its own list holding the same pairs, so later sets or clears on either row
	/// leave the other unchanged.
	/// </summary>
	public RowBuilder Copy() {
		RowBuilder copy = new RowBuilder();
		copy.entries.AddRange(entries);
		return copy;
	}
}
}
