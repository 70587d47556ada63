/*
 * Extends BaseXmlNode with helpers that turn its absent-value markers (null or empty strings, NaN
 * doubles) into DBNull.Value for SQL parameters, plus database-update hooks that throw unless a
 * derived class overrides them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MiroNix.modules.controller.XmlImpEx;

namespace MiroNix.modules.controller.XmlImpEx
{
	public class BaseDbNode : BaseXmlNode
	{
		public static Object getDBNullOrNonEmptyString(String h_String)
		{
			return (h_String != null && h_String != "") ? (Object)h_String : DBNull.Value;
		}
		/// <summary>
		/// getDouble returns NaN for an absent optional value, so such fields are written as SQL
		/// NULL.
		/// </summary>
		public static Object getDBNullOrDouble(Double d_Value)
		{
			return Double.IsNaN(d_Value) ? DBNull.Value : (Object)d_Value;
		}

		protected virtual List<SqlCommand> getUpdateToDbCmds()
		{
			throw new NotImplementedException("override the getUpdateToDbCmds function for \"to database updates\"");
		}

		protected virtual void updateToDbCore()
		{
			throw new NotImplementedException("override the \"updateToDbCore()\" function for \"to database updates\"");
		}
	}
}
