// Stand-in for the Windows USB HID library and for the WiFi C4 device behind it, neither of which
// can be had here. It lists one plugged device (VID 0483, PID 0003); the device keeps its settings
// and stored records in memory and answers the program's frames in the wire format of
// WifiC4Config.Command.Data, on the sending thread. A restart drops the connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UsbHid
{
    /// <summary>
    /// A message for the device: its bytes on the wire.
    /// </summary>
    public interface IMessage
    {
        byte[] GetBytes();
    }

    public class UsbHidDevice
    {
        private const int Vid = 0x0483, Pid = 0x0003;
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private static UsbHidDevice _instance;
        public delegate void DataReceivedHandler(byte[] data);
        public event DataReceivedHandler onDataReceived;
        public static UsbHidDevice Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UsbHidDevice();
                return _instance;
            }
        }
        public bool IsDeviceConnected { get; private set; }

        #region 设备内存
        private readonly Dictionary<short, string> settings = new Dictionary<short, string>
        {
            { 5001, "C4-0001" }, { 5002, "C4-AP" }, { 5003, "8080" }, { 5004, "1" }
        };
        private readonly List<string> records = new List<string>
        {
            "2000-01-01 00:10:00 浓度 12", "2000-01-01 00:20:00 浓度 15", "2000-01-01 00:30:00 浓度 61 报警"
        };
        /// <summary>
        /// The device clock runs on from 2000-01-01 00:00:00 at power-on.
        /// </summary>
        private TimeSpan clockOffset = new DateTime(2000, 1, 1) - DateTime.Now;
        #endregion

        public static void GetHidDeviceList(ref List<string> list)
        {
            list.Add(@"\\?\hid#vid_0483&pid_0003#6&2b5c8e1&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}");
        }
        public bool OpenDevice(int vid, int pid)
        {
            IsDeviceConnected = vid == Vid && pid == Pid;
            return IsDeviceConnected;
        }
        public void SendMessage(IMessage message)
        {
            if (IsDeviceConnected)
                Receive(message.GetBytes());
        }

        private void Receive(byte[] frame)
        {
            switch (frame[0])
            {
                case 0x01:
                    for (int i = 0; i < frame[1]; i++)
                    {
                        short id = BitConverter.ToInt16(frame, 2 + 2 * i);
                        string value = Read(id);
                        if (value != null)
                            Answer(0x81, BitConverter.GetBytes(id), Text(value));
                    }
                    break;
                case 0x02:
                    for (int i = 0, pos = 2; i < frame[1]; i++)
                    {
                        short id = BitConverter.ToInt16(frame, pos);
                        string value = Encoding.UTF8.GetString(frame, pos + 3, frame[pos + 2]);
                        pos += 3 + frame[pos + 2];
                        Answer(0x82, BitConverter.GetBytes(id), new byte[] { (byte)(Write(id, value) ? 0 : 1) });
                    }
                    break;
                case 0x03:
                    foreach (var record in records.ToArray())
                        Answer(0x83, Text(record));
                    break;
                case 0x04:
                    IsDeviceConnected = false;
                    break;
            }
        }
        private string Read(short id)
        {
            if (id == 5006)
                return (DateTime.Now + clockOffset).ToString(TimeFormat);
            if (id == 5016)
                return records.Count.ToString();
            string value;
            return settings.TryGetValue(id, out value) ? value : null;
        }
        private bool Write(short id, string value)
        {
            DateTime time;
            if (id == 5006 && DateTime.TryParseExact(value, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                clockOffset = time - DateTime.Now;
            else if (id == 5016 && value == "0")
                records.Clear();
            else if (settings.ContainsKey(id))
                settings[id] = value;
            else
                return false;
            return true;
        }
        private static byte[] Text(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            byte[] text = new byte[bytes.Length + 1];
            text[0] = (byte)bytes.Length;
            bytes.CopyTo(text, 1);
            return text;
        }
        private void Answer(byte type, params byte[][] parts)
        {
            var frame = new List<byte> { type };
            foreach (var part in parts)
                frame.AddRange(part);
            onDataReceived?.Invoke(frame.ToArray());
        }
    }
}
