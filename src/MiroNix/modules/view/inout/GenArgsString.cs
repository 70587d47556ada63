// ReSharper disable once CheckNamespace
namespace MiroNix.modules.view.inout
{
    /// <summary>
    /// Generation-stamped event data carrying a string; with only this constructor, AllowEcho
    /// always starts true.
    /// </summary>
    public class GenArgsString : EventArgsGeneration
    {
        public GenArgsString(string Val, GenerationSource h_GenerationSource)
            : base(h_GenerationSource)
        {
            Value = Val;
        }

        #region Properties

        public string Value { get; set; }

        #endregion
    }
}
