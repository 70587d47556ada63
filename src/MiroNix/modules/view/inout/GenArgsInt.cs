// ReSharper disable once CheckNamespace
namespace MiroNix.modules.view.inout
{
	public class GenArgsInt : EventArgsGeneration
	{
		public GenArgsInt(int Val, GenerationSource h_GenerationSource)
			: base(h_GenerationSource)
		{
			Value = Val;
		}
		/// <summary>
		/// Same as the two-argument form, but passes the echo flag to the base class, which sets
		/// AllowEcho after the generation is drawn.
		/// </summary>
		public GenArgsInt(int Val, GenerationSource h_GenerationSource, bool Echo)
			: base(h_GenerationSource, Echo)
		{
			Value = Val;
		}
		#region Properties

		public int Value { get; set; }

		#endregion
	}
}
