/*
 * Generation-stamped event data carrying a double and an optional format string. One constructor
 * variant also sets the echo flag.
 */
namespace MiroNix.modules.view.inout
{
	public class GenArgsDouble : EventArgsGeneration
	{
		#region Ctor

        public GenArgsDouble(double Val, GenerationSource h_GenerationSource)
			: base(h_GenerationSource)
		{
			Value = Val;
		}
        public GenArgsDouble(double Val, GenerationSource h_GenerationSource, bool Echo)
			: base(h_GenerationSource, Echo)
		{
			Value = Val;
		}

		/// <summary>
		/// Returns this so the formatter can be chained onto construction; if this is never called,
		/// Formatter stays null.
		/// </summary>
		public GenArgsDouble setFormatter(string h_Formatter)
		{
			Formatter = h_Formatter;
			return this;
		}
		#endregion

		#region Fields

		public double Value { get; set; }
		public string Formatter { get; set; }

		#endregion

	}
}
