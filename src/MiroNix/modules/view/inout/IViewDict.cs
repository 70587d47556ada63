namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// The view side of a dict value.
	/// </summary>
	public interface IViewDict : IViewGeneration<GenArgsDict>
	{
	}
}
