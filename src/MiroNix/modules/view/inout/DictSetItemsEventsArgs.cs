/*
 * Event data pairing a set of key-to-value items with an initially selected key.
 */
using System;
using System.Collections.Generic;

namespace MiroNix.modules.view.inout
{
	public class DictSetItemsEventsArgs<TKey, TValue> : EventArgs
        where TKey : IEquatable<TKey>
    {
		#region Fields

		public Dictionary<TKey, TValue> h_Dictionary;
        public TKey SelectedValue;

		#endregion

		#region Ctor

		public DictSetItemsEventsArgs(IDictionary<TKey, TValue> h_Items, TKey InitValue)
		{
			// Copies the items into a new Dictionary, so later changes to the caller's collection
			// do not show up here.
			h_Dictionary = new Dictionary<TKey, TValue>(h_Items);
			SelectedValue = InitValue;
		}

		#endregion
	}
}
