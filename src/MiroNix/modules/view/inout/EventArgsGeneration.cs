/*
 * Base event data that gives each instance a fresh generation number from a GenerationSource when
 * it is built. It also carries the echo and distribution flags.
 */
using System;

// ReSharper disable once CheckNamespace
namespace MiroNix.modules.view.inout
{
	public class EventArgsGeneration : EventArgs
	{
		#region Fields

		private GenerationIndex st_GenerationIndex;
		public bool WasDistributed;

		#endregion

		#region Ctor

		public EventArgsGeneration(GenerationSource h_GenerationSource)
		{
			AllowEcho = true;
			WasDistributed = false;
			// Every construction advances the shared source's counter, so args built from one
			// source get distinct indices until the counter wraps.
			st_GenerationIndex = h_GenerationSource.createNewGeneration();
		}

		public EventArgsGeneration(GenerationSource h_GenerationSource, bool b_Echo)
			: this(h_GenerationSource)
		{
			AllowEcho = b_Echo;
		}

		#endregion

		#region Properties

		public bool AllowEcho { get; set; }

		public GenerationIndex GenIndex
		{
			get { return st_GenerationIndex; }
		}

		#endregion
	}
}
