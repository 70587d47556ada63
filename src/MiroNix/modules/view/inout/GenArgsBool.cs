// ReSharper disable once CheckNamespace
namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// Generation-stamped event data carrying a bool; the value can still be set after
	/// construction.
	/// </summary>
	public class GenArgsBool : EventArgsGeneration
	{
		public GenArgsBool(bool Val, GenerationSource h_GenerationSource)
			: base(h_GenerationSource)
		{
			Value = Val;
		}
		#region Properties

		public bool Value { get; set; }

		#endregion
	}
}
