/*
 * Carries one selected key of an equatable type as event data, held in a public field that the
 * constructor sets.
 */
using System;

// ReSharper disable once CheckNamespace
namespace MiroNix.modules.view.inout
{
    public class DictSelectedEventsArgs<TKey> : EventArgs where TKey : IEquatable<TKey>
    {
        public TKey SelectedValue;

        public DictSelectedEventsArgs(TKey h_SelectedValue)
        {
            SelectedValue = h_SelectedValue;
        }
    }
}
