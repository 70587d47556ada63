/*
 * Orders port names for a sorted dictionary by removing "COM" from each name, passing the rest
 * through RightMin(8, '0'), then comparing with string.Compare.
 */
using System;
using System.Collections.Generic;

using MiroNix.globals.ExtensionMethods;

namespace MiroNix.modules.model.serial
{
	class PortComparer : IComparer<object>
	{
		public int Compare(object x, object y)
		{
			// Both casts throw InvalidCastException if a key is not a string.
			String a = format((string)x);
			String b = format((string)y);
			return string.Compare(a, b);
		}

		private string format(string h_String)
		{
			return h_String.Replace("COM", string.Empty).RightMin(8, '0');
		}
	}
}
