/*
 * Loads a firmware file into an address-to-byte map, picking the parser by extension (.hex, .txt,
 * anything else read raw), then cuts the map into packets of at most 64 contiguous bytes in
 * ascending address order. Callers set the source, call Open, then take packets one by one with
 * GetNextPacket until it throws. PercentComplete follows the bytes handed out, while GetCrc covers
 * every packet no matter how many have been taken. Close, which Open also runs first, empties the
 * packets and counters so that a reopen starts over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UpgradeUtility.DataSource
{
    /// <summary>
    /// Reads a firmware image from an Intel HEX (.hex), TI-TXT (.txt) or raw binary file and hands
    /// it out in packets of contiguous bytes.
    /// </summary>
    internal class FirmwareFile : IFirmware
    {
        // Small enough to fit, with its address, in one serial frame.
        private const int PacketSize = 64;

        private string source;
        private List<FirmwarePacket> packets = new List<FirmwarePacket>();
        /// <summary>
        /// Index of the packet GetNextPacket hands out next; bytesSent adds up the lengths of the
        /// packets handed out and totalBytes is the image's byte count, and PercentComplete is
        /// built from the two.
        /// </summary>
        private int nextPacket;
        private int bytesSent;
        private int totalBytes;

        public void SetSource(string source)
        {
            this.source = source;
        }

        public void Open()
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentException("No firmware file given.");
            }

            // Clears any earlier image first, so opening twice never appends a second set of
            // packets.
            Close();
            // Sorted by address, so packets come out in ascending order whatever order the file
            // lists its data in; a later byte for the same address replaces an earlier one.
            SortedDictionary<int, byte> image;
            switch (Path.GetExtension(source).ToLowerInvariant())
            {
                case ".hex":
                    image = ReadIntelHex(File.ReadAllLines(source));
                    break;
                case ".txt":
                    image = ReadTiTxt(File.ReadAllLines(source));
                    break;
                default:
                    image = ReadBinary(File.ReadAllBytes(source));
                    break;
            }

            int previousAddress = -1;
            ushort packetAddress = 0;
            List<byte> data = null;
            foreach (KeyValuePair<int, byte> entry in image)
            {
                // Packet addresses are 16-bit, so this check comes before the cast, which would
                // otherwise wrap an address such as 0x10000 to 0.
                if (entry.Key > ushort.MaxValue)
                {
                    throw new InvalidDataException("Firmware data lies past address 0xFFFF.");
                }

                // A new packet starts on the first byte, on a gap in addresses, or when the
                // current packet holds 64 bytes. Example: 70 bytes from 0xF000 give 64 at 0xF000
                // and 6 at 0xF040, and a byte at 0xFFFE then starts a third. On the first byte
                // data is null, so AddPacket adds nothing.
                if (data == null || entry.Key != previousAddress + 1 || data.Count == PacketSize)
                {
                    AddPacket(packetAddress, data);
                    data = new List<byte>();
                    packetAddress = (ushort)entry.Key;
                }

                data.Add(entry.Value);
                previousAddress = entry.Key;
            }

            // Flushes the last packet; for an empty image data is still null, so no packet is
            // added and totalBytes stays 0.
            AddPacket(packetAddress, data);
            totalBytes = image.Count;
        }

        public void Close()
        {
            packets.Clear();
            nextPacket = 0;
            bytesSent = 0;
            totalBytes = 0;
        }

        public FirmwarePacket GetNextPacket()
        {
            // Running out throws instead of returning null, and callers take
            // ArgumentOutOfRangeException as the end of the image.
            if (nextPacket >= packets.Count)
            {
                throw new ArgumentOutOfRangeException("nextPacket", "No packets are left.");
            }

            FirmwarePacket packet = packets[nextPacket++];
            bytesSent += packet.Data.Length;
            return packet;
        }

        public int PercentComplete()
        {
            // An empty image counts as done. Example: 9 of 11 bytes sent gives 900 / 11 = 81 by
            // integer division.
            return totalBytes == 0 ? 100 : bytesSent * 100 / totalBytes;
        }

        /// <summary>
        /// CRC-16/CCITT (polynomial 0x1021, start 0xFFFF) over the image in packet order.
        /// </summary>
        public ushort GetCrc()
        {
            // Each byte is XORed into the high byte and its bits are shifted out most significant
            // first.
            ushort crc = 0xFFFF;
            foreach (FirmwarePacket packet in packets)
            {
                foreach (byte value in packet.Data)
                {
                    crc ^= (ushort)(value << 8);
                    for (int bit = 0; bit < 8; bit++)
                    {
                        crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                    }
                }
            }

            return crc;
        }

        private void AddPacket(ushort address, List<byte> data)
        {
            if (data != null)
            {
                packets.Add(new FirmwarePacket { Address = address, Data = data.ToArray() });
            }
        }

        private static SortedDictionary<int, byte> ReadIntelHex(string[] lines)
        {
            SortedDictionary<int, byte> image = new SortedDictionary<int, byte>();
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                // A record is ':' followed by hex pairs for count, two address bytes, type, data
                // and checksum, so it has at least 11 characters and an odd length.
                if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                {
                    throw new InvalidDataException("Malformed HEX record: " + line);
                }

                byte[] record = ParseHexBytes(line.Substring(1));
                int length = record[0];
                // The count byte must match the record, e.g. a count of 0x02 needs 7 bytes in all.
                if (record.Length != length + 5)
                {
                    throw new InvalidDataException("HEX record length does not match: " + line);
                }

                byte sum = 0;
                foreach (byte value in record)
                {
                    sum += value;
                }

                // The checksum byte makes all the record's bytes sum to 0 modulo 256, e.g.
                // ':00000001FF' sums to 0x100.
                if (sum != 0)
                {
                    throw new InvalidDataException("HEX record checksum is wrong: " + line);
                }

                // Only the 16-bit address field is used; any type other than data (0x00) or end of
                // file (0x01) throws.
                int address = (record[1] << 8) | record[2];
                switch (record[3])
                {
                    case 0x00:
                        for (int i = 0; i < length; i++)
                        {
                            image[address + i] = record[4 + i];
                        }
                        break;
                    case 0x01:
                        // Lines after the end-of-file record are not read.
                        return image;
                    default:
                        throw new InvalidDataException("Unsupported HEX record type: " + line);
                }
            }

            throw new InvalidDataException("HEX file has no end-of-file record.");
        }

        private static SortedDictionary<int, byte> ReadTiTxt(string[] lines)
        {
            SortedDictionary<int, byte> image = new SortedDictionary<int, byte>();
            int address = -1;
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                if (line.Equals("q", StringComparison.OrdinalIgnoreCase))
                {
                    return image;
                }

                // An '@' line sets a hex start address, and the bytes that follow go to
                // consecutive addresses from it.
                if (line[0] == '@')
                {
                    address = int.Parse(line.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                    continue;
                }

                if (address < 0)
                {
                    throw new InvalidDataException("TI-TXT data comes before any @ address.");
                }

                // Tokens are split on any whitespace, and each must be exactly two hex digits.
                foreach (string token in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (token.Length != 2)
                    {
                        throw new InvalidDataException("Malformed TI-TXT byte: " + token);
                    }

                    image[address++] = ParseHexBytes(token)[0];
                }
            }

            throw new InvalidDataException("TI-TXT file has no closing q.");
        }

        private static SortedDictionary<int, byte> ReadBinary(byte[] bytes)
        {
            SortedDictionary<int, byte> image = new SortedDictionary<int, byte>();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte is placed at its own offset from address 0.
                image[i] = bytes[i];
            }

            return image;
        }

        private static byte[] ParseHexBytes(string text)
        {
            // Reads pairs of hex digits; a trailing odd character is dropped, and a pair that is
            // not hex makes byte.Parse throw.
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }

            return bytes;
        }
    }
}
