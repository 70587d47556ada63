namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// The view side of a int value.
	/// </summary>
	public interface IViewInt : IViewGeneration<GenArgsInt>
	{
	}
}
