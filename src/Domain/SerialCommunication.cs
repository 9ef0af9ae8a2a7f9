/*
 * Turns each ICommunication call into a call on the IProtocol it wraps, sending frames with the
 * four command bytes a subclass passes to the constructor and the start data the subclass builds.
 * Port choice, Open and Close pass straight through to the protocol. Open has to come before any
 * send, because the protocol writes to the port that Open sets.
 */
using System;

namespace UpgradeUtility.Domain
{
    /// <summary>
    /// What the over-the-air and the direct link share: each call becomes one frame whose command
    /// byte is the link's own, and the protocol's answers reach the CommunicationResult delegates.
    /// </summary>
    internal abstract class SerialCommunication : ICommunication
    {
        private readonly IProtocol protocol;
        private readonly byte startCommand;
        private readonly byte dataCommand;
        private readonly byte endCommand;
        private readonly byte bootloaderCommand;

        protected SerialCommunication(IProtocol protocol, byte startCommand, byte dataCommand, byte endCommand, byte bootloaderCommand)
        {
            this.protocol = protocol;
            this.startCommand = startCommand;
            this.dataCommand = dataCommand;
            this.endCommand = endCommand;
            this.bootloaderCommand = bootloaderCommand;
        }

        /// <summary>
        /// The data of the start frame.
        /// </summary>
        protected abstract byte[] StartData(Byte remoteNumber, selectedDevice whichDevice);

        public void AddResultDelegate(CommunicationResult resultDelegate)
        {
            // Wraps the caller's delegate in the protocol's SendResult type. Every call adds one
            // more listener, and each listener is told of every answer.
            protocol.AddResultDelegate(success => resultDelegate(success));
        }

        public string[] GetCommunicationDevices()
        {
            return protocol.GetProtocolDevices();
        }

        public void SetCommunicationDevice(string device)
        {
            protocol.SetProtocolDevice(device);
        }

        public void Open()
        {
            protocol.Open();
        }

        public void Close()
        {
            protocol.Close();
        }

        public bool IsOpen()
        {
            return protocol.IsOpen();
        }

        public void StartUpgrade(Byte remoteNumber, selectedDevice whichDevice)
        {
            protocol.SendData(startCommand, StartData(remoteNumber, whichDevice));
        }

        public void UpgradeData(UInt16 location, byte[] data, selectedDevice whichDevice)
        {
            // The address goes first, high byte then low, ahead of the packet bytes, e.g. 0x8040
            // becomes 0x80 0x40.
            byte[] frameData = new byte[data.Length + 2];
            frameData[0] = (byte)(location >> 8);
            frameData[1] = (byte)location;
            Array.Copy(data, 0, frameData, 2, data.Length);
            protocol.SendData(dataCommand, frameData);
        }

        public void UpgradeEnd(UInt16 crc, selectedDevice whichDevice)
        {
            // The CRC is sent high byte first, e.g. 0xC2E1 as 0xC2 0xE1.
            protocol.SendData(endCommand, new byte[] { (byte)(crc >> 8), (byte)crc });
        }

        public void EnterBootloader()
        {
            // Bootloader entry carries no data, so its frame's length byte is 0.
            protocol.SendData(bootloaderCommand, new byte[0]);
        }
    }
}
