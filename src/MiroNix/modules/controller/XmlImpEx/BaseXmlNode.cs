/*
 * Maps an XML document or element to a typed object in both directions. import loads a file,
 * checks the root element name against ElementName and calls postImport, where a derived class
 * reads its fields with the get helpers. export builds a new document rooted at ElementName and
 * calls preExport, where the set helpers append child elements. Nested objects reuse the same
 * pattern through getItem, getItems and setItems, which bind a child instance to an existing node
 * instead of a file. Every lookup is an XPath relative to the current root node, and failures
 * become SapImpExpException carrying the node's absolute path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using System.Xml;

using System.Xml.XPath;
using System.Xml.Xsl;

using MiroNix.modules.controller.XmlImpEx;

using MiroNix.modules.controller.messages;

namespace MiroNix.modules.controller.XmlImpEx
{
	public class BaseXmlNode
	{
		/// <summary>
		/// Element that all get and set helpers work relative to; set by import, export or
		/// createChildBaseNode, and null until one of them runs.
		/// </summary>
		private XmlNode h_RootXmlNode;
		/// <summary>
		/// Node of the last successful single lookup; used only to name the failing node's path in
		/// empty or parse errors raised after getXmlNode.
		/// </summary>
		private XmlNode h_LastXmlNode;

		/// <summary>
		/// Formats shared by every instance for reading and writing dates, times and true booleans,
		/// so changing them affects all nodes at once.
		/// </summary>
		public static String GlobalDateFormat { get; set; }
		public static String GlobalTimeFormat { get; set; }
		public static String GlobalBoolString { get; set; }

		static BaseXmlNode()
		{
			GlobalDateFormat = "yyyyMMdd";
			GlobalTimeFormat = "HHmmss";
			GlobalBoolString = "X";
		}

		/// <summary>
		/// Creation time of the last imported file; stays DateTime.MinValue for nodes bound to a
		/// child element and when loading fails.
		/// </summary>
		public DateTime IMPORT_FILE_DATE_TIME { get; set; }

		protected virtual String
		ElementName
		{
			get
			{
				throw new NotImplementedException("The property-get-func of \"ElementName\" has to be overridden in \"BaseUpdate\"-derived classes to export xml-Files and in DocumentElement-äquivalent-classes for xml-import functionality!");
			}
		}

		public BaseXmlNode()
		{
			this.IMPORT_FILE_DATE_TIME = new DateTime();
		}

		/// <summary>
		/// Builds a readable location for error messages by walking up to the document node, adding
		/// a 1-based index only where the parent has more than one child of the same name. For the
		/// second Item under Root the result is "#document/Root/Item[2]", because the document
		/// node's own name ends the walk.
		/// </summary>
		private static String getAbsXPath(XmlNode h_XmlNode)
		{
			StringBuilder h_AbsXPath = new StringBuilder();

			while (h_XmlNode.ParentNode != null)
			{
				if (h_XmlNode.ParentNode.SelectNodes("./" + h_XmlNode.Name).Count > 1)
				{
					// Counts earlier siblings of the same name, so the first one gets index 1,
					// matching XPath's 1-based positions.
					Int32 i_Index = h_XmlNode.SelectNodes("./preceding-sibling::" + h_XmlNode.Name).Count + 1;
					h_AbsXPath.Insert(0, "]");
					h_AbsXPath.Insert(0, i_Index);
					h_AbsXPath.Insert(0, "[");
				}
				h_AbsXPath.Insert(0, h_XmlNode.Name);
				h_AbsXPath.Insert(0, "/");

				h_XmlNode = h_XmlNode.ParentNode;
			}

			h_AbsXPath.Insert(0, h_XmlNode.Name);

			return h_AbsXPath.ToString();
		}

		public virtual void import(String h_FilePath)
		{
			XmlDocument h_XmlDocument = new XmlDocument();
			// A null resolver keeps XmlDocument from fetching external resources, such as DTDs,
			// that the file refers to.
			h_XmlDocument.XmlResolver = null;

			try
			{
				FileInfo h_FileInfo = new FileInfo(h_FilePath);
				h_FileInfo.Refresh();

				using (FileStream h_FileStream = new FileStream(h_FilePath, FileMode.Open, FileAccess.Read))
				{
					// Resetting first means a file that fails to load leaves the default time; the
					// creation time is taken only after Load succeeds.
					this.IMPORT_FILE_DATE_TIME = new DateTime();
					h_XmlDocument.Load(h_FileStream);
					this.IMPORT_FILE_DATE_TIME = h_FileInfo.CreationTime;
				}
			}
			catch (Exception ex)
			{
				// Any open or parse error, including malformed XML, is reported as FileOpen with
				// the original exception inside.
				throw new SapImpExpException(SapImpExpException.ExTypeEnum.FileOpen, ex);
			}

			this.h_RootXmlNode = h_XmlDocument.DocumentElement;

			// A file with the wrong root element is rejected before postImport runs, so a derived
			// class never reads fields from a document of another type.
			if (this.h_RootXmlNode.Name != this.ElementName)
			{
				throw new SapImpExpException(SapImpExpException.ExTypeEnum.DocElementCheck, String.Format("The XmlDocument.DocumentElement.Name \"{0}\" doesn't match with the ElementName-property \"{1}\"!", h_RootXmlNode.Name, this.ElementName));
			}
			this.postImport();
		}

		/// <summary>
		/// Binds to an existing element found by getItem or getItems; unlike the file import, the
		/// element name is not checked here.
		/// </summary>
		private void import(XmlNode h_XmlNode)
		{
			this.h_RootXmlNode = h_XmlNode;
			this.postImport();
		}

		public void export(String h_FilePath, Boolean b_Override = false)
		{
			XmlDocument h_XmlDocument = new XmlDocument();
			// Starts a new document whose only element is the root named ElementName; preExport
			// then appends the fields under it.
			h_XmlDocument.LoadXml(String.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><{0}></{0}>", this.ElementName));

			this.h_RootXmlNode = h_XmlDocument.DocumentElement;

			this.preExport();

			// CreateNew makes the save fail if the file already exists, which surfaces as an
			// XmlWrite error; Create overwrites the file.
			FileMode e_Mode = b_Override ? FileMode.Create : FileMode.CreateNew; 

			try
			{
				FileInfo h_FileInfo = new FileInfo(h_FilePath);
				using (FileStream h_FileStream = new FileStream(h_FilePath, e_Mode))
				{
					h_XmlDocument.Save(h_FileStream);
				}

				// All three timestamps are set to one moment after the save, so importers reading
				// CreationTime see the export time even when an existing file was overwritten.
				DateTime dateTime = DateTime.Now;
				h_FileInfo.CreationTime = dateTime;
				h_FileInfo.LastWriteTime = dateTime;
				h_FileInfo.LastAccessTime = dateTime;
			}
			catch (Exception ex)
			{
				throw new SapImpExpException(SapImpExpException.ExTypeEnum.XmlWrite, ex);
			}
		}

		/// <summary>
		/// Used by setItems: appends a new element named by this item's ElementName under the
		/// parent's root, then lets the item fill it through preExport.
		/// </summary>
		private void export(XmlNode h_XmlNode)
		{
			XmlElement h_XmlElement = h_XmlNode.OwnerDocument.CreateElement(this.ElementName);
			this.h_RootXmlNode = h_XmlElement;
			h_XmlNode.AppendChild(h_XmlElement);

			this.preExport();
		}

		/// <summary>
		/// Returns a plain BaseXmlNode whose root is a new child element of this node's root, so
		/// values set on it end up nested one level deeper.
		/// </summary>
		protected BaseXmlNode createChildBaseNode(String h_Name)
		{
			BaseXmlNode h_BaseUpdate = new BaseXmlNode();
			h_BaseUpdate.h_RootXmlNode = h_RootXmlNode.OwnerDocument.CreateElement(h_Name);
			h_RootXmlNode.AppendChild(h_BaseUpdate.h_RootXmlNode);

			return h_BaseUpdate;
		}


		/// <summary>
		/// Writes one child element with text content, left-padding the value to i_MinWith; for
		/// example, setInt("Qty", 42, 5) writes 00042. Strings that are already at least that long
		/// are kept unchanged.
		/// </summary>
		protected void setString(String h_Name, String h_Value, Int32 i_MinWith = 0, Char c_PaddingChar = '0')
		{
			if (h_Value != null)
			{
				h_Value = h_Value.PadLeft(i_MinWith, c_PaddingChar);
			}

			XmlDocument h_XmlDocument = h_RootXmlNode.OwnerDocument;
			XmlElement h_XmlElement = h_XmlDocument.CreateElement(h_Name);
			XmlText h_XmlText = h_XmlDocument.CreateTextNode(h_Value);

			h_RootXmlNode.AppendChild(h_XmlElement);
			// LastChild is the element just appended, so the text lands inside it.
			h_RootXmlNode.LastChild.AppendChild(h_XmlText);
		}

		/// <summary>
		/// True writes GlobalBoolString and false writes an empty element, which getBool reads back
		/// as false.
		/// </summary>
		protected void setBool(String h_Name, Boolean b_Value)
		{
			String h_Value = b_Value ? GlobalBoolString : "";
			this.setString(h_Name, h_Value, 0, '0');
		}

		protected void setDate(String h_Name, DateTime st_Date)
		{
			this.setString(h_Name, st_Date.ToString(GlobalDateFormat, CultureInfo.InvariantCulture), 0, '0');
		}

		protected void setTime(String h_Name, DateTime st_Time)
		{
			this.setString(h_Name, st_Time.ToString(GlobalTimeFormat, CultureInfo.InvariantCulture), 0, '0');
		}

		protected void setInt(String h_Name, Int32 i_Value, Int32 i_MinWith = 0)
		{
			this.setString(h_Name, i_Value.ToString(), i_MinWith, '0');
		}

		/// <summary>
		/// The invariant culture keeps the decimal separator a dot regardless of machine settings,
		/// matching getDouble's parsing.
		/// </summary>
		protected void setDouble(String h_Name, Double d_Value)
		{
			this.setString(h_Name, d_Value.ToString(CultureInfo.InvariantCulture.NumberFormat), 0, '0');
		}

		/// <summary>
		/// Central lookup for every getter. Zero matches give null when optional and
		/// XmlNodeNotFound otherwise. Exactly one match is returned and remembered. More than one
		/// match raises XmlNodeNotUnique with the first match's path.
		/// </summary>
		private XmlNode getXmlNode(String h_XPath, Boolean b_Optional)
		{
			XmlNodeList h_XmlNodeList = h_RootXmlNode.SelectNodes(h_XPath);

			switch (h_XmlNodeList.Count)
			{
				case 0:
					if (b_Optional)
					{
						return null;
					}
					else
					{
						throw new SapImpExpException(SapImpExpException.ExTypeEnum.XmlNodeNotFound, "RootNode: " + BaseXmlNode.getAbsXPath(h_RootXmlNode) + ", SearchNode: " + h_XPath);
					}

				case 1:
					this.h_LastXmlNode = h_XmlNodeList[0];
					return this.h_LastXmlNode;
				default:
					throw new SapImpExpException(SapImpExpException.ExTypeEnum.XmlNodeNotUnique, BaseXmlNode.getAbsXPath(h_XmlNodeList[0]));
			}
		}

		/// <summary>
		/// Returns the trimmed inner text, so surrounding whitespace is ignored; it returns null
		/// only when the node is optional and missing, which the typed getters use as the absent
		/// signal.
		/// </summary>
		protected String getString(String h_XPath, Boolean b_Optional = false)
		{
			XmlNode h_XmlNode = this.getXmlNode(h_XPath, b_Optional);
			if (h_XmlNode != null)
			{
				return h_XmlNode.InnerText.Trim();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Only an empty value or GlobalBoolString is accepted, and a missing optional node also
		/// yields false, so missing and false cannot be told apart. Any other text, such as "Y"
		/// under the default setting, raises BoolParse.
		/// </summary>
		protected Boolean getBool (String h_XPath, Boolean b_Optional = false)
		{
			String h_Value = this.getString(h_XPath, b_Optional);
			if (h_Value != null)
			{
				switch (h_Value)
				{
					case "":
						return false;

					default: 
						if (h_Value == GlobalBoolString)
						{
							return true;
						}
						else
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.BoolParse, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Missing optional nodes and empty optional values both yield 0; an empty required value
		/// raises IntEmpty and unparsable text raises IntParse, each carrying the node's path.
		/// </summary>
		protected Int32 getInt(String h_XPath, Boolean b_Optional = false)
		{
			String h_Value = this.getString(h_XPath, b_Optional);

			if (h_Value != null)
			{
				switch (h_Value)
				{
					case "":
						if (b_Optional)
						{
							return 0;
						}
						else
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.IntEmpty, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}

					default:
						try
						{
							return Int32.Parse(h_Value, CultureInfo.InvariantCulture.NumberFormat);
						}
						catch (Exception ex)
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.IntParse, ex, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Same rules as getInt, but absent optional values come back as NaN so they stay
		/// distinguishable from 0 and map to SQL NULL through BaseDbNode.
		/// </summary>
		protected Double getDouble(String h_XPath, Boolean b_Optional = false)
		{
			String h_Value = this.getString(h_XPath, b_Optional);

			if (h_Value != null)
			{
				switch (h_Value)
				{
					case "":
						if (b_Optional)
						{
							return Double.NaN;
						}
						else
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.DoubleEmpty, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}

					default:
						try
						{
							return Double.Parse(h_Value, CultureInfo.InvariantCulture.NumberFormat);
						}
						catch (Exception ex)
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.DoubleParse, ex, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}
				}
			}
			else
			{
				return Double.NaN;
			}
		}

		/// <summary>
		/// Combines a date field and a time field: year, month and day come from the date value,
		/// and hour, minute and second come from the time value. A null XPath or an absent optional
		/// field contributes DateTime(0), which means year 1, month 1, day 1 or midnight.
		/// </summary>
		protected DateTime getDatePlusTime(String h_DateXPath, String h_TimeXPath, Boolean b_Optional = false)
		{
			DateTime h_Date = h_DateXPath != null ? this.getDateTime(h_DateXPath, GlobalDateFormat, b_Optional) : new DateTime(0);
			DateTime h_Time = h_TimeXPath != null ? this.getDateTime(h_TimeXPath, GlobalTimeFormat, b_Optional) : new DateTime(0);

			return new DateTime(h_Date.Year, h_Date.Month, h_Date.Day, h_Time.Hour, h_Time.Minute, h_Time.Second);
		}

		/// <summary>
		/// Parses with an exact format, so with HHmmss the text "143005" gives a time of 14:30:05
		/// while "14:30:05" raises DateTimeParse; absent optional values return DateTime(0).
		/// </summary>
		protected DateTime getDateTime(String h_XPath, String h_Format, Boolean b_Optional = false)
		{
			String h_Value = this.getString(h_XPath, b_Optional);

			if (h_Value != null)
			{
				switch (h_Value)
				{
					case "":
						if (b_Optional)
						{
							return new DateTime(0);
						}
						else
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.DateTimeEmty, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}

					default:
						try
						{
							return DateTime.ParseExact(h_Value, h_Format, CultureInfo.InvariantCulture);
						}
						catch (Exception ex)
						{
							throw new SapImpExpException(SapImpExpException.ExTypeEnum.DateTimeParse, ex, BaseXmlNode.getAbsXPath(this.h_LastXmlNode));
						}
				}
			}
			else
			{
				return new DateTime(0);
			}
		}

		/// <summary>
		/// Reads one child object: the matched node is bound to a new T, whose postImport reads its
		/// fields; returns null when an optional node is missing.
		/// </summary>
		protected T getItem<T> (String h_XPath, Boolean b_Optional = false) where T : BaseXmlNode, new()
		{
			XmlNode h_XmlNode = this.getXmlNode(h_XPath, b_Optional);

			if (h_XmlNode != null)
			{
				T h_T = new T();
				h_T.import(h_XmlNode);
				return h_T;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Exports each item as a child element of this node's root in list order; a null list
		/// writes nothing.
		/// </summary>
		public void setItems<T>(List<T> h_Items) where T : BaseXmlNode, new()
		{
			if (h_Items != null)
			{
				foreach (T h_BaseUpdate in h_Items)
				{
					h_BaseUpdate.export(this.h_RootXmlNode);
				}
			}
		}

		/// <summary>
		/// Unlike the single getters, any number of matches is allowed here: zero matches give an
		/// empty list, and document order is kept.
		/// </summary>
		protected List<T> getItems<T>(String h_XPath) where T : BaseXmlNode, new()
		{
			List<T> h_Items = new List<T>();
			XmlNodeList h_XmlNodeList = this.h_RootXmlNode.SelectNodes(h_XPath);

			for (Int32 i = 0; i < h_XmlNodeList.Count; i++)
			{
				XmlNode h_XmlNode = h_XmlNodeList[i];
				T h_Item = new T();
				h_Item.import(h_XmlNode);
				h_Items.Add(h_Item);
			}

			return h_Items;
		}

		/// <summary>
		/// Derived classes read their fields here with the get helpers; both import overloads call
		/// it after the root node is set.
		/// </summary>
		protected virtual void postImport()
		{
			throw new NotImplementedException("The Funktion \"postImport\" has to be overridden in the \"BaseUpdate\"-derived class to import xml-Files!");
		}

		/// <summary>
		/// Derived classes write their fields here with the set helpers; both export overloads call
		/// it after the root element exists.
		/// </summary>
		protected virtual void preExport()
		{
			throw new NotImplementedException("The Funktion \"preExport\" has to be overridden in the \"BaseUpdate\"-derived class to export xml-Files!");
		}

	}
}
