/*
 * Tests DeviceManager against the UsbHid device of this build. That device answers while the call
 * is still running, so events raised by a call can be checked right after it. Read and CountEvents
 * attach handlers around one action and detach them afterwards, so no handler stays on the shared
 * instances between tests. xUnit makes a new instance per test, so the constructor's CheckDevice
 * runs again before each test and undoes any test that leaves the device marked as not inserted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UsbHid;
using WifiC4Config.Command;
using WifiC4Config.Command.Data;
using WifiC4Config.Command.Model;
using Xunit;

// DeviceManager and UsbHidDevice are singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WifiC4Config.Tests
{
    public class DeviceManagerTests
    {
        private readonly DeviceManager device = DeviceManager.Instance;

        public DeviceManagerTests()
        {
            device.CheckDevice();
        }
        private Dictionary<short, string> Read(params short[] ids)
        {
            var values = new Dictionary<short, string>();
            // A later answer for the same id overwrites the earlier one, so the result has one
            // entry per id answered.
            DeviceManager.OnReceiveDictDataHandler handler = a => values[a.DictId] = a.DictValue;
            device.OnReceiveDictData += handler;
            device.ReadDeviceDict(ids);
            device.OnReceiveDictData -= handler;
            return values;
        }
        private int CountEvents(Action action)
        {
            int count = 0;
            DeviceManager.OnReceiveDictDataHandler dict = a => count++;
            DeviceManager.OnReceiveStoreDataHandler store = a => count++;
            DeviceManager.OnReceiveAckDataHandler ack = a => count++;
            device.OnReceiveDictData += dict;
            device.OnReceiveStoreData += store;
            device.OnReceiveAckData += ack;
            action();
            device.OnReceiveDictData -= dict;
            device.OnReceiveStoreData -= store;
            device.OnReceiveAckData -= ack;
            return count;
        }

        [Fact]
        public void CheckDevice_FindsTheDevice()
        {
            device.IsDeviceInserted = false;
            Assert.True(device.CheckDevice());
            Assert.True(device.IsDeviceInserted);
        }

        [Fact]
        public void ReadDeviceDict_AnswersEachIdTheDeviceHas()
        {
            // The device has no value for 1234, so no answer comes and it is missing from the
            // keys. 5001 and 5004 come back in the order they were asked.
            var values = Read(5001, 5004, 1234);
            Assert.Equal(new short[] { 5001, 5004 }, values.Keys);
            Assert.Equal("C4-0001", values[5001]);
        }

        [Fact]
        public void WriteDeviceDict_StoresAndAcksEachItem()
        {
            var acks = new List<AckData>();
            DeviceManager.OnReceiveAckDataHandler handler = acks.Add;
            device.OnReceiveAckData += handler;
            // 5006 is the clock, which only accepts the form yyyy-MM-dd HH:mm:ss. So "yesterday"
            // is refused with result 1 (Success false), while 5002 is stored.
            device.WriteDeviceDict(new List<DictItem>
            {
                DictItemManager.Instance.CreateDict(5002, "办公室-5G"),
                DictItemManager.Instance.CreateDict(5006, "yesterday")
            });
            device.OnReceiveAckData -= handler;
            Assert.Equal(new[] { "5002 写入成功", "5006 写入失败" }, acks.Select(a => a.DictId + " " + a.Message));
            // Reading the value back proves the write reached the device, not only that it was
            // acked.
            Assert.Equal("办公室-5G", Read(5002)[5002]);
        }

        [Fact]
        public void ReadStoreData_ThenClearStoreData_LeavesNoRecords()
        {
            var records = new List<StoreData>();
            DeviceManager.OnReceiveStoreDataHandler handler = records.Add;
            device.OnReceiveStoreData += handler;
            device.ReadStoreData();
            Assert.NotEmpty(records);
            // Setting 5016 counts the stored records, so it must equal the number of records just
            // read.
            Assert.Equal(records.Count.ToString(), Read(5016)[5016]);

            records.Clear();
            device.ClearStoreData();
            device.ReadStoreData();
            device.OnReceiveStoreData -= handler;
            Assert.Empty(records);
            Assert.Equal("0", Read(5016)[5016]);
        }

        [Fact]
        public void Timing_SetsTheDeviceClockToThePcTime()
        {
            device.Timing();
            var clock = DateTime.ParseExact(Read(5006)[5006], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The clock is read back with no fraction of a second, so it can lag DateTime.Now by
            // up to a second plus the time the calls take. The bounds leave room for that.
            Assert.InRange((DateTime.Now - clock).TotalSeconds, -1, 3);
        }

        [Fact]
        public void Restart_DropsTheConnectionAndTheNextSendReopensIt()
        {
            // Restart sends 0x04, after which the device reports itself disconnected. The single
            // answer to the next read shows that sending again reconnected it.
            device.Restart();
            Assert.False(UsbHidDevice.Instance.IsDeviceConnected);
            Assert.Single(Read(5001));
        }

        [Fact]
        public void NoDeviceInserted_SendsNothing()
        {
            // This first read makes sure the device is connected before the flag is cleared, so
            // the last assertion shows that Restart sent nothing.
            Read(5001);
            device.IsDeviceInserted = false;
            int events = CountEvents(() =>
            {
                // With IsDeviceInserted false, the reads and the write return false and nothing
                // reaches the device, so no event is counted.
                Assert.False(device.ReadDeviceDict(5001));
                Assert.False(device.WriteDeviceDict(new List<DictItem> { DictItemManager.Instance.CreateDict(5002, "x") }));
                Assert.False(device.ReadStoreData());
                device.ClearStoreData();
                device.Timing();
                device.Restart();
            });
            Assert.Equal(0, events);
            Assert.True(UsbHidDevice.Instance.IsDeviceConnected);
        }

        [Fact]
        public void UnknownFrame_IsDroppedWithNoEvent()
        {
            // The frame handler is private, so it is reached by reflection and fed a frame whose
            // first byte matches no known type.
            var receive = typeof(DeviceManager).GetMethod("Instance_onDataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(0, CountEvents(() => receive.Invoke(device, new object[] { new byte[] { 0x7F, 0x8D, 0x13 } })));
        }

        [Fact]
        public void Verify_RefusesEmptyAndMalformedValues()
        {
            // 5003 has the pattern ^\d+$. "" fails the empty check before the pattern is tried,
            // "80a" fails the pattern, and "9000" passes.
            var port = DictItemManager.Instance.CreateDict(5003, "8080");
            string error;
            Assert.False(port.Verify("", out error));
            Assert.Equal("参数值不能为空", error);
            Assert.False(port.Verify("80a", out error));
            Assert.Equal("参数格式不正确", error);
            Assert.True(port.Verify("9000", out error));
        }
    }
}
