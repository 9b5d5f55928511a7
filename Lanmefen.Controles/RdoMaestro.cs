/*
 * A RadioButton subclass that turns silver while focused and clears its background when focus
 * leaves. Every layout pass reapplies a bold font and a transparent background. Callers can set
 * Tipo to tag the button with an EnumTipo category; the control never reads it. Escape closes the
 * containing form, and Enter moves focus onward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class RdoMaestro : RadioButton
    {

        public enum EnumTipo
        {
            Normal,
            MonedaLocal,
            MonedaExtranjera,
        }

        private EnumTipo vTipo;

        public RdoMaestro.EnumTipo Tipo
        {
            get { return vTipo; }
            set { vTipo = value; }
        }

        public RdoMaestro()
        {
            InitializeComponent();
        }

        private void RdoMaestro_GotFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.Silver;
        }

        private void RdoMaestro_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Escape))
            {
                if (this.FindForm() != null)
                {
                    this.FindForm().Close();
                }
            }

            if (e.KeyChar == '\r')
            {
                this.FindForm().SelectNextControl(this, true, true, true, true);
            }
        }

        private void RdoMaestro_Layout(object sender, LayoutEventArgs e)
        {
            // A new Font object is created on each layout pass, which replaces any font set
            // elsewhere.
            this.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            this.BackColor = Color.Transparent;
        }

        private void RdoMaestro_LostFocus(object sender, EventArgs e)
        {
            // Color.Empty makes BackColor fall back to the ambient parent background instead of
            // staying Transparent.
            this.BackColor = Color.Empty;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LostFocus += new System.EventHandler(this.RdoMaestro_LostFocus);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.RdoMaestro_Layout);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RdoMaestro_KeyPress);
            this.GotFocus += new System.EventHandler(this.RdoMaestro_GotFocus);
            this.BackColor = Color.Transparent;
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);
        }
    }
}
