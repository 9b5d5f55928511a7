/*
 * Wraps MessageBox.Show with fixed Spanish captions and matching icons for error, information,
 * warning and yes/no questions.
 */
using System.Windows.Forms;

namespace Lanmefen.Notificaciones
{
    /// <summary>
    /// Standard message boxes of the program, with its captions and icons.
    /// </summary>
    public static class XtraMessageBoxHelper
    {
        public static void Error(string mensaje)
        {
            MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Information(string mensaje)
        {
            MessageBox.Show(mensaje, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Warning(string mensaje)
        {
            MessageBox.Show(mensaje, "Advertencia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Only this helper returns the user's choice, DialogResult.Yes or DialogResult.No; the
        /// others return nothing.
        /// </summary>
        public static DialogResult ConfirmYesNo(string mensaje)
        {
            return MessageBox.Show(mensaje, "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
