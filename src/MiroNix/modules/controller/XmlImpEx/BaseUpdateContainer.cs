/*
 * Imports every *.xml file in the container's directory into one T per file, collecting failures
 * instead of stopping at the first one. Errors from one file go into a per-file container that
 * carries the FileInfo as its value. That container is then added to a directory-level container,
 * which is thrown at the end if anything failed.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MiroNix.modules.controller.messages;

using System.Timers;
using MiroNix.modules.controller.threadmanager;


namespace MiroNix.modules.controller.XmlImpEx
{
	public abstract class BaseUpdateContainer<T> : PathContainer where T : BaseXmlNode, new()
	{
		public List<T> Items;

		public BaseUpdateContainer(String h_SubPath)
			: base(h_SubPath)
		{
			this.Items = new List<T>();
		}

		/// <summary>
		/// Items is not cleared here, so repeated calls append to what earlier calls read.
		/// </summary>
		public override void startImport()
		{
			SapImpExpExContainer h_SapImpExpExContainer = new SapImpExpExContainer(this.Path);

			try
			{
				DirectoryInfo h_DirectoryInfo = new DirectoryInfo(this.Path);
				foreach (FileInfo h_FileInfo in h_DirectoryInfo.GetFiles("*.xml"))
				{
					try
					{
						SapImpExpExContainer h_SapImpExpExContainer_file = new SapImpExpExContainer(h_FileInfo);
						try
						{
							T h_T = new T();
							h_T.import(h_FileInfo.FullName);
							this.Items.Add(h_T);
						}
						catch (Exception ex)
						{
							h_SapImpExpExContainer_file.Add(ex);
						}
						// Throws the per-file container only if this file failed; the outer catch
						// then adds it to the directory container, so its lines appear one indent
						// level deeper.
						h_SapImpExpExContainer_file.throwIfExOccurred();
					}
					catch (Exception ex)
					{
						h_SapImpExpExContainer.Add(ex);
					}
				}
			}
			catch (Exception ex)
			{
				h_SapImpExpExContainer.Add(ex);
			}

			// The collected errors reach the caller; the files that were read stay in Items.
			h_SapImpExpExContainer.throwIfExOccurred();
		}
	}
}
