/*
 * Holds a single port name that BaseXmlNode reads from and writes to XML under the SERIAL_CONFIG
 * element, through the postImport and preExport hooks.
 */
using System;
using MiroNix.modules.controller.XmlImpEx;

namespace MiroNix.modules.model.serial
{
	public class SerialConfig : BaseXmlNode
	{		
		protected override string ElementName
		{
			get { return "SERIAL_CONFIG"; }
		}

		public SerialConfig()
		{
			PORTNAME = null;
        }

		public String PORTNAME { get; set; }
		
        protected override void postImport()
		{
			PORTNAME = getString("./PORTNAME", false);        
        }

        protected override void preExport()
        {
			setString("PORTNAME", PORTNAME, 0, '0');
        }		
	}
}
