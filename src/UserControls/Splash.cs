/*
 * Shows one shared busy overlay, centred over a holder control, while an operation runs.
 * ShowSplash disables the holder's children, remembering which were enabled, adds the overlay on
 * top and follows the holder's resizes. HideSplash re-enables those controls, removes the overlay
 * and stops following. Holder must be set first, since both calls do nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WifiC4Config.UserControls
{
    public partial class Splash : UserControl
    {
        static Splash _instance;
        Control _Holder;
        // What ShowSplash disabled: HideSplash enables only these.
        List<Control> _Disabled = new List<Control>();
        public static Splash Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Splash();
                }
                return _instance;
            }
        }
        public Control Holder
        {
            set
            {
                _Holder = value;
                // Centres the overlay at once instead of waiting for the first resize.
                Holder_SizeChanged(null, null);
            }
        }
        public Splash()
        {
            InitializeComponent();
            this.Visible = false;
        }
        public void ShowSplash()
        {
            if (_Holder != null)
            {
                foreach (Control item in _Holder.Controls)
                {
                    if (item.Enabled)
                        _Disabled.Add(item);
                    item.Enabled = false;
                }
                // Removing before adding keeps a single subscription when ShowSplash runs twice
                // without HideSplash.
                _Holder.SizeChanged -= Holder_SizeChanged;
                _Holder.SizeChanged += Holder_SizeChanged;
                _Holder.Controls.Add(this);
                this.Enabled = true;
                this.Visible = true;
                this.Show();
                this.BringToFront();
            }
        }
        public void HideSplash()
        {
            if (_Holder != null)
            {
                foreach (Control item in _Disabled)
                {
                    item.Enabled = true;
                }
                _Disabled.Clear();
                _Holder.SizeChanged -= Holder_SizeChanged;
                _Holder.Controls.Remove(this);
                this.Visible = false;
            }
        }
        private void Holder_SizeChanged(object sender, EventArgs e)
        {
            // Example: a 635×264 holder with the 435×64 overlay gives Left 100 and Top 100. A
            // holder smaller than the overlay gives negative offsets.
            this.Left = (_Holder.Width - this.Width) / 2;
            this.Top = (_Holder.Height - this.Height) / 2;
        }
    }
}
