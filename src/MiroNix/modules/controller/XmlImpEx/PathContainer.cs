/*
 * Holds a directory path for importers as BasePath plus SubPath. The constructor starts from a
 * fixed base directory. Assigning Path clears BasePath so that the assigned value is used alone.
 */
using System;

using MiroNix.modules.controller.messages;
using MiroNix.modules.controller.XmlImpEx;

namespace MiroNix.modules.controller.XmlImpEx
{
	public abstract class PathContainer : ISapImporter
	{
		public String BasePath;
		public String Path
		{
			get
			{
				return this.BasePath + this.SubPath;
			}
			set
			{
				this.BasePath = String.Empty;
				this.SubPath = value;
			}
		}
		public String SubPath
		{
			get;
			set;
		}

		public PathContainer(String h_SubPath)
		{
			this.BasePath = @"D:\Belvotor\Projekt\enet.mes\enet.Mes\SapImportTest\MIP\GLUE\";
			this.SubPath = h_SubPath;
		}

		public abstract void startImport();
	}
}
