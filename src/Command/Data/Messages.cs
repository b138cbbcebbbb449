using System;
using System.Collections.Generic;
using System.Text;
using UsbHid;
using WifiC4Config.Command.Model;

namespace WifiC4Config.Command.Data
{
    /// <summary>
    /// Reads settings: 0x01, count, then each id (2 bytes little-endian).
    /// </summary>
    public class ReadDict : IMessage
    {
        private readonly short[] dictIds;
        public ReadDict(params short[] dictIds)
        {
            this.dictIds = dictIds;
        }
        public byte[] GetBytes()
        {
            var bytes = new List<byte> { 0x01, (byte)dictIds.Length };
            foreach (var id in dictIds)
                bytes.AddRange(BitConverter.GetBytes(id));
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// Writes settings: 0x02, count, then per item its id and its value as UTF-8 behind a 1-byte length.
    /// </summary>
    public class WriteDict : IMessage
    {
        private readonly DictItem[] dicts;
        public WriteDict(DictItem[] dicts)
        {
            this.dicts = dicts;
        }
        public byte[] GetBytes()
        {
            var bytes = new List<byte> { 0x02, (byte)dicts.Length };
            foreach (var dict in dicts)
            {
                byte[] value = Encoding.UTF8.GetBytes(dict.DictValue);
                bytes.AddRange(BitConverter.GetBytes(dict.DictId));
                bytes.Add((byte)value.Length);
                bytes.AddRange(value);
            }
            return bytes.ToArray();
        }
    }

    /// <summary>
    /// Asks for every stored record: 0x03.
    /// </summary>
    public class ReadStoreData : IMessage
    {
        public byte[] GetBytes()
        {
            return new byte[] { 0x03 };
        }
    }

    /// <summary>
    /// Restarts the device: 0x04.
    /// </summary>
    public class RestartDevice : IMessage
    {
        public byte[] GetBytes()
        {
            return new byte[] { 0x04 };
        }
    }
}
