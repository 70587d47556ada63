/*
 * Plain data holder for an application byte image, its type-version string, and two arrays of
 * type-version strings.
 */
namespace FxCom.modules.model.ProtocolFx
{
    class UpdatePack
    {
        public byte[] DeviceApplication { get; set; }

        public string TypeVersion { get; set; }

        public string[] UpdateAbleTypeVersions { get; set; }

        public string[] UpdateAbleBootloaderTypeVersions { get; set; }
    }
}
