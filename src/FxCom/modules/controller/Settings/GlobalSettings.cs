/*
 * Global settings stored as the GLOBAL_SETTINGS XML element. The constructor sets defaults (servo
 * positions hidden, three empty password strings), postImport overwrites every property from child
 * elements, and preExport writes each back under the same child name. The static DesiredValue
 * properties only return fixed strings, and nothing in this class compares them with the instance
 * values.
 */
using MiroNix.modules.controller.XmlImpEx;

namespace FxCom.modules.controller.Settings
{
    class GlobalSettings : BaseXmlNode
    {
        protected override string ElementName
        {
            get { return "GLOBAL_SETTINGS"; }
        }

        public bool VIEW_SERVO_POSITIONS { get; set; }
        public string ENABLE_TRIM_PASSWORD { get; set; }
        public string ENABLE_MESSAGES_PASSWORD { get; set; }
        public string ENABLE_RESET_LAMP_PASSWORD { get; set; }

        
        public static string EnableTrimPasswordDesiredValue
        {
            get { return "<TRIM_PASSWORD>"; }
        }

        public static string EnableMessagesPasswordDesiredValue
        {
            get { return "<MESSAGES_PASSWORD>"; }
        }

        public static string EnableResetLampPasswordDesiredValue
        {
            get { return "<RESET_LAMP_PASSWORD>"; }
        }


        public GlobalSettings()
        {
            VIEW_SERVO_POSITIONS = false;
            ENABLE_TRIM_PASSWORD = "";
            ENABLE_MESSAGES_PASSWORD = "";
            ENABLE_RESET_LAMP_PASSWORD = "";
        }

        protected override void postImport()
        {
            // Read paths carry a "./" prefix relative to this element, while preExport uses bare
            // names, so a renamed element has to be changed in both methods.
            VIEW_SERVO_POSITIONS = getBool("./VIEW_SERVO_POSITIONS");
            ENABLE_TRIM_PASSWORD = getString("./ENABLE_TRIM_PASSWORD");
            ENABLE_MESSAGES_PASSWORD = getString("./ENABLE_MESSAGES_PASSWORD");
            ENABLE_RESET_LAMP_PASSWORD = getString("./ENABLE_RESET_LAMP_PASSWORD");
        }

        protected override void preExport()
        {
            setBool("VIEW_SERVO_POSITIONS", VIEW_SERVO_POSITIONS);

            setString("ENABLE_TRIM_PASSWORD", ENABLE_TRIM_PASSWORD);
            setString("ENABLE_MESSAGES_PASSWORD", ENABLE_MESSAGES_PASSWORD);
            setString("ENABLE_RESET_LAMP_PASSWORD", ENABLE_RESET_LAMP_PASSWORD);
        }
    }
}
