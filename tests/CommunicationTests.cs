/*
 * Drives whole upgrades and single commands through both links against the device on DEVICE_PORT
 * and checks its answers. Answers arrive through the result delegate on the protocol's reader
 * thread, so each test waits on a TaskCompletionSource that the delegate fills. Each test builds
 * its own link, so listeners added in one test never hear another test's answers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UpgradeUtility.DataSource;
using UpgradeUtility.Domain;
using Xunit;

namespace UpgradeUtility.Tests
{
    /// <summary>
    /// Runs against the device stand-in that stubs/with-device starts on DEVICE_PORT. The tests of
    /// one class run one after another, so they never share the port.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>
        /// Falls back to /dev/ttyACM0 when DEVICE_PORT is unset.
        /// </summary>
        private static readonly string Port = Environment.GetEnvironmentVariable("DEVICE_PORT") ?? "/dev/ttyACM0";

        /// <summary>
        /// Drives an upgrade as MainWindow.HandleResult does: each result sends the next packet,
        /// and the end message carries the CRC. Returns the answer to the end message.
        /// </summary>
        private static bool Upgrade(ICommunication communication, IFirmware firmware, selectedDevice device, ushort crcError = 0)
        {
            // Each answer moves the run on: the answer to the start or to a data frame sends the
            // next packet, and once GetNextPacket throws, the end frame goes out and inProgress
            // turns false, so the next answer is the end's. A NAK at any step ends the run with
            // false. With HexImage this is the start, three packets and the end, five answers in
            // all.
            TaskCompletionSource<bool> endAnswer = new TaskCompletionSource<bool>();
            bool inProgress = true;
            communication.AddResultDelegate(success =>
            {
                if (!inProgress || !success)
                {
                    endAnswer.TrySetResult(success && !inProgress);
                    return;
                }

                try
                {
                    FirmwarePacket packet = firmware.GetNextPacket();
                    communication.UpgradeData(packet.Address, packet.Data, device);
                }
                catch (ArgumentOutOfRangeException)
                {
                    inProgress = false;
                    // crcError is XORed into the CRC, so 0x0001 flips its lowest bit and the
                    // device should reject the end frame.
                    communication.UpgradeEnd((ushort)(firmware.GetCrc() ^ crcError), device);
                }
            });

            communication.SetCommunicationDevice(Port);
            communication.Open();
            try
            {
                // The answer to the start frame sets the chain going; remote number 3 is carried
                // only by the over-the-air start.
                communication.StartUpgrade(3, device);
                return Answer(endAnswer);
            }
            finally
            {
                // Closing in finally frees the port for the next test even when the wait fails.
                communication.Close();
            }
        }

        private static bool Answer(TaskCompletionSource<bool> answer)
        {
            // Fails the test if no answer arrives within ten seconds, rather than blocking
            // forever.
            Assert.True(answer.Task.Wait(10000), "no answer from the device");
            return answer.Task.Result;
        }

        private static IFirmware HexImage()
        {
            // 150 bytes at 0x8000: three packets.
            byte[] data = Enumerable.Range(0, 150).Select(i => (byte)i).ToArray();
            string records = "";
            for (int offset = 0; offset < data.Length; offset += 16)
            {
                // Each record holds up to 16 bytes of type 0 at address 0x80 high and the offset
                // low, i.e. 0x8000 plus the offset; offsets reach 144, which fits a byte. The 150
                // bytes give nine full records and one of 6.
                byte[] record = new byte[] { (byte)Math.Min(16, data.Length - offset), 0x80, (byte)offset, 0 }
                    .Concat(data.Skip(offset).Take(16)).ToArray();
                // The checksum is the two's complement of the byte sum, so all the record's bytes,
                // checksum included, sum to 0.
                byte checksum = (byte)(-record.Sum(b => b));
                records += ":" + BitConverter.ToString(record).Replace("-", "") + checksum.ToString("X2") + "\n";
            }

            // The 150 contiguous bytes split into packets of 64, 64 and 22 at 0x8000, 0x8040 and
            // 0x8080.
            return FirmwareTests.OpenFile(".hex", records + ":00000001FF\n");
        }

        [Fact]
        public void RadioUpgradeOverTheAirIsAnsweredTrue()
        {
            Assert.True(Upgrade(new DomainLayer().GetOtaCommunication(), HexImage(), selectedDevice.selectedDevice_RADIO));
        }

        [Fact]
        public void DongleUpgradeOverTheDirectLinkIsAnsweredTrue()
        {
            Assert.True(Upgrade(new DomainLayer().GetTiCommunication(), HexImage(), selectedDevice.selectedDevice_DONGLE));
        }

        [Fact]
        public void EndWithAWrongCrcIsAnsweredFalse()
        {
            // Same run, but the end frame's CRC is off by one bit, so the final answer is expected
            // to be false.
            Assert.False(Upgrade(new DomainLayer().GetOtaCommunication(), HexImage(), selectedDevice.selectedDevice_SENSOR, 0x0001));
        }

        [Fact]
        public void PortListHoldsTheStandInAndAnUnknownPortFailsToOpen()
        {
            ICommunication communication = new DomainLayer().GetOtaCommunication();
            // The list comes from SerialPort.GetPortNames and must include the device's port.
            Assert.Contains(Port, communication.GetCommunicationDevices());

            communication.SetCommunicationDevice("/dev/no-such-port");
            // SerialProtocol.Open throws before it sets its port field, so IsOpen stays false.
            Assert.ThrowsAny<Exception>(() => communication.Open());
            Assert.False(communication.IsOpen());
        }

        [Fact]
        public void EnterBootloaderIsAnsweredTrue()
        {
            ICommunication communication = new DomainLayer().GetOtaCommunication();
            TaskCompletionSource<bool> answer = new TaskCompletionSource<bool>();
            // TrySetResult keeps only the first answer.
            communication.AddResultDelegate(success => answer.TrySetResult(success));
            communication.SetCommunicationDevice(Port);
            communication.Open();
            communication.EnterBootloader();
            Assert.True(Answer(answer));
            communication.Close();
        }
    }
}
