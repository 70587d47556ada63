/*
 * Generation-stamped event data carrying a selected key object and a map from keys to display
 * strings. Both can still be set after construction.
 */
using System.Collections.Generic;

namespace MiroNix.modules.view.inout
{
    public class GenArgsDict : EventArgsGeneration
    {
        public GenArgsDict(object h_Key, IDictionary<object, string> h_Items, GenerationSource h_GenerationSource)
            :base(h_GenerationSource)
        {
            Key = h_Key;
            // Keeps the caller's dictionary reference as is, so later changes made by the caller
            // remain visible here.
            Items = h_Items;
        }
        
        #region Properties

        public object Key { get; set; }

        public IDictionary<object, string> Items { get; set; }
        #endregion
    }
}
