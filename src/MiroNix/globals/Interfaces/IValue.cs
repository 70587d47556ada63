/*
 * Generic contract for a settable value plus a conditional setter returning bool.
 */
namespace MiroNix.globals.Interfaces
{
	public interface IValue<T>
	{
		T Value
		{ get; set; }
		
		bool setIfChanged(T Val);
	}
}
