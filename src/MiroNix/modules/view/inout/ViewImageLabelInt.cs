/*
 * Shows an int as one of several images on a Label, choosing the image at the array position equal
 * to the value. It only displays values and never raises valueChanged.
 */
using System;
using System.Windows.Forms;
using MiroNix.globals.ExtensionMethods;
using System.Drawing;

namespace MiroNix.modules.view.inout
{
	public class ViewImageLabelInt : ViewGeneration<GenArgsInt>, IViewInt
	{
		#region Fields

		Control h_Invoker;
		Label h_Control;
		Image[] mImages;
		#endregion

		#region Ctor
		public ViewImageLabelInt(Label h_Vw, params Image[] images)
			: base()
		{
			h_Control = h_Vw;
			mImages = images;
		}

		/// <summary>
		/// Optional; once set, updates are marshalled through this control instead of the label.
		/// Returns this for chaining.
		/// </summary>
		public ViewImageLabelInt setInvoker(Control invoker)
		{
			h_Invoker = invoker;
			return this;
		}

		#endregion

		#region Overrides of ViewGeneration<GenArgsInt>

		protected override void setNewValue(object sender, GenArgsInt e)
		{
			if (h_Invoker != null)
			{
				h_Invoker.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
			}
			else
			{
				h_Control.BeginInvokeSave(new Action<object, int>(setValueSync), sender, e.Value);
			}
		}

		//Diese Methode läuft im Besitzer Thread
		private void setValueSync(object sender, int Value)
		{
			// Out-of-range values, such as 3 or -1 with three images, leave the current image
			// unchanged.
			if (Value >= 0 && Value < mImages.Length)
			{
				h_Control.Image = mImages[Value];
			}
		}

		#endregion
	}
}
