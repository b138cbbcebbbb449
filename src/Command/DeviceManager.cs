/*
 * Wraps the USB HID link to one device, identified by a fixed vendor/product pair, as a single
 * shared instance. CheckDevice scans the HID device list and sets IsDeviceInserted. Every send
 * method checks that flag, opens the connection on demand, then queues a command. Replies are not
 * returned by the send methods. The HID layer's data callback is parsed and passed to one of three
 * typed events, so callers subscribe to those events before sending.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UsbHid;
using WifiC4Config.Command.Data;
using WifiC4Config.Command.Model;

namespace WifiC4Config.Command
{
    public class DeviceManager
    {
        private static DeviceManager _instance;
        #region 公共属性区
        public delegate void OnReceiveDictDataHandler(DictData data);
        public delegate void OnReceiveStoreDataHandler(StoreData data);
        public delegate void OnReceiveAckDataHandler(AckData data);
        public event OnReceiveDictDataHandler OnReceiveDictData;
        public event OnReceiveStoreDataHandler OnReceiveStoreData;
        public event OnReceiveAckDataHandler OnReceiveAckData;
        /// <summary>
        /// Created lazily on first access. The private constructor subscribes to the HID data
        /// callback, so the subscription is made once, when the instance is built.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DeviceManager();
                return _instance;
            }
        }
        /// <summary>
        /// Within this class only CheckDevice sets this. Until the device has been found, every
        /// send method returns false without touching the HID layer.
        /// </summary>
        public bool IsDeviceInserted { get; set; }
        #endregion

        #region 私有属性区
        /// <summary>
        /// Hex digit strings. They are used as-is to build the path match in CheckDevice, and
        /// parsed with NumberStyles.HexNumber when opening the device.
        /// </summary>
        private string vid = "0483";
        private string pid = "0003";
        #endregion
        private DeviceManager()
        {
            UsbHidDevice.Instance.onDataReceived += Instance_onDataReceived;            
        }
        public bool CheckDevice()
        {
            List<string> list = new List<string>();
            UsbHidDevice.GetHidDeviceList(ref list);
            // Matches a substring of each device path, for example "vid_0483&pid_0003". The
            // comparison is case-sensitive, and any single match counts as inserted.
            var exist = list.Find(a => a.Contains("vid_" + vid + "&pid_" + pid)) != null;
            IsDeviceInserted = exist;
            return exist;
        }
        private void Instance_onDataReceived(byte[] data)
        {
            var dataObj = DataResolver.Resolver(data);
            // Dispatches on the runtime type name of the parsed object. A type not listed here is
            // dropped silently, and an event with no subscribers is skipped by the
            // null-conditional call.
            switch (dataObj.GetType().Name)
            {
                case "DictData":
                    OnReceiveDictData?.Invoke(dataObj as DictData);
                    break;
                case "StoreData":
                    OnReceiveStoreData?.Invoke(dataObj as StoreData);
                    break;
                case "AckData":
                    OnReceiveAckData?.Invoke(dataObj as AckData);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// A true result means the request was sent, not answered; the values arrive later through
        /// OnReceiveDictData.
        /// </summary>
        public bool ReadDeviceDict(params Int16[] dictIds)
        {
            if (IsDeviceInserted)
            {
                // The connection is opened only when not already connected, so the first command
                // after insertion establishes it and later commands reuse it.
                if(!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                UsbHidDevice.Instance.SendMessage(new ReadDict(dictIds));
                return true;
            }
            else
                return false;
        }

        public bool WriteDeviceDict(List<DictItem> dictList)
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                // Each item goes in its own WriteDict message followed by a 500 ms pause, so the
                // calling thread blocks for about n × 0.5 s. For example, four items take roughly
                // two seconds.
                foreach (var item in dictList)
                {
                    UsbHidDevice.Instance.SendMessage(new WriteDict(new DictItem[] { item }));
                    Thread.Sleep(500);
                }
                return true;
            }
            else
                return false;
        }
        public bool ReadStoreData()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                UsbHidDevice.Instance.SendMessage(new ReadStoreData());
                return true;
            }
            else
                return false;
        }
        public bool Restart()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                UsbHidDevice.Instance.SendMessage(new RestartDevice());
                return true;
            }
            return false;
        }
        public bool Timing()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                // Sends the host's local clock as one dictionary write, formatted as a string with
                // a 24-hour pattern and fixed-width fields.
                DictItem dict = DictItemManager.Instance.CreateDict(5006, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                UsbHidDevice.Instance.SendMessage(new WriteDict(new DictItem[] { dict }));
                return true;
            }
            return false;
        }
        public bool ClearStoreData()
        {
            if (IsDeviceInserted)
            {
                if (!UsbHidDevice.Instance.IsDeviceConnected)
                    UsbHidDevice.Instance.OpenDevice(int.Parse(vid, NumberStyles.HexNumber), int.Parse(pid, NumberStyles.HexNumber));
                // Clears stored data by sending a one-item dictionary write with the string "0",
                // not a dedicated command.
                DictItem dict = DictItemManager.Instance.CreateDict(5016, "0");
                UsbHidDevice.Instance.SendMessage(new WriteDict(new DictItem[] { dict }));
                return true;
            }
            return false;
        }
    }
}
