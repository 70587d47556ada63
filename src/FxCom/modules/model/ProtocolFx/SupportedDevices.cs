/*
 * Lists the device type/version pairs accepted at three support levels and persists them as the
 * SUPPORTED_DEVICES XML element. The constructor fills built-in defaults. postImport replaces each
 * list with the DEVICE items read from the matching SUPPORT_LEVEL_n child, and preExport writes
 * each list under a new child of that name. DeviceItem is the nested element for one pair and
 * stores TYPE and VERSION as text.
 */
using System.Collections.Generic;
using MiroNix.modules.controller.XmlImpEx;

namespace FxCom.modules.model.ProtocolFx
{
    class SupportedDevices : BaseXmlNode
    {
        protected override string ElementName
        {
            get { return "SUPPORTED_DEVICES"; }
        }

        public List<DeviceItem> SUPPORT_LEVEL_1 { get; set; }
        public List<DeviceItem> SUPPORT_LEVEL_2 { get; set; }
        public List<DeviceItem> SUPPORT_LEVEL_3 { get; set; }

        public SupportedDevices()
        {
            SUPPORT_LEVEL_1 = new List<DeviceItem>();
            SUPPORT_LEVEL_2 = new List<DeviceItem>();
            SUPPORT_LEVEL_3 = new List<DeviceItem>();

            // The nested loops build the cross product of the two arrays, giving four level-1
            // entries: F3000 with 2.09 and 2.1, then F5000 with 2.09 and 2.1. Versions are plain
            // strings, so "2.1" and "2.10" would count as different entries.
            string[] choices1 = { "F3000", "F5000"};
            string[] choices2 = { "2.09", "2.1" };
            foreach (var c1 in choices1)
                foreach (var c2 in choices2)
                    SUPPORT_LEVEL_1.Add(new DeviceItem(c1, c2));

            // Level 2 holds twelve F5000MED versions: 0.12 through 0.20, then 1.00 through 1.02.
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.12"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.13"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.14"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.15"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.16"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.17"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.18"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.19"));

            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "0.20"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "1.00"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "1.01"));
            SUPPORT_LEVEL_2.Add(new DeviceItem("F5000MED", "1.02"));

            // Level 3 gets seven entries: four F5100IND versions followed by three F6000 versions.
            SUPPORT_LEVEL_3.Add(new DeviceItem("F5100IND", "1.00"));
            SUPPORT_LEVEL_3.Add(new DeviceItem("F5100IND", "1.01"));
            SUPPORT_LEVEL_3.Add(new DeviceItem("F5100IND", "1.02"));
            SUPPORT_LEVEL_3.Add(new DeviceItem("F5100IND", "1.03"));

            SUPPORT_LEVEL_3.Add(new DeviceItem("F6000", "0.01"));
            SUPPORT_LEVEL_3.Add(new DeviceItem("F6000", "0.02"));
            SUPPORT_LEVEL_3.Add(new DeviceItem("F6000", "0.03"));
        }

        /// <summary>
        /// Imported lists replace the constructor defaults instead of being added to them.
        /// </summary>
        protected override void postImport()
        {
            SUPPORT_LEVEL_1 = getItems<DeviceItem>("./SUPPORT_LEVEL_1/DEVICE");
            SUPPORT_LEVEL_2 = getItems<DeviceItem>("./SUPPORT_LEVEL_2/DEVICE");
            SUPPORT_LEVEL_3 = getItems<DeviceItem>("./SUPPORT_LEVEL_3/DEVICE");
        }

        protected override void preExport()
        {
            // The child names here must match the paths read in postImport, or exported levels
            // will not be found again on import.
            createChildBaseNode("SUPPORT_LEVEL_1").setItems(SUPPORT_LEVEL_1);
            createChildBaseNode("SUPPORT_LEVEL_2").setItems(SUPPORT_LEVEL_2);
            createChildBaseNode("SUPPORT_LEVEL_3").setItems(SUPPORT_LEVEL_3);
        }

        public class DeviceItem : BaseXmlNode
        {
            protected override string ElementName
            {
                get { return "DEVICE"; }
            }

            public string TYPE { get; set; }
            public string VERSION { get; set; }

            /// <summary>
            /// Leaves both fields null until postImport fills them.
            /// </summary>
            public DeviceItem()
            {
                this.TYPE = null;
                this.VERSION = null;
            }

            public DeviceItem(string h_Type, string h_Version)
            {
                this.TYPE = h_Type;
                this.VERSION = h_Version;
            }

            protected override void postImport()
            {
                this.TYPE = this.getString("./TYPE");
                this.VERSION = this.getString("./VERSION");
            }

            protected override void preExport()
            {
                this.setString("TYPE", TYPE);
                this.setString("VERSION", VERSION);
            }
        }
    }
}
