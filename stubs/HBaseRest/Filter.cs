// Stand-in for the Apache HBase REST server: the scanner filters that the provider sends as JSON,
// applied to the stored rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace HBaseRest
{
	public abstract class Filter
	{
		public abstract bool Accept(string key, SortedDictionary<string, Cell> cells);

		public static Filter Parse(object json)
		{
			Dictionary<string, object> f = (Dictionary<string, object>)json;
			string type = (string)f["type"];
			switch (type)
			{
				case "FilterList":
					return new ListFilter { All = (string)f["op"] != "MUST_PASS_ONE", Filters = ((object[])f["filters"]).Select(Parse).ToList() };
				case "PageFilter":
					return new PageLimit { Size = Convert.ToInt64(f["value"]) };
				case "PrefixFilter":
					return new Prefix { Value = Decode((string)f["value"]) };
				case "RowFilter":
					return new Compare { Op = (string)f["op"], Comparator = Comparator.Parse(f["comparator"]) };
				case "SingleColumnValueFilter":
					return new ColumnValue {
						Op = (string)f["op"],
						Column = Decode((string)f["family"]) + ":" + Decode((string)f["qualifier"]),
						IfMissing = f.ContainsKey("ifMissing") && (bool)f["ifMissing"],
						Comparator = Comparator.Parse(f["comparator"]) };
				default:
					throw new ArgumentException("Unsupported filter type " + type);
			}
		}

		public static string Decode(string base64)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? ""));
		}

		// Applies a compare operator to the comparator's answer: the stored value compared with the given one.
		public static bool Apply(string op, int cmp)
		{
			switch (op)
			{
				case "EQUAL": return cmp == 0;
				case "NOT_EQUAL": return cmp != 0;
				case "LESS": return cmp < 0;
				case "LESS_OR_EQUAL": return cmp <= 0;
				case "GREATER": return cmp > 0;
				case "GREATER_OR_EQUAL": return cmp >= 0;
				default: throw new ArgumentException("Unsupported compare operator " + op);
			}
		}
	}

	class ListFilter : Filter
	{
		public bool All;
		public List<Filter> Filters;

		public override bool Accept(string key, SortedDictionary<string, Cell> cells)
		{
			return All ? Filters.All(f => f.Accept(key, cells)) : Filters.Any(f => f.Accept(key, cells));
		}
	}

	class PageLimit : Filter
	{
		public long Size;
		long passed;

		public override bool Accept(string key, SortedDictionary<string, Cell> cells)
		{
			return passed++ < Size;
		}
	}

	class Prefix : Filter
	{
		public string Value;

		public override bool Accept(string key, SortedDictionary<string, Cell> cells)
		{
			return key.StartsWith(Value, StringComparison.Ordinal);
		}
	}

	class Compare : Filter
	{
		public string Op;
		public Comparator Comparator;

		public override bool Accept(string key, SortedDictionary<string, Cell> cells)
		{
			return Apply(Op, Comparator.CompareTo(key));
		}
	}

	class ColumnValue : Filter
	{
		public string Op;
		public string Column;
		public bool IfMissing;
		public Comparator Comparator;

		public override bool Accept(string key, SortedDictionary<string, Cell> cells)
		{
			Cell cell;
			if (!cells.TryGetValue(Column, out cell)) return !IfMissing;
			return Apply(Op, Comparator.CompareTo(Encoding.UTF8.GetString(cell.Value)));
		}
	}

	public class Comparator
	{
		public string Type;
		public string Value;

		public static Comparator Parse(object json)
		{
			Dictionary<string, object> c = (Dictionary<string, object>)json;
			string type = (string)c["type"];
			string value = (string)c["value"];
			return new Comparator { Type = type, Value = type == "BinaryComparator" || type == "BinaryPrefixComparator" ? Decode(value) : value };
		}

		static string Decode(string base64)
		{
			return Filter.Decode(base64);
		}

		// Negative, zero or positive as the stored value sorts before, equal to or after the comparator's value;
		// the substring and regex comparators answer zero on a match and one otherwise.
		public int CompareTo(string stored)
		{
			switch (Type)
			{
				case "BinaryComparator":
					// HBase compares the raw bytes as unsigned values, while this stub decodes
					// them as UTF-8 and compares UTF-16 code units, so characters beyond U+FFFF
					// and bytes that are not valid UTF-8 can sort differently.
					return Math.Sign(string.CompareOrdinal(stored, Value));
				case "BinaryPrefixComparator":
					// HBase cuts the stored bytes to the byte length of the comparator's value,
					// while this stub cuts characters, which gives a different prefix once either
					// value holds non-ASCII text.
					return Math.Sign(string.CompareOrdinal(stored.Length > Value.Length ? stored.Substring(0, Value.Length) : stored, Value));
				case "SubstringComparator":
					return stored.ToLowerInvariant().Contains(Value.ToLowerInvariant()) ? 0 : 1;
				case "RegexStringComparator":
					return Regex.IsMatch(stored, Value) ? 0 : 1;
				default:
					throw new ArgumentException("Unsupported comparator " + Type);
			}
		}
	}
}
