using System;

namespace UpgradeUtility.Domain
{
    /// <summary>
    /// Over the air: the dongle relays each frame to the remote radio or sensor named at the start.
    /// </summary>
    internal class OtaCommunication : SerialCommunication
    {
        public OtaCommunication(IProtocol protocol)
            : base(protocol, 0x10, 0x11, 0x12, 0x13)
        {
        }

        protected override byte[] StartData(Byte remoteNumber, selectedDevice whichDevice)
        {
            return new byte[] { remoteNumber, (byte)whichDevice };
        }
    }
}
