/*
 * Declares a parameterless void delegate type for thread exit functions.
 */
namespace MiroNix.modules.controller.threadmanager
{
	public delegate void threadExitFunction();
}
