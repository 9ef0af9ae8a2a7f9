/*
 * Declares the firmware source contract, which yields address-tagged data packets, a completion
 * percentage and a 16-bit checksum.
 */
namespace UpgradeUtility.DataSource
{
    public struct FirmwarePacket
    {
        public ushort Address;
        public byte[] Data;
    }

    public interface IFirmware
    {
        void Open();
        void Close();

        void SetSource(string source);
        FirmwarePacket GetNextPacket();

        int PercentComplete();

        ushort GetCrc();
    }
}
