using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace UpgradeUtility.Domain
{
    /// <summary>
    /// Frames commands on a serial port and reports the device's one-byte answer to each frame.
    /// A frame is StartByte, command, data length, data, then the low byte of the sum of command,
    /// length and data. The device answers Ack (0x06) or NAK (0x15).
    /// </summary>
    internal class SerialProtocol : IProtocol
    {
        private const byte StartByte = 0x7E;
        private const byte Ack = 0x06;

        private SendResult resultDelegates;
        private string portName = "";
        // The reader thread reads only while port is the one it was started for.
        private volatile SerialPort port;
        private Thread reader;

        public void AddResultDelegate(SendResult resultDelegate)
        {
            resultDelegates += resultDelegate;
        }

        public string[] GetProtocolDevices()
        {
            return SerialPort.GetPortNames();
        }

        public void SetProtocolDevice(string device)
        {
            portName = device;
        }

        public void Open()
        {
            SerialPort newPort = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            // A timeout lets the reader thread see that its port is being closed.
            newPort.ReadTimeout = 200;
            newPort.Open();
            port = newPort;

            // Mono never raises DataReceived, so answers are read on a thread of our own; being a
            // background thread, it does not keep the program alive after exit.
            reader = new Thread(() => ReadAnswers(newPort));
            reader.IsBackground = true;
            reader.Start();
        }

        public void Close()
        {
            SerialPort closing = port;
            if (closing != null)
            {
                // The reader stops before the port closes: a later Open may get the same file
                // descriptor, and a reader still polling it would take that port's answers.
                port = null;
                reader.Join();

                closing.Close();
            }
        }

        public bool IsOpen()
        {
            return port != null && port.IsOpen;
        }

        public void SendData(byte command, Byte[] data)
        {
            byte[] frame = new byte[data.Length + 4];
            frame[0] = StartByte;
            frame[1] = command;
            frame[2] = (byte)data.Length;
            Array.Copy(data, 0, frame, 3, data.Length);

            byte checksum = 0;
            for (int i = 1; i < frame.Length - 1; i++)
            {
                checksum += frame[i];
            }

            frame[frame.Length - 1] = checksum;
            try
            {
                port.Write(frame, 0, frame.Length);
            }
            catch (TimeoutException ex)
            {
                // Mono reports every failed write as a timeout; the write timeout is infinite, so
                // this is the IOException that a busy port gives on .NET.
                throw new IOException(ex.Message, ex);
            }
        }

        private void ReadAnswers(SerialPort readPort)
        {
            while (port == readPort)
            {
                int answer;
                try
                {
                    answer = readPort.ReadByte();
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    // The port was lost while reading.
                    return;
                }

                if (resultDelegates != null)
                {
                    resultDelegates(answer == Ack);
                }
            }
        }
    }
}
