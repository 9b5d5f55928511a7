/*
 * Checks the message boxes and alert notices of SysDialogs from the outside: Dialogos.Responder
 * runs each call and answers its box with the given result, and the alert tests inspect the
 * Form_Alert windows left in Application.OpenForms. The shared collection keeps these tests from
 * running in parallel, so each one sees only its own windows.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lanmefen.Notificaciones;
using Lanmefen.Utils;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Message boxes and alert notices of Lanmefen.Utils.SysDialogs, over Lanmefen.Notificaciones.
    /// </summary>
    [Collection("Pantalla")]
    public class SysDialogsTest
    {
        [Fact]
        public void Mensajes_MuestranCadaTipoConSuTitulo()
        {
            Assert.Equal("Error", Dialogos.Responder(DialogResult.OK, () => SysDialogs.ShowErrorMessage("No se pudo grabar")));
            Assert.Equal("Información", Dialogos.Responder(DialogResult.OK, () => SysDialogs.ShowInfoMessage("Grabado")));
            Assert.Equal("Advertencia", Dialogos.Responder(DialogResult.OK, () => SysDialogs.ShowWarningMessage("Revise los datos")));
        }

        [Fact]
        public void ShowQuestionMessage_TrueSoloConSi()
        {
            // Each flag starts opposite to its expected value, so the asserts prove the call
            // really assigned it.
            bool si = false, no = true;
            Assert.Equal("Pregunta", Dialogos.Responder(DialogResult.Yes, () => si = SysDialogs.ShowQuestionMessage("¿Eliminar?")));
            Dialogos.Responder(DialogResult.No, () => no = SysDialogs.ShowQuestionMessage("¿Eliminar?"));

            Assert.True(si);
            Assert.False(no);
        }

        [Fact]
        public void Alert_MuestraElAvisoDeSuTipoYSeCierraSolo()
        {
            SysDialogs.Alert("Planilla cerrada", Enumerador.enmType.Error);

            // Single assumes no alert from another test is still open.
            Form aviso = Application.OpenForms.OfType<Form_Alert>().Single();
            Assert.True(aviso.Visible);
            Assert.Equal(Color.DarkRed, aviso.BackColor);
            Assert.Equal("Planilla cerrada", aviso.Controls[0].Text);
            // Pumps messages for up to 60 × 100 ms, about six seconds, so the alert can close
            // itself while the test thread waits.
            for (int i = 0; i < 60 && !aviso.IsDisposed; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(aviso.IsDisposed);
        }

        [Fact]
        public void Alert_ColocaCadaAvisoNuevoSobreLosAbiertos()
        {
            SysDialogs.Alert("Planilla calculada", Enumerador.enmType.Success);
            SysDialogs.Alert("Boletas enviadas", Enumerador.enmType.Info);

            Form_Alert[] avisos = Application.OpenForms.OfType<Form_Alert>().ToArray();
            Rectangle primero = avisos[0].Bounds, segundo = avisos[1].Bounds;
            // Closing before the assert leaves no alerts behind, even when the assert fails.
            foreach (Form aviso in avisos) aviso.Close();
            // Screen Y grows downward, so the newer alert lies above the older one only when its
            // Bottom is less than the older one's Top.
            Assert.True(segundo.Bottom < primero.Top);
        }
    }
}
