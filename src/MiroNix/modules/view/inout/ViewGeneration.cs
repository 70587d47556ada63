/*
 * Abstract base for views of generation-stamped values. setValue records the incoming generation
 * index and then hands the args to the subclass, while subclasses report user input through
 * raiseValueChanged. Args a view creates take their source from the last index it received.
 */
using System;

namespace MiroNix.modules.view.inout
{
    public abstract class ViewGeneration<T> : IViewGeneration<T> where T : EventArgsGeneration
    {
        private GenerationIndex st_LastGenerationIndex;

        #region Ctor

        public ViewGeneration()
        {
            st_LastGenerationIndex = GenerationIndex.Old;
        }

        #endregion

        #region IViewGeneration

        public void setValue(object sender, T e)
        {
            // Recorded before setNewValue so GenSource already reflects this update; before the
            // first call it is GenerationIndex.Old.
            st_LastGenerationIndex = e.GenIndex;
            setNewValue(sender, e);
        }

		protected abstract void setNewValue(object sender, T e);

        #endregion

        #region Events

        public event EventHandler<T> valueChanged;


        protected void raiseValueChanged(object sender, T e)
        {
            if (null != valueChanged)
            {
                valueChanged(sender, e);
            }
        }

		#endregion

		protected virtual GenerationSource GenSource
		{
			get { return st_LastGenerationIndex.GenSource; }
		}

	}
}
