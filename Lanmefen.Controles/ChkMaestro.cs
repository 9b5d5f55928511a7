/*
 * A CheckBox subclass that keeps a transparent background except while focused, when it turns
 * silver. Every layout pass reapplies a shared bold font and the transparent background. Escape
 * closes the containing form, and Enter moves focus to the next control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    public class ChkMaestro : CheckBox
    {
        /// <summary>
        /// This field is static, so every instance shares one Font object instead of creating one
        /// per layout.
        /// </summary>
        private static readonly Font Fuente = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

        public ChkMaestro()
        {
            InitializeComponent();
            this.BackColor = Color.Transparent;
        }

        private void ChkMaestro_GotFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.Silver;
        }

        private void ChkMaestro_KeyPress(object sender, KeyPressEventArgs e)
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

        /// <summary>
        /// Runs on each layout pass, so a Font or BackColor set by a designer or caller is
        /// overwritten the next time layout occurs.
        /// </summary>
        private void ChkMaestro_Layout(object sender, LayoutEventArgs e)
        {
            this.Font = Fuente;
            this.BackColor = Color.Transparent;
        }

        private void ChkMaestro_LostFocus(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LostFocus += new System.EventHandler(this.ChkMaestro_LostFocus);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ChkMaestro_Layout);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ChkMaestro_KeyPress);
            this.GotFocus += new System.EventHandler(this.ChkMaestro_GotFocus);
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);
        }
    }
}
