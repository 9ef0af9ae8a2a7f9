using System;

namespace UpgradeUtility.Domain
{
    /// <summary>
    /// The direct programming link to the dongle; there is no remote, so the start names only the
    /// device.
    /// </summary>
    internal class TiCommunication : SerialCommunication
    {
        public TiCommunication(IProtocol protocol)
            : base(protocol, 0x20, 0x21, 0x22, 0x23)
        {
        }

        protected override byte[] StartData(Byte remoteNumber, selectedDevice whichDevice)
        {
            return new byte[] { (byte)whichDevice };
        }
    }
}
