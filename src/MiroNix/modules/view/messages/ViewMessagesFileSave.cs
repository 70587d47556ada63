/*
 * Asks the user for a save path through one reusable SaveFileDialog that offers text files or all
 * files.
 */
using System.Windows.Forms;

namespace MiroNix.modules.view.messages
{
	internal class ViewMessagesFileSave : IFilePathSource
	{
		private SaveFileDialog h_SaveFileDialog;

		public ViewMessagesFileSave()
		{
			h_SaveFileDialog = new SaveFileDialog();
			h_SaveFileDialog.Filter = "txt - Textfile|*.txt|Alle Dateien (*.*)|*.*";
		}

		public string getFilePath()
		{
			if (DialogResult.OK == h_SaveFileDialog.ShowDialog())
			{
				return h_SaveFileDialog.FileName;
			}
			else
			{
				// Any dialog result other than OK, such as Cancel, yields null.
				return null;
			}
		}
	}
}
