/*
 * A ComboBox subclass with a fixed font, a grey background while disabled, and Escape/Enter keys
 * that close the form or move to the next control. When Obligatorio is true, leaving with no item
 * selected pulls focus back, turns the text red and shows an error icon through a per-instance
 * ErrorProvider. A later leave with a selection restores black text and clears the error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    [Author("Empresa Ejemplo", Url = "http://www.empresa-ejemplo.example", Version = 1.0)]
    [Author("desarrollo@empresa-ejemplo.example", Version = 1.00001)]
    [ToolboxBitmap(typeof(ComboBox))]
    public class CboMaestro : ComboBox
    {
        /// <summary>
        /// There is one provider per combo, so Clear in Validar removes only errors this control
        /// set.
        /// </summary>
        private ErrorProvider ErrProveedor = new ErrorProvider();

        public CboMaestro()
        {
            Leave += new EventHandler(CboMaestro_Leave);
            KeyPress += new KeyPressEventHandler(CboMaestro_KeyPress);
            EnabledChanged += new EventHandler(CboMaestro_EnabledChanged);
            Font = new Font("Trebuchet MS", 7.8F, FontStyle.Regular, GraphicsUnit.Point);
        }

        bool vObligatorio;
        /// <summary>
        /// Read on Leave; when it is false, no selection check runs.
        /// </summary>
        public bool Obligatorio { get; set; }

        private void CboMaestro_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled == false)
            {
                this.BackColor = Color.FromArgb(224, 224, 224);
            }
            else
            {
                this.BackColor = Color.White;
            }
        }

        private void CboMaestro_KeyPress(object sender, KeyPressEventArgs e)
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

        private void CboMaestro_Leave(object sender, EventArgs e)
        {
            if (Obligatorio)
            {
                Validar(ErrProveedor, "Seleccione un Elemento");
            }
        }

        /// <summary>
        /// A SelectedIndex below zero means no list item is selected. Calling Focus keeps the user
        /// on the control until a selection is made.
        /// </summary>
        void Validar(ErrorProvider Proveedor, string MensajeError, Image Icono = null)
        {
            if (this.SelectedIndex < 0)
            {
                this.Focus();
                this.ForeColor = Color.Red;
                ErrProveedor.SetError(this, MensajeError);
                return;
            }
            else
            {
                this.ForeColor = Color.Black;
                ErrProveedor.Clear();
            }
        }
    }
}
