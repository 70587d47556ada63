namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// The view side of a string value.
	/// </summary>
	public interface IViewString : IViewGeneration<GenArgsString>
	{
	}
}
