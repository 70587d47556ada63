namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// The view side of a double value.
	/// </summary>
	public interface IViewDouble : IViewGeneration<GenArgsDouble>
	{
	}
}
