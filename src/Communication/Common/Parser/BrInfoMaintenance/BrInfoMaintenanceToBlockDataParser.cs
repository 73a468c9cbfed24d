/*
 * Decodes a maintenance byte stream into a list of ID-tagged blocks and provides lookup by ID.
 * Each block is one ID byte, one enable byte, one size byte, then size bytes holding a big-endian
 * value. An ID of 0xFF ends the stream. Each block keeps both the combined integer and its raw
 * bytes, so callers can read either form. Lookups return the first block with a matching ID,
 * optionally skipping disabled blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance
{
    public class BrInfoMaintenanceToBlockDataParser
    {
        public static List<BrInfoMaintenaceBlockData> Parse(byte[] brInfoMaintenanceRawData)
        {
            var dataBlocks = new List<BrInfoMaintenaceBlockData>();
            try
            {
                // The index advances inside the body, past the three header bytes and then the
                // data bytes.
                for (int i = 0; i < brInfoMaintenanceRawData.Length;)
                {
                    var id = brInfoMaintenanceRawData[i++];
                    // 0xFF ends parsing, and any bytes after it are ignored.
                    if (id == 0xFF)
                    {
                        break;
                    }
                    // Only a byte equal to 1 marks a block as enabled; 0 or any other value marks
                    // it disabled.
                    var isEnabled = brInfoMaintenanceRawData[i++] == 1;
                    var dataSize = brInfoMaintenanceRawData[i++];
                    // For example, bytes 05 01 02 01 2C give ID 5, enabled, with value 0x012C =
                    // 300, and the next block starts five bytes later.
                    var dataValue = GetValueDataFromByteArray(brInfoMaintenanceRawData, i, dataSize);
                    i += dataSize;
                    dataBlocks.Add(item: new BrInfoMaintenaceBlockData(id, isEnabled, dataValue));
                }
                return dataBlocks;
            }
            catch (Exception)
            {
                // Data cut off inside a block keeps the blocks read before it.
                return dataBlocks;
            }
        }

        private static BrInfoMaintenaceBlockDataValue GetValueDataFromByteArray(byte[] dataArray, int startIndex, int size)
        {
            // Skip and Take stop at the end of the array without throwing, so a short final block
            // keeps the bytes that are present. The index then passes Length, which ends the loop.
            var bytes = dataArray.Skip(startIndex).Take(size).ToArray();

            int value = 0;
            foreach (var b in bytes)
            {
                // Each step shifts the value left by one byte, so the first byte is the most
                // significant. A value longer than four bytes does not fit in an int.
                value *= 0x100;
                value += b;
            }
            return new BrInfoMaintenaceBlockDataValue(value, bytes);
        }
    }

    public class BrInfoMaintenaceBlockData
    {
        public int ID { get; }
        public bool IsEnable { get; }
        public BrInfoMaintenaceBlockDataValue Value { get; }

        public BrInfoMaintenaceBlockData(int id, bool isEnable, BrInfoMaintenaceBlockDataValue value)
        {
            this.ID = id;
            this.IsEnable = isEnable;
            this.Value = value;
        }
    }

    public class BrInfoMaintenaceBlockDataValue
    {
        /// <summary>
        /// Value is the combined integer, while RawData keeps the bytes themselves for layouts that
        /// read them one by one, as the old two-byte layout does.
        /// </summary>
        public int Value { get; }
        public byte[] RawData { get; }
        public BrInfoMaintenaceBlockDataValue(int value, byte[] rawData)
        {
            this.Value = value;
            this.RawData = rawData;
        }
    }

    public static class BrInfoMaintenaceBlockDataExtensions
    {
        /// <summary>
        /// IDが一致するデータを取得する
        /// </summary>
        /// <param name="self"></param>
        /// <param name="id"></param>
        /// <param name="isCheckEnableFlag"></param>
        /// <returns>存在しない場合はnullを返す。</returns>
        public static BrInfoMaintenaceBlockData FindOrNull(this IEnumerable<BrInfoMaintenaceBlockData> self, int id, bool isCheckEnableFlag = true)
        {
            return self.FindOrNull(new int[] { id }, isCheckEnableFlag);
        }

        /// <summary>
        /// IDが一致するデータを取得する
        /// </summary>
        /// <param name="self"></param>
        /// <param name="IDs"></param>
        /// <param name="isCheckEnableFlag"></param>
        /// <returns>存在しない場合はnullを返す。</returns>
        public static BrInfoMaintenaceBlockData FindOrNull(this IEnumerable<BrInfoMaintenaceBlockData> self, int[] IDs, bool isCheckEnableFlag = true)
        {
            // With the enable check on, disabled blocks are skipped, so a later enabled block with
            // the same ID can be returned.
            return self
                .Where(s => IDs.Contains(s.ID))
                .Where(s => isCheckEnableFlag ? s.IsEnable : true)
                .FirstOrDefault();
        }

    }
}
