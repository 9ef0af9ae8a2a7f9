/*
 * Declares an internal transport contract with a named device, open/close state, and
 * command-plus-payload sends whose outcomes go to registered SendResult callbacks.
 */
using System;

namespace UpgradeUtility.Domain
{
    internal delegate void SendResult(bool success);

    internal interface IProtocol
    {
        void AddResultDelegate(SendResult resultDelegate);

        string[] GetProtocolDevices();
        void SetProtocolDevice(string device);

        void Open();
        void Close();
        bool IsOpen();

        void SendData(byte command, Byte[] data);
    }
}
