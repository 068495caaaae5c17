/*
 * KeyTable keeps an ordered list of ulong keys and gives it set-like operators. The constructors
 * copy their input into a fresh list, union (| and +) appends only keys not already present,
 * intersection and difference filter one side against the other, and ! subtracts a table from the
 * one returned by GetUniverse. Parsing turns text into keys by resolving names through
 * GetScriptByName and unioning the matching CellMasks entries. It does this for one cell, for a
 * name ending in '*' that splits into two names, for an inclusive index span, or for wildcard
 * patterns built from fixed rank lists. The named static getters return shared instances, not
 * copies.
 */
using System;
using System.Collections.Generic;
namespace BitSets {
	internal partial class KeyTable : IEnumerable<ulong> {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyTable() {
			codePoints = new List<ulong>();
		}
		/// <summary>
		/// Copies other's keys one at a time into a new list, so the two tables never share
		/// storage; duplicates in other are copied as they are.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyTable(KeyTable other) {
			codePoints = new List<ulong>();
			foreach (ulong value in other.codePoints) {
				codePoints.Add(value);
			}
		}
		/// <summary>
		/// Keeps array order and any repeated values; no deduplication happens here, only in the
		/// union operators.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyTable(ulong[] values) {
			codePoints = new List<ulong>();
			foreach (ulong value in values) {
				codePoints.Add(value);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyTable(ulong value) {
			codePoints = new List<ulong>();
			codePoints.Add(value);
		}
		/// <summary>
		/// Copies the list element by element, so later edits to values do not reach this table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyTable(List<ulong> values) {
			codePoints = new List<ulong>();
			foreach (ulong value in values) {
				codePoints.Add(value);
			}
		}
		/// <summary>
		/// Each of these getters returns the same static instance on every call, not a copy, so all
		/// callers see one shared table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetUniverse() {
			return SharedTable01;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetDigits() {
			return SharedTable02;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetLetters() {
			return SharedTable03;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetUpperCase() {
			return SharedTable04;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetLowerCase() {
			return SharedTable05;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetVowels() {
			return SharedTable06;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetConsonants() {
			return SharedTable07;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetSymbols() {
			return SharedTable08;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetWildcards() {
			return SharedTable09;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetTens() {
			return SharedTable10;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetOnes() {
			return SharedTable11;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetHearts() {
			return SharedTable12;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetSpades() {
			return SharedTable13;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetClubs() {
			return SharedTable14;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetDiamonds() {
			return SharedTable15;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetHonors() {
			return SharedTable16;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetFaces() {
			return SharedTable17;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static KeyTable GetPairs() {
			return SharedTable18;
		}
		/// <summary>
		/// Wraps whatever CellCodec.ParseCardMask produces for the text in a new table; parsing
		/// rules and failures belong to that call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable ParseSingle(string text) {
			return new KeyTable(HandCells.CellCodec.ParseCardMask(text));
		}
		/// <summary>
		/// Looks up one cell name with GetScriptByName and unions the CellMasks entry at the
		/// resulting index into an empty table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable ParseCell(string cell) {
			KeyTable result = new KeyTable();
			// A three-character name ending in '*' resolves two names: the name as given and one
			// with '*' moved to the middle. For example "AK*" looks up both "AK*" and "A*K", and
			// the two masks are unioned.
			if (cell.Length == 3 && cell[2] == '*') {
				result |= CellMasks[(int)GetScriptByName(string.Format("{0}{1}*", cell[0], cell[1]))];
				result |= CellMasks[(int)GetScriptByName(string.Format("{0}*{1}", cell[0], cell[1]))];
			} else {
				result |= CellMasks[(int)GetScriptByName(cell)];
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable DeduplicateByBucket(KeyTable source) {
			// 169 slots, one per value returned by CellCodec.GetIndex; the first key seen in a bucket
			// wins, so later keys in the same bucket are dropped and the result keeps source order
			// within each bucket. Empty buckets stay 0 and are still passed to the new table, so
			// the result always holds 169 entries.
			ulong[] buckets = new ulong[169];
			// Iteration follows source order, so "first seen" means earliest in the source table.
			foreach (ulong value in source) {
				int bucket = (int)HandCells.CellCodec.GetIndex(value);
				// 0 marks an empty bucket, so a key whose value is 0 never claims one, and a later
				// key in the same bucket can still take it.
				if (buckets[bucket] == 0ul) {
					buckets[bucket] = value;
				}
			}
			return new KeyTable(buckets);
		}
		/// <summary>
		/// Drops every key that shares any set bit with mask. For example, with mask 0b0110, key
		/// 0b1000 stays and key 0b0010 is removed; a mask of 0 keeps every key.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable SubtractMask(ulong mask, KeyTable source) {
			return source - mask;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int ComputeIndex(string key) {
			if (key.Length < 2 || key.Length > 3) {
				return -1;
			}
			key = GetAlias(key);
			// Three-character names and two-character names with equal characters are parsed
			// unchanged. Any other two-character name gets "o" appended, so "AK", if GetAlias
			// leaves it as is, is parsed as "AKo".
			if (key.Length == 3) {
				return (int)ParseScript(key);
			}
			if (key[0] == key[1]) {
				return (int)ParseScript(key);
			}
			return (int)ParseScript(key + "o");
		}
		/// <summary>
		/// Follows the same steps as ComputeIndex except that the default suffix is "s", so an
		/// unaliased "AK" is parsed as "AKs".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int ComputeIndexAlt(string key) {
			if (key.Length < 2 || key.Length > 3) {
				return -1;
			}
			key = GetAlias(key);
			if (key.Length == 3) {
				return (int)ParseScript(key);
			}
			if (key[0] == key[1]) {
				return (int)ParseScript(key);
			}
			return (int)ParseScript(key + "s");
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable ExpandWildcard(string pattern) {
			string[] ranks = new string[13] {
				"A",
				"K",
				"Q",
				"J",
				"T",
				"9",
				"8",
				"7",
				"6",
				"5",
				"4",
				"3",
				"2"
			};
			string[] kickers = new string[8] {
				"K",
				"Q",
				"J",
				"T",
				"9",
				"8",
				"7",
				"6"
			};
			KeyTable result = new KeyTable();
			// Checked before pattern[1] is read, so a shorter string raises
			// ArgumentOutOfRangeException instead of an index error.
			if (pattern.Length != 2 && pattern.Length != 3) {
				throw new ArgumentOutOfRangeException("length");
			}
			char current = pattern[1];
			// Any second character other than '?', 'X' or 'x' matches no case, and an empty table
			// is returned.
			switch (current) {
			// For example, "A?" yields "AAo" plus "AK", "AQ" and so on down to "A2", which is 13
			// names. "A?s" skips the pair and yields 12 suited names.
			case '?':
				foreach (string rank in ranks) {
					string candidate = rank;
					current = pattern[0];
					// The rank equal to the first character forms the pair. It is added with an
					// "o" suffix unless a third character 's' or 'S' asks for suited names only.
					if (candidate == current.ToString()) {
						if (pattern.Length == 3 && pattern[2] != 's' && pattern[2] != 'S' || pattern.Length == 2) {
							result |= ParseCell(string.Format("{0}{1}o", pattern[0], rank));
						}
					} else {
						// With a third character, 'o', 's', 'O' or 'S' is passed through
						// unchanged, '*' adds both the "o" and "s" forms, and anything else adds
						// nothing for this rank.
						if (pattern.Length == 3) {
							current = pattern[2];
							switch (current) {
							case 'O':
							case 'S':
							case 'o':
							case 's':
								result |= ParseCell(string.Format("{0}{1}{2}", pattern[0], rank, pattern[2]));
								continue;
							case '*':
								result |= ParseCell(string.Format("{0}{1}o", pattern[0], rank));
								result |= ParseCell(string.Format("{0}{1}s", pattern[0], rank));
								continue;
							default:
								continue;
							}
						}
						// Only two-character patterns reach this line, because every
						// three-character branch above ends with continue; the bare two-character
						// name is used.
						result |= ParseCell(string.Format("{0}{1}", pattern[0], rank));
					}
				}
				break;
			case 'X':
			case 'x':
				// Kickers stop at 6, so "Tx" covers K through 6 only, and lower ranks are never
				// produced.
				foreach (string kicker in kickers) {
					if (pattern.Length == 3) {
						current = pattern[2];
						// A kicker equal to the first character is the pair. It gets "o" unless
						// the third character is 's' or 'S', and it never falls through to the
						// suffix switch.
						if (pattern[0] == kicker[0]) {
							if (current != 's' && current != 'S') {
								result |= ParseCell(string.Format("{0}{1}o", pattern[0], kicker));
							}
							continue;
						}
						switch (current) {
						case 'O':
						case 'S':
						case 'o':
						case 's':
							result |= ParseCell(string.Format("{0}{1}{2}", pattern[0], kicker, pattern[2]));
							continue;
						case '*':
							result |= ParseCell(string.Format("{0}{1}o", pattern[0], kicker));
							result |= ParseCell(string.Format("{0}{1}s", pattern[0], kicker));
							continue;
						default:
							continue;
						}
					}
					// In the two-character form the pair is added bare and every other kicker gets
					// "s". "Tx" gives "TKs", "TQs", "TJs", "TT", then "T9s" down to "T6s", which
					// is 8 names.
					if (pattern.Length == 2) {
						if (pattern[0] == kicker[0]) {
							result |= ParseCell(string.Format("{0}{1}", pattern[0], kicker));
						} else {
							result |= ParseCell(string.Format("{0}{1}s", pattern[0], kicker));
						}
					}
				}
				break;
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable ParseSpan(string from, string to) {
			HandCells.CellCodec.CellIndex fromFirst, fromSecond;
			if (from.Length == 3 && from[2] == '*') {
				fromFirst = GetScriptByName(string.Format("{0}{1}*", from[0], from[1]));
				fromSecond = GetScriptByName(string.Format("{0}*{1}", from[0], from[1]));
			} else {
				fromFirst = fromSecond = GetScriptByName(from);
			}
			HandCells.CellCodec.CellIndex toFirst, toSecond;
			if (to.Length == 3 && to[2] == '*') {
				toFirst = GetScriptByName(string.Format("{0}{1}*", to[0], to[1]));
				toSecond = GetScriptByName(string.Format("{0}*{1}", to[0], to[1]));
			} else {
				toFirst = toSecond = GetScriptByName(to);
			}
			// Whichever end has the larger second index supplies that index as the upper bound, so
			// the span covers both cells of each '*' end whichever order the ends are given in.
			if ((int)fromSecond > (int)toSecond) {
				return BetweenCells(toFirst, fromSecond);
			}
			return BetweenCells(fromFirst, toSecond);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable BetweenCells(HandCells.CellCodec.CellIndex first, HandCells.CellCodec.CellIndex last) {
			KeyTable result = new KeyTable();
			int start = (int)first;
			int end = (int)last;
			if (start > end) {
				for (int index = end; index <= start; index++) {
					result |= CellMasks[index];
				}
			} else {
				for (int index = start; index <= end; index++) {
					result |= CellMasks[index];
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable FromGroup(GeneralCategory group) {
			return new KeyTable(Groups[(int)group]);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable FromGroupRange(GeneralCategory first, GeneralCategory last) {
			KeyTable result = new KeyTable();
			int start = (int)first;
			int end = (int)last;
			if (start > end) {
				for (int index = end; index <= start; index++) {
					result |= Groups[index];
				}
			} else {
				for (int index = start; index <= end; index++) {
					result |= Groups[index];
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator |(KeyTable left, KeyTable right) {
			return left + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator |(KeyTable left, ulong[] right) {
			return left + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator |(ulong[] left, KeyTable right) {
			return left + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator |(KeyTable left, ulong right) {
			return left | new KeyTable(right);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(KeyTable left, KeyTable right) {
			KeyTable result = new KeyTable(left);
			foreach (ulong value in right) {
				if (!result.ContainsValue(value)) {
					result.codePoints.Add(value);
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(KeyTable left, ulong right) {
			return left + new KeyTable(right);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(ulong left, KeyTable right) {
			return new KeyTable(left) + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(KeyTable left, ulong[] right) {
			return left + new KeyTable(right);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(ulong[] left, KeyTable right) {
			return new KeyTable(left) + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(KeyTable left, List<ulong> right) {
			return left + new KeyTable(right);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator +(List<ulong> left, KeyTable right) {
			return new KeyTable(left) + right;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator &(KeyTable left, KeyTable right) {
			KeyTable result = new KeyTable();
			for (int index = 0; index < left.ValueCount(); index++) {
				if (right.ContainsValue(left.ValueAt(index))) {
					result.codePoints.Add(left.ValueAt(index));
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator &(KeyTable left, ulong[] right) {
			KeyTable result = new KeyTable();
			for (int index = 0; index < right.Length; index++) {
				if (left.ContainsValue(right[index])) {
					result.codePoints.Add(right[index]);
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator &(ulong[] left, KeyTable right) {
			KeyTable result = new KeyTable();
			for (int index = 0; index < left.Length; index++) {
				if (right.ContainsValue(left[index])) {
					result.codePoints.Add(left[index]);
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(KeyTable left, ulong mask) {
			KeyTable result = new KeyTable();
			foreach (ulong value in left) {
				if ((value & mask) == 0ul) {
					result += value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(KeyTable left, List<ulong> right) {
			KeyTable result = new KeyTable();
			foreach (ulong value in left) {
				if (!right.Contains(value)) {
					result |= value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(List<ulong> left, KeyTable right) {
			KeyTable result = new KeyTable();
			foreach (ulong value in left) {
				if (!right.ContainsValue(value)) {
					result |= value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(KeyTable left, KeyTable right) {
			KeyTable result = new KeyTable();
			foreach (ulong value in left) {
				if (!right.ContainsValue(value)) {
					result |= value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(KeyTable left, ulong[] right) {
			// Wraps the array in a table so the same ContainsValue test as the KeyTable overload
			// can be used.
			KeyTable result = new KeyTable();
			KeyTable excluded = new KeyTable(right);
			foreach (ulong value in left) {
				if (!excluded.ContainsValue(value)) {
					result |= value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator -(ulong[] left, KeyTable right) {
			KeyTable result = new KeyTable();
			foreach (ulong value in left) {
				if (!right.ContainsValue(value)) {
					result |= value;
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static KeyTable operator !(KeyTable set) {
			return GetUniverse() - set;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool operator ==(KeyTable left, KeyTable right) {
			if (left.ValueCount() != right.ValueCount()) {
				return false;
			}
			foreach (ulong value in left) {
				if (!right.ContainsValue(value)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Defined as the exact negation of ==, so the two operators always give opposite answers.
		/// </summary>
		public static bool operator !=(KeyTable left, KeyTable right) {
			return !(left == right);
		}
	}
}
