/*
 * Presents one DictItem as an editable row: a description label, a value editor, a checkbox
 * marking the row for writing, and a red label for errors and acknowledgements. On load the editor
 * becomes a drop-down when the item supplies value descriptions, and a text box otherwise. The
 * owner checks Selected and Verify, then reads DictItem, which copies the shown value back into
 * the item.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WifiC4Config.Command.Model;

namespace WifiC4Config.UserControls
{
    public partial class DictCtrl : UserControl
    {
        private DictItem dictItem;
        public DictItem DictItem
        {
            // Reading this property writes the on-screen value back into the shared DictItem
            // before returning it. Whichever input is visible is the source; a drop-down with
            // nothing selected leaves the value as it is.
            get
            {
                if (txtDictValue.Visible)
                {
                    dictItem.DictValue = txtDictValue.Text;
                }
                else
                {
                    TVItem item = cbbDictValue.SelectedItem as TVItem;
                    if (item != null)
                        dictItem.DictValue = item.Value;
                }
                return dictItem;
            }
        }
        public bool Selected
        {
            get { return chkWriteDict.Checked; }
        }
        public DictCtrl(DictItem item)
        {
            InitializeComponent();
            // The fields are filled only in the Load handler, so the item has to be set here,
            // before the control is shown.
            dictItem = item;
        }

        private void DictCtrl_Load(object sender, EventArgs e)
        {
            lbDescription.Text = dictItem.Description;
            txtDictValue.Text = dictItem.DictValue;
            chkWriteDict.Visible = !dictItem.ReadOnly;
            txtDictValue.Enabled = !dictItem.ReadOnly;
            if(dictItem.ValueDescription != null)
            {
                txtDictValue.Visible = false;
                cbbDictValue.Visible = true;
                // ValueDescription keys are the display texts and its values are the stored
                // values, so the drop-down shows text while DictItem reads back Value.
                foreach (var item in dictItem.ValueDescription.Keys)
                {
                    cbbDictValue.Items.Add(new TVItem() { Text = item, Value = dictItem.ValueDescription[item] });
                }
                // Preselects the entry whose stored value equals the current one. With no match
                // nothing is selected, and the DictItem getter then keeps the old value.
                var t = cbbDictValue.Items.Cast<TVItem>().ToList().Find(a => a.Value == dictItem.DictValue);
                if(t!= null)
                {
                    cbbDictValue.SelectedItem = t;
                } 
            }
        }
        public void SetAckData(short dictId, string message)
        {
            // Each row may receive any acknowledgement; it shows only one carrying its own id, and
            // read-only rows ignore them.
            if (dictId == dictItem.DictId && !dictItem.ReadOnly)
            {
                lbInfo.Text = message;
            }
        }
        public bool Verify()
        {
            // Only free text is validated. Drop-down values come from the item's own list, so that
            // path returns true.
            if (txtDictValue.Visible)
            {
                string errorInfo = "";
                if (dictItem.Verify(txtDictValue.Text, out errorInfo))
                {
                    return true;
                }
                else
                {
                    lbInfo.Text = errorInfo;
                    return false;
                }
            }
            return true;
        }

        private void chkWriteDict_CheckStateChanged(object sender, EventArgs e)
        {
            // Unchecking clears an earlier message so it does not linger on a row that will not be
            // written.
            if (!chkWriteDict.Checked)
            {
                lbInfo.Text = "";
            }
        }

        private void lbDescription_DoubleClick(object sender, EventArgs e)
        {
            // Copies the description and id joined by a colon, for example Rate:12.
            Clipboard.SetText(lbDescription.Text + ":" + dictItem.DictId);
        }
    }
}
