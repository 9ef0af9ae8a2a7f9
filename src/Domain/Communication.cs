/*
 * Declares the upgrade contract for a selectable port, with result callbacks, open/close state,
 * start/data/end upgrade steps aimed at a chosen device, and bootloader entry.
 */
using System;

namespace UpgradeUtility.Domain
{
    public delegate void CommunicationResult(bool success);
    public enum selectedDevice
    {
        selectedDevice_DONGLE,
        selectedDevice_RADIO,
        selectedDevice_SENSOR,
    };

    public interface ICommunication
    {
        void AddResultDelegate(CommunicationResult resultDelegate);

        string[] GetCommunicationDevices();
        void SetCommunicationDevice(string device);

        void Open();
        void Close();
        bool IsOpen();

        void StartUpgrade(Byte remoteNumber, selectedDevice whichDevice);
        /// <summary>
        /// Location and crc are 16-bit, the same width as FirmwarePacket.Address and
        /// IFirmware.GetCrc.
        /// </summary>
        void UpgradeData(UInt16 location, byte[] data, selectedDevice whichDevice);
        void UpgradeEnd(UInt16 crc, selectedDevice whichDevice);
        void EnterBootloader();
    }
}
