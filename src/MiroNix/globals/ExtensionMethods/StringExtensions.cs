/*
 * String helpers for left padding to a minimum length and for joining with a separator only when
 * the left side is non-empty.
 */
namespace MiroNix.globals.ExtensionMethods
{
	public static class StringExtensions
	{
		public static string RightMin(this string value, int length, char FillChar)
        {
            if (value.Length == length)
            {
                return value;
            }
            else if (value.Length > length)
            {
                return value;
            }
            else
            {
                // For example, "42" with length 5 and fill '0' gives "00042"; strings at or over
                // the length come back unchanged.
                return new string(FillChar, length - value.Length) + value;
            }
        }
        
        public static string ConcatSeparated(this string value, string Admission, string Separator)
        {
        	return value.Length > 0 ?
        		value + Separator + Admission
        		: Admission;
        }
	}
}
