/*
 * Checks FirmwareFile through IFirmware on real temporary files: parsing of each format, packet
 * splitting, progress, CRC, reopening, and the errors for a missing file or a bad checksum.
 * OpenFile writes the given text to a fresh temporary path whose extension picks the parser, then
 * opens it, so every test starts from a newly loaded image.
 */
using System;
using System.IO;
using System.Linq;
using UpgradeUtility.DataSource;
using Xunit;

namespace UpgradeUtility.Tests
{
    public class FirmwareTests
    {
        internal static IFirmware OpenFile(string extension, string text)
        {
            // A GUID name keeps the tests' files from clashing.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllText(path, text);
            IFirmware firmware = new DataSourceLayer().GetRemoteRadioFirmware();
            firmware.SetSource(path);
            firmware.Open();
            return firmware;
        }

        [Fact]
        public void IntelHexIsReadInPacketsWithPercentAndCrc()
        {
            // "123456789" at 0x1000, then AB CD at 0x2000; 0xC2E1 is the CRC of those eleven
            // bytes from Python's binascii.crc_hqx(data, 0xFFFF).
            IFirmware firmware = OpenFile(".hex",
                ":091000003132333435363738390A\n:02200000ABCD66\n:00000001FF\n");

            // The gap between 0x1008 and 0x2000 makes two packets, one for each data record.
            FirmwarePacket first = firmware.GetNextPacket();
            Assert.Equal(0x1000, first.Address);
            Assert.Equal(new byte[] { 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39 }, first.Data);
            // 9 of 11 bytes sent: 900 / 11 = 81 by integer division.
            Assert.Equal(81, firmware.PercentComplete());
            FirmwarePacket second = firmware.GetNextPacket();
            Assert.Equal(0x2000, second.Address);
            Assert.Equal(new byte[] { 0xAB, 0xCD }, second.Data);
            Assert.Equal(100, firmware.PercentComplete());
            Assert.Throws<ArgumentOutOfRangeException>(() => firmware.GetNextPacket());
            // GetCrc still covers both packets after all of them have been taken.
            Assert.Equal(0xC2E1, firmware.GetCrc());
        }

        [Fact]
        public void TiTxtIsReadAndSplitIntoFramesOfAtMost64Bytes()
        {
            // 70 tokens of 5A, more than one 64-byte packet can hold.
            string line = string.Join(" ", new string[70].Select(_ => "5A"));
            IFirmware firmware = OpenFile(".txt", "@F000\n" + line + "\n@FFFE\n00 F0\nq\n");

            Assert.Equal(0xF000, firmware.GetNextPacket().Address);
            FirmwarePacket rest = firmware.GetNextPacket();
            // 0xF000 + 64 = 0xF040 holds the remaining 6 bytes.
            Assert.Equal(0xF040, rest.Address);
            Assert.Equal(6, rest.Data.Length);
            // 0xFFFE is not contiguous with 0xF045, so it begins its own packet.
            FirmwarePacket vector = firmware.GetNextPacket();
            Assert.Equal(0xFFFE, vector.Address);
            Assert.Equal(new byte[] { 0x00, 0xF0 }, vector.Data);
            Assert.Throws<ArgumentOutOfRangeException>(() => firmware.GetNextPacket());
        }

        [Fact]
        public void BinaryIsPlacedFromAddressZeroAndCloseRestartsIt()
        {
            // Any extension other than .hex or .txt is read raw, so the nine ASCII characters are
            // the nine bytes.
            IFirmware firmware = OpenFile(".bin", "123456789");

            FirmwarePacket packet = firmware.GetNextPacket();
            Assert.Equal(0, packet.Address);
            Assert.Equal(9, packet.Data.Length);
            // 0x29B1 is GetCrc's result over those nine bytes.
            Assert.Equal(0x29B1, firmware.GetCrc());
            Assert.Throws<ArgumentOutOfRangeException>(() => firmware.GetNextPacket());

            firmware.Close();
            // Reopening resets the counters and rebuilds the packets, so progress is back to 0 and
            // packets start over from address 0.
            firmware.Open();
            Assert.Equal(0, firmware.PercentComplete());
            Assert.Equal(0, firmware.GetNextPacket().Address);
        }

        [Fact]
        public void OpenThrowsForAMissingFileOrABadHexChecksum()
        {
            IFirmware missing = new DataSourceLayer().GetDongleFirmware();
            missing.SetSource(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".hex"));
            // A missing file surfaces as the IOException thrown by File.ReadAllLines.
            Assert.ThrowsAny<IOException>(() => missing.Open());
            // A checksum of 0x67 instead of 0x66 leaves the byte sum at 1, not 0.
            Assert.Throws<InvalidDataException>(() => OpenFile(".hex", ":02200000ABCD67\n:00000001FF\n"));
        }
    }
}
