namespace MiroNix.modules.view.inout
{
	/// <summary>
	/// The view side of a bool value.
	/// </summary>
	public interface IViewBool : IViewGeneration<GenArgsBool>
	{
	}
}
