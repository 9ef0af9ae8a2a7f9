/*
 * Each getter returns a new, unopened FirmwareFile, so all three kinds of firmware are read the
 * same way from whatever source is set.
 */
namespace UpgradeUtility.DataSource
{
    public class DataSourceLayer : IDataSourceLayer
    {
        public IFirmware GetRemoteRadioFirmware()
        {
            return new FirmwareFile();
        }

        public IFirmware GetDongleFirmware()
        {
            return new FirmwareFile();
        }

        public IFirmware GetRemoteSensorFirmware()
        {
            return new FirmwareFile();
        }
    }
}
