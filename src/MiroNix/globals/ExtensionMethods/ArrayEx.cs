/*
 * Array helpers for appending one item into a new, longer array, overwriting the last element in
 * place, and joining several arrays in argument order.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace MiroNix.globals.ExtensionMethods
{
	public static class ArrayEx
	{
		public static T[] Concat<T>(this T[] ar_Array, T Item)
		{
			T[] ar_Result = new T[ar_Array.Length+1];
			ar_Array.CopyTo(ar_Result, 0);
			
			ar_Result[ar_Array.Length] = Item;
			
			return ar_Result;
		}
		
		public static T[] SetLast<T>(this T[] ar_Array, T Item)
		{
			// Changes and returns the same array; an empty array throws IndexOutOfRangeException.
			ar_Array[ar_Array.Length-1] = Item;
			return ar_Array;
		}
		
		public static T[] ConcatArrays<T>(params T[][] list)
		{
			// Lengths are summed first so one allocation fits all, e.g. lengths 2 and 3 give 5,
			// and the second array is copied at offset 2.
			var result = new T[list.Sum (a => a.Length)];
			int offset = 0;
			for (int x = 0; x < list.Length; x++)
			{
				list[x].CopyTo(result, offset);
				offset += list[x].Length;
			}
			return result;
		}
	}
}
