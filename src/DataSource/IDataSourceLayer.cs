using System.Linq;

namespace UpgradeUtility.DataSource
{
    public interface IDataSourceLayer
    {
        // Factory for getting fimware objects from within
        // the datasource/filesystem.  Needed for all different
        // network topologies.
        IFirmware GetRemoteRadioFirmware();
        /// <summary>
        /// Each topology gets its own firmware object, so callers never share read state.
        /// </summary>
        IFirmware GetDongleFirmware();
        IFirmware GetRemoteSensorFirmware();
    }
}
