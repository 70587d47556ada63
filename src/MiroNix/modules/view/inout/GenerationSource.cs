/*
 * Issues GenerationIndex values from a counter guarded by a lock. createNewGeneration increments
 * it, and NewestGeneration reads it under the same lock.
 */
using System;
namespace MiroNix.modules.view.inout
{
    public class GenerationSource
    {
        private int i_NewestGeneration;
        private Object h_Locker;

        public GenerationSource()
        {
            h_Locker = new Object();
            i_NewestGeneration = 0;
        }

        public GenerationIndex createNewGeneration()
        {
            int i_NewestGenerationCopy;
            lock (h_Locker)
            {
                // At Int32.MaxValue the counter wraps to 0 instead of overflowing; the first
                // number issued is 1, so 0 appears only after a wrap.
                if (i_NewestGeneration < Int32.MaxValue)
                {
                    i_NewestGeneration++;
                }
                else
                {
                    i_NewestGeneration = 0;
                }

                // The value is copied inside the lock so the returned index matches this increment
                // even if another thread increments right afterwards.
                i_NewestGenerationCopy = i_NewestGeneration;
            }

            return new GenerationIndex(i_NewestGenerationCopy, this);
        }

        public int NewestGeneration
        {
            get { 
                lock (h_Locker) {
					return i_NewestGeneration;
				}
			}
        }
    }
}
