/*
 * Provides a growable int list that doubles its backing array when full, a binary tree node with a
 * mark flag, a ushort key and left and right children, and a pair holding two such nodes; a static
 * node method maps an int through a switch to fixed results.
 */
using System;
using System.Reflection;

namespace App.Collections
{
	[DefaultMember("Item")]
	internal sealed class IntList
	{
		public int GetCount() {
			return count;
		}

		/// <summary>
		/// Only the backing array's bounds are checked, so an index at or above the count but below
		/// the capacity returns 0 instead of throwing.
		/// </summary>
		public int GetItem(int index) {
			return items[index];
		}

		public IntList() {
			items = new int[16];
		}

		/// <summary>
		/// Appends and returns the new element's index; the seventeenth add grows the array from 16
		/// to 32 slots.
		/// </summary>
		public int Add(int value) {
			int[] grown;
			if (count == items.Length) {
				grown = new int[count * 2];
				Array.Copy(items, 0, grown, 0, count);
				items = grown;
			}
			items[count] = value;
			int index;
			// The old count is kept as the returned index before the count is incremented.
			count = (index = count) + 1;
			return index;
		}

		/// <summary>
		/// Only the first count elements are copied, so the result's length equals the count and
		/// later adds don't change it.
		/// </summary>
		public int[] ToArray() {
			int[] result = new int[count];
			Array.Copy(items, 0, result, 0, count);
			return result;
		}

		private int[] items;

		private int count;
	}

	internal sealed class TreeNode
	{
		public TreeNode() {
		}

		/// <summary>
		/// Switches on the value minus a fixed offset; the listed cases each return a constant, and
		/// every other value falls through to the default.
		/// </summary>
		internal static int ComputeBucket(int value) {
			int code = value;
			switch (code - (~~~~-2087577045 ^ -2087576973)) {
			case 10:
				return ~unchecked(-(-(-(0))));
			case 6:
				return ~1214532900 ^ 1011542992 ^ -1159699964 ^ -825309963;
			case 7:
				return ~~unchecked(-(-1793021730 ^ 506304720 ^ -166882836)) ^ 2097193440;
			case 0:
				return ~unchecked(-~-(~-1565339117 ^ -876154574 ^ 1769218840));
			case 12:
				return ~unchecked(-(-(-~1136148312))) ^ 1136148314;
			case 1:
				return ~~(~-1908886063 ^ -1908886057);
			case 2:
				return unchecked(-(~~1235280383 ^ -1543750880 ^ -363013396));
			case 3:
				return unchecked(-(1255385733 ^ 2147092341)) ^ -2066806328 ^ 278108198 ^ 955821927 ^ -1718774943;
			case 9:
				return unchecked(-~~-(-~-(59)));
			default:
				return ~unchecked(-~~(1750938310 ^ -1366851611)) ^ 958771933;
			}
		}

		internal bool IsMarked;

		internal ushort Key;

		internal TreeNode Left;

		internal TreeNode Right;
	}

	internal sealed class NodePair
	{
		public NodePair() {
		}

		internal TreeNode First;

		internal TreeNode Second;
	}
}
