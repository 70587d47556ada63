/*
 * Exception for XML import and export that carries a category from ExTypeEnum and an optional
 * value, such as a node path or a file. Its message is built once in the constructor from the
 * category, the value and the inner exception's message; the three shorter constructors all
 * delegate to the full one.
 */
using System;

namespace MiroNix.modules.controller.XmlImpEx
{
	public class SapImpExpException : Exception
	{
		public enum ExTypeEnum : int
		{
			Unknown = 0,
			Container = 1,

			FileOpen = 2,
			XmlWrite = 3,
			DocElementCheck = 4,

			BoolParse = 5,
			DoubleEmpty = 6,
			DoubleParse = 7,
			IntEmpty = 8,
			IntParse = 9,
			DateTimeEmty = 10,
			DateTimeParse = 11,

			XmlNodeNotFound = 12,
			XmlNodeNotUnique = 13,
		}

		private ExTypeEnum e_ExType;
		public ExTypeEnum ExType
		{
			get
			{
				return this.e_ExType;
			}
		}

		protected Object h_Value;
		public Object Value
		{
			get
			{
				return this.h_Value;
			}
		}

		protected String h_Message;
		public override string Message
		{
			get
			{
				return this.h_Message;
			}
		}

		public SapImpExpException(ExTypeEnum ExceptionType)
			: this(ExceptionType, null, null)
		{
		}

		public SapImpExpException(ExTypeEnum ExceptionType, Exception innerException)
			: this(ExceptionType, innerException, null)
		{
		}

		public SapImpExpException(ExTypeEnum ExceptionType, object ExceptionValue)
			: this(ExceptionType, null, ExceptionValue)
		{
		}

		/// <summary>
		/// The base message stays empty because Message is overridden; for example, IntParse with
		/// the value "Root/Qty" gives "ExType: IntParse, Value: Root/Qty, innerException: ..."
		/// followed by the inner message.
		/// </summary>
		public SapImpExpException(ExTypeEnum ExceptionType, Exception innerException, object ExceptionValue)
			: base("", innerException)
		{
			this.e_ExType = ExceptionType;
			this.h_Value = ExceptionValue;

			this.h_Message = "ExType: " + this.e_ExType.ToString()				// not null
				+ (this.Value != null ? ", Value: " + this.Value.ToString() : "")
				+ (innerException != null ? ", innerException: " + innerException.Message : "");
		}
	}
}
