using System;
using System.Windows.Forms;

namespace MiroNix.globals.ExtensionMethods
{

	/// <summary>
	/// Methods for <see cref="Control"/> class.
	/// </summary>
	public static class ControlExtensions
	{
		/// <summary>
		/// Executes the specified delegate, on the thread that owns the control's
		/// underlying window handle, with the specified list of arguments.
		/// As it executes asynchronously it will not rise an exception if the window handle is already
		/// disposed of.
		/// </summary>
		/// <param name="value">The control to maintain.</param>
		/// <param name="method">A delegate to a method that takes parameters of the same number and type that are contained in args.</param>
		public static IAsyncResult BeginInvokeSave(this Control value, Delegate method)
		{
			// BeginInvoke throws InvalidOperationException when the control has no window handle.
			// In that case null is returned and the delegate never runs.
			try
			{
				return value.BeginInvoke(method);
			}
			catch(InvalidOperationException e)
			{
				// Callers must allow for a null result rather than waiting on it.
				return null;
			}
		}
		
		/// <summary>
		/// Executes the specified delegate, on the thread that owns the control's
		/// underlying window handle, with the specified list of arguments.
		/// As it executes asynchronously it will not rise an exception if the window handle is already
		/// disposed of.
		/// </summary>
		/// <param name="value">The control to maintain.</param>
		/// <param name="method">A delegate to a method that takes parameters of the same number and type that are contained in args.</param>
		/// <param name="args">An array of objects to pass as arguments to the specified method.</param>
		public static IAsyncResult BeginInvokeSave(this Control value, Delegate method, params object[] args)
		{
			// Same as the overload above, but the arguments are forwarded to the delegate.
			try
			{
				return value.BeginInvoke(method, args);
			}
			catch(InvalidOperationException e)
			{
				// A null return means the call was not queued.
				return null;
			}
		}
	}
}
