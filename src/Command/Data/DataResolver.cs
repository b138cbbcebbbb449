using System;
using System.Text;

namespace WifiC4Config.Command.Data
{
    /// <summary>
    /// Turns a frame from the device into the object it carries.
    /// </summary>
    public static class DataResolver
    {
        public static object Resolver(byte[] data)
        {
            switch (data[0])
            {
                case 0x81:
                    return new DictData { DictId = BitConverter.ToInt16(data, 1), DictValue = Text(data, 3) };
                case 0x82:
                    return new AckData { DictId = BitConverter.ToInt16(data, 1), Success = data[3] == 0 };
                case 0x83:
                    return new StoreData { Content = Text(data, 1) };
                default:
                    // Any other frame: an object of no known type, which DeviceManager drops.
                    return new object();
            }
        }
        /// <summary>
        /// UTF-8 text behind a 1-byte length at index.
        /// </summary>
        private static string Text(byte[] data, int index)
        {
            return Encoding.UTF8.GetString(data, index + 1, data[index]);
        }
    }

    /// <summary>
    /// 0x81, id, text: a setting's current value.
    /// </summary>
    public class DictData
    {
        public short DictId { get; set; }
        public string DictValue { get; set; }
    }

    /// <summary>
    /// 0x82, id, result: whether the device accepted a written setting (result 0).
    /// </summary>
    public class AckData
    {
        public short DictId { get; set; }
        public bool Success { get; set; }
        public string Message
        {
            get { return Success ? "写入成功" : "写入失败"; }
        }
    }

    /// <summary>
    /// 0x83, text: one record stored on the device.
    /// </summary>
    public class StoreData
    {
        public string Content { get; set; }
    }
}
