/*
 * A DateTimePicker subclass that shows short dates and ties its colors to state. It takes a tinted
 * background while focused, white after focus leaves, and silver text on a grey background while
 * disabled. Escape closes the containing form, and Enter moves focus to the next control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class DtpMaestro : DateTimePicker
    {
        public DtpMaestro()
        {
            InitializeComponent();
        }

        private void DtpMaestro_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled == false)
            {
                this.BackColor = Color.FromArgb(220, 225, 225);
                this.ForeColor = Color.Silver;
            }
            else
            {
                // Enabling sets white even when the control holds focus, so the focus tint returns
                // only at the next GotFocus.
                this.BackColor = Color.White;
                this.ForeColor = Color.Black;
            }
        }

        private void DtpMaestro_GotFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(204, 226, 244);
        }

        private void DtpMaestro_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Escape))
            {
                if (this.FindForm() != null)
                {
                    FindForm().Close();
                }
            }

            if (e.KeyChar == '\r')
            {
                FindForm().SelectNextControl(this, true, true, true, true);
            }
        }

        /// <summary>
        /// Called once from the constructor, so each handler is attached exactly once per instance.
        /// The Short format shows only the date part.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LostFocus += new System.EventHandler(this.DtpMaestro_LostFocus);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DtpMaestro_KeyPress);
            this.GotFocus += new System.EventHandler(this.DtpMaestro_GotFocus);
            this.EnabledChanged += new System.EventHandler(this.DtpMaestro_EnabledChanged);
            Format = DateTimePickerFormat.Short;
            this.ResumeLayout(false);
        }

        private void DtpMaestro_LostFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }
    }
}
