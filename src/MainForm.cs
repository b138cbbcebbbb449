/*
 * Main window that drives the device through DeviceManager. Each button first checks for the
 * device and then sends a request. The answers come back as events: setting answers add rows to
 * pnlDicts, record answers add lines to lstStoreData, and write acknowledgements go to the rows
 * and the status line. Handlers are attached on Load and detached on FormClosed. Writing runs on a
 * worker thread behind Splash.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WifiC4Config.Command;
using WifiC4Config.Command.Data;
using WifiC4Config.Command.Model;
using WifiC4Config.UserControls;

namespace WifiC4Config
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        #region 设备应答
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The instance is shared and outlives this form, so without the removals in FormClosed
            // a closed form would keep receiving answers.
            DeviceManager.Instance.OnReceiveDictData += OnReceiveDictData;
            DeviceManager.Instance.OnReceiveStoreData += OnReceiveStoreData;
            DeviceManager.Instance.OnReceiveAckData += OnReceiveAckData;
            // Gives Splash the form it works over when ShowSplash and HideSplash are called.
            Splash.Instance.Holder = this;
        }
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            DeviceManager.Instance.OnReceiveDictData -= OnReceiveDictData;
            DeviceManager.Instance.OnReceiveStoreData -= OnReceiveStoreData;
            DeviceManager.Instance.OnReceiveAckData -= OnReceiveAckData;
        }
        /// <summary>
        /// Answers may come on another thread: runs the action on the UI thread.
        /// </summary>
        private void OnUI(Action action)
        {
            // BeginInvoke queues the action and returns at once, so the calling thread does not
            // wait for the UI update.
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
        private void OnReceiveDictData(DictData data)
        {
            // Adds one row per answer, in arrival order. CreateDict throws for an id that is not
            // in DictItemManager's table.
            OnUI(() => pnlDicts.Controls.Add(new DictCtrl(DictItemManager.Instance.CreateDict(data.DictId, data.DictValue))));
        }
        private void OnReceiveStoreData(StoreData data)
        {
            OnUI(() => lstStoreData.Items.Add(data.Content));
        }
        private void OnReceiveAckData(AckData data)
        {
            OnUI(() =>
            {
                // Every row receives the ack, but as FormTests shows, only the row with the same
                // id displays it. The foreach cast needs pnlDicts to hold only DictCtrl rows.
                foreach (DictCtrl row in pnlDicts.Controls)
                    row.SetAckData(data.DictId, data.Message);
                lbStatus.Text = data.DictId + " " + data.Message;
            });
        }
        #endregion

        #region 按钮
        private bool CheckDevice()
        {
            if (DeviceManager.Instance.CheckDevice())
                return true;
            lbStatus.Text = "未检测到设备";
            return false;
        }
        private void btnReadDict_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            // Old rows are cleared before the request, so the answers rebuild the panel instead of
            // adding to it.
            pnlDicts.Controls.Clear();
            DeviceManager.Instance.ReadDeviceDict(DictItemManager.Instance.DictIds);
            lbStatus.Text = "已发送读取参数";
        }
        private void btnWriteDict_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            // Only ticked rows are written. If none is ticked, an empty list is passed on.
            var rows = pnlDicts.Controls.Cast<DictCtrl>().Where(a => a.Selected).ToList();
            // Every ticked row is verified, so each failing row shows its error.
            if (rows.Count(a => !a.Verify()) > 0)
                return;
            // The items are taken on the UI thread before the worker starts, so the worker never
            // reads controls.
            var dictList = rows.Select(a => a.DictItem).ToList();
            Splash.Instance.ShowSplash();
            // The write runs off the UI thread so the window stays responsive while Splash is
            // shown. HideSplash goes back through OnUI because the worker must not touch the form.
            new Thread(() =>
            {
                DeviceManager.Instance.WriteDeviceDict(dictList);
                OnUI(Splash.Instance.HideSplash);
            }).Start();
        }
        private void btnReadStoreData_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            // Cleared first, so the list shows only the records from this read.
            lstStoreData.Items.Clear();
            DeviceManager.Instance.ReadStoreData();
        }
        private void btnClearStoreData_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            lbStatus.Text = "已发送清除存储数据";
            DeviceManager.Instance.ClearStoreData();
        }
        private void btnTiming_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            lbStatus.Text = "已发送校时";
            DeviceManager.Instance.Timing();
        }
        private void btnRestart_Click(object sender, EventArgs e)
        {
            if (!CheckDevice())
                return;
            lbStatus.Text = "已发送重启设备";
            DeviceManager.Instance.Restart();
        }
        #endregion
    }
}
