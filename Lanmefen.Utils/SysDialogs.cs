/*
 * Static wrappers that show error, information, question and warning message boxes through
 * XtraMessageBoxHelper. They also raise an alert through a new Form_Alert, so callers need not
 * touch the dialog helpers directly.
 */
using System.Windows.Forms;
using Lanmefen.Notificaciones;
using Lanmefen.Constantes;

namespace Lanmefen.Utils
{
    public class SysDialogs
    {
        private static string ErrorCaption = "Error";
        private static string InfoCaption = "Información";
        private static string QuestionCaption = "Pregunta";
        private static string WarningCaption = "Advertencia";

        public static void ShowErrorMessage(string msg)
        {
            XtraMessageBoxHelper.Error(msg);
        }

        public static void ShowInfoMessage(string msg)
        {
            XtraMessageBoxHelper.Information(msg);
        }

        /// <summary>
        /// Returns true only for DialogResult.Yes. Any other result gives false.
        /// </summary>
        public static bool ShowQuestionMessage(string msg)
        {
            if (XtraMessageBoxHelper.ConfirmYesNo(msg) == DialogResult.Yes)
            {
                return true;
            }
            else return false;

        }

        public static void ShowWarningMessage(string msg)
        {
            XtraMessageBoxHelper.Warning(msg);
        }

        /// <summary>
        /// Each call builds a fresh Form_Alert and passes the message and type to it unchanged.
        /// </summary>
        public static void Alert(string msg, Enumerador.enmType type)
        {
            new Form_Alert().showAlert(msg, type);
        }
    }

}
