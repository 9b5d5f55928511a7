/*
 * Each showAlert call colours the form by message type and sets the text. It then places the form
 * 10 pixels above the highest Form_Alert already open, or above the bottom of the working area
 * when none is open. Finally it shows the form and starts a four-second timer. Either the timer
 * tick or a click on the message closes it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Lanmefen.Notificaciones
{
    /// <summary>
    /// Notice that shows in the lower right corner of the screen, above the notices still open, and
    /// closes by itself.
    /// </summary>
    public class Form_Alert : Form
    {
        #region [Variables]

        private readonly Label lblMensaje = new Label();
        private readonly Timer tmrCerrar = new Timer();

        #endregion

        public Form_Alert()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(340, 70);
            ForeColor = Color.White;

            lblMensaje.Dock = DockStyle.Fill;
            lblMensaje.Padding = new Padding(12, 0, 12, 0);
            lblMensaje.TextAlign = ContentAlignment.MiddleLeft;
            lblMensaje.Font = new Font("Trebuchet MS", 10F, FontStyle.Bold);
            // The label fills the whole form, so a click anywhere on the notice closes it early.
            lblMensaje.Click += (s, e) => Close();
            Controls.Add(lblMensaje);

            // In milliseconds: the notice closes four seconds after showAlert starts the timer.
            tmrCerrar.Interval = 4000;
            tmrCerrar.Tick += (s, e) => Close();
        }

        public void showAlert(string msg, Enumerador.enmType type)
        {
            switch (type)
            {
                case Enumerador.enmType.Success:
                    BackColor = Color.SeaGreen;
                    break;
                case Enumerador.enmType.Warning:
                    BackColor = Color.DarkOrange;
                    break;
                case Enumerador.enmType.Error:
                    BackColor = Color.DarkRed;
                    break;
                default:
                    BackColor = Color.RoyalBlue;
                    break;
            }
            lblMensaje.Text = msg;

            // The search runs before Show, so only other alerts count. Example: with the working
            // area bottom at 1040 and one alert open at Top 960, arriba becomes 960. The new Top
            // is then 960 - 70 - 10 = 880.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int arriba = area.Bottom;
            foreach (Form_Alert abierto in Application.OpenForms.OfType<Form_Alert>()) arriba = Math.Min(arriba, abierto.Top);
            // The form sits 10 pixels in from the right edge of the primary screen's working area.
            Location = new Point(area.Right - Width - 10, arriba - Height - 10);
            Show();
            tmrCerrar.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer belongs to no components container, so it is released here with the form.
            if (disposing) tmrCerrar.Dispose();
            base.Dispose(disposing);
        }
    }
}
