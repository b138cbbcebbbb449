/*
 * Tests the setting rows, Splash and MainForm on real forms. Row builds a DictCtrl from
 * DictItemManager and places it 25 pixels below the previous control, so rows do not overlap.
 * Child controls are looked up by name, so these tests depend on the control names inside DictCtrl
 * and MainForm.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WifiC4Config.Command;
using WifiC4Config.Command.Model;
using WifiC4Config.UserControls;
using Xunit;

namespace WifiC4Config.Tests
{
    public class FormTests
    {
        private static DictCtrl Row(Form form, short id, string value)
        {
            var row = new DictCtrl(DictItemManager.Instance.CreateDict(id, value)) { Top = form.Controls.Count * 25 };
            form.Controls.Add(row);
            return row;
        }

        [Fact]
        public void DictCtrl_ShowsTheItemAndHandsTheEditedValueBack()
        {
            using (var form = new Form())
            {
                // 5004 offers two choices with stored values 1 and 0. The last row uses "2", which
                // is neither, to check that an unknown value is kept unchanged.
                var port = Row(form, 5003, "8080");
                var alarm = Row(form, 5004, "1");
                var number = Row(form, 5001, "C4-0001");
                var unknownAlarm = Row(form, 5004, "2");
                // The form is shown before Visible is checked, since Visible reports false for
                // controls on a form that is not shown.
                form.Show();
                var alarmBox = (ComboBox)alarm.Controls["cbbDictValue"];
                Assert.Equal("开启", alarmBox.Text);
                Assert.False(alarm.Controls["txtDictValue"].Visible);
                Assert.True(port.Controls["chkWriteDict"].Visible);
                Assert.False(number.Controls["chkWriteDict"].Visible);

                port.Controls["txtDictValue"].Text = "9000";
                // Index 1 is the second choice, 关闭, whose stored value is 0.
                alarmBox.SelectedIndex = 1;
                Assert.Equal("9000", port.DictItem.DictValue);
                Assert.Equal("0", alarm.DictItem.DictValue);
                Assert.Equal("2", unknownAlarm.DictItem.DictValue);
            }
        }

        [Fact]
        public void DictCtrl_ShowsVerifyErrorAndOnlyItsOwnAck()
        {
            using (var form = new Form())
            {
                var port = Row(form, 5003, "8080");
                form.Show();
                var info = port.Controls["lbInfo"];
                port.Controls["txtDictValue"].Text = "";
                Assert.False(port.Verify());
                Assert.Equal("参数值不能为空", info.Text);

                // An ack for another id leaves this row's message alone, so each row shows only
                // its own write result.
                port.SetAckData(5002, "写入成功");
                Assert.Equal("参数值不能为空", info.Text);
                port.SetAckData(5003, "写入成功");
                Assert.Equal("写入成功", info.Text);
            }
        }

        [Fact]
        public void Splash_HideSplash_LeavesDisabledControlsDisabled()
        {
            using (var form = new Form())
            {
                var port = Row(form, 5003, "8080");
                var alarm = Row(form, 5004, "1");
                // A control disabled before ShowSplash must still be disabled after HideSplash,
                // while the other row is enabled again.
                port.Enabled = false;
                Splash.Instance.Holder = form;
                Splash.Instance.ShowSplash();
                Splash.Instance.HideSplash();
                Assert.False(port.Enabled);
                Assert.True(alarm.Enabled);
            }
        }

        [Fact]
        public void MainForm_ReadDictClick_AddsARowForEachSettingWithTheDeviceValue()
        {
            var values = new Dictionary<short, string>();
            DeviceManager.OnReceiveDictDataHandler handler = a => values[a.DictId] = a.DictValue;
            using (var form = new MainForm())
            {
                form.Show();
                // The device answers during the click, so both the rows and the recorded values
                // are in place when PerformClick returns.
                DeviceManager.Instance.OnReceiveDictData += handler;
                ((Button)form.Controls["btnReadDict"]).PerformClick();
                DeviceManager.Instance.OnReceiveDictData -= handler;

                var rows = form.Controls["pnlDicts"].Controls.Cast<DictCtrl>().Select(a => a.DictItem).ToList();
                // The rows must follow DictIds in the same order, which holds only if the device
                // answers every id in the table.
                Assert.Equal(DictItemManager.Instance.DictIds, rows.Select(a => a.DictId));
                Assert.All(rows, a => Assert.Equal(values[a.DictId], a.DictValue));
                // Closing raises FormClosed, which detaches MainForm's handlers from the shared
                // DeviceManager before later tests run.
                form.Close();
            }
        }
    }
}
