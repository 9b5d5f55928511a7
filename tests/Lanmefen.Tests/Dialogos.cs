using System;
using System.Linq;
using System.Windows.Forms;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Answers the modal dialog that a call opens: a timer started before the call finds the open
    /// modal form, keeps its caption and gives it the answer, which closes it.
    /// </summary>
    internal static class Dialogos
    {
        internal static string Responder(DialogResult respuesta, Action llamada)
        {
            string titulo = null;
            using (Timer reloj = new Timer { Interval = 100 })
            {
                reloj.Tick += (s, e) =>
                {
                    Form dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialogo == null) return;
                    reloj.Stop();
                    titulo = dialogo.Text;
                    dialogo.DialogResult = respuesta;
                };
                reloj.Start();
                llamada();
            }
            return titulo;
        }
    }
}
