/*
 * Small collection helpers with accessor methods in place of properties. ArrayList and RowBatch
 * add such methods over List, and ColumnEnumerator walks any IList by position. StringMap pairs a
 * dictionary with a list of its keys in the order they were first put.
 */
namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;

internal class ArrayList<T> : List<T> {
	public int Size() {
		return Count;
	}

	public T Get(int index) {
		return this[index];
	}

	public ColumnEnumerator Elements() {
		return new ColumnEnumerator(this);
	}
}

// A map that keeps its keys in the order they were first put; string keys ignore case.
internal class StringMap<K, V> {
	private readonly Dictionary<K, V> values;
	private readonly ArrayList<K> keys = new ArrayList<K>();

	public StringMap() {
		// For string keys, Put("Name") followed by Put("NAME") replaces the value and keeps "Name"
		// as the listed key.
		values = typeof(K) == typeof(string) ? new Dictionary<K, V>((IEqualityComparer<K>) StringComparer.OrdinalIgnoreCase) : new Dictionary<K, V>();
	}

	public void Put(K key, V value) {
		// Only a new key is appended, so putting an existing key again keeps its place in the
		// order.
		if (!values.ContainsKey(key)) {
			keys.Add(key);
		}
		values[key] = value;
	}

	public V Get(K key) {
		V value;
		// A missing key returns default(V), which is null for reference types.
		values.TryGetValue(key, out value);
		return value;
	}

	public bool ContainsKey(K key) {
		return values.ContainsKey(key);
	}

	public void Remove(K key) {
		if (values.Remove(key)) {
			keys.Remove(key);
		}
	}

	public int Count() {
		return keys.Count;
	}

	public ArrayList<K> GetKeys() {
		return keys;
	}
}

// Column names mapped to their aliases or values.
internal class ColumnMap : StringMap<string, object> {
	public ColumnEnumerator Keys() {
		return GetKeys().Elements();
	}
}

internal class ColumnEnumerator {
	private readonly System.Collections.IList items;
	private int position;

	public ColumnEnumerator(System.Collections.IList items) {
		this.items = items;
	}

	public bool HasMore() {
		return position < items.Count;
	}

	/// <summary>
	/// Next does no bounds check of its own, so call HasMore before each call.
	/// </summary>
	public object Next() {
		return items[position++];
	}
}

internal class RowBatch<T> : ArrayList<T> {
	/// <summary>
	/// Hides List's Count property behind a method, to match Size and StringMap.Count.
	/// </summary>
	public new int Count() {
		return base.Count;
	}
}
}
