/*
 * A NumericUpDown subclass that shows silver text on a grey background while disabled, returns to
 * black on white when enabled, and moves focus to the next control on Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class NudMaestro : NumericUpDown
    {
        public NudMaestro()
        {
            InitializeComponent();
        }

        private void NudMaestro_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == false)
            {
                this.BackColor = Color.FromArgb(220, 225, 225);
                this.ForeColor = Color.Silver;
            }
            else
            {
                this.BackColor = Color.White;
                this.ForeColor = Color.Black;
            }
        }

        private void NudMaestro_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Moves forward among tab stops, enters nested children, and wraps from the last
                // control back to the first.
                this.FindForm().SelectNextControl(this, true, true, true, true);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NudMaestro_KeyPress);
            this.EnabledChanged += new System.EventHandler(this.NudMaestro_EnabledChanged);
            this.ResumeLayout(false);
        }

    }
}
