/*
 * Contract with one parameterless method that starts an import.
 */
namespace MiroNix.modules.controller.XmlImpEx
{
	public interface ISapImporter
	{
		void startImport();
	}
}
