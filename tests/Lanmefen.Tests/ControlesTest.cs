/*
 * Tests the Lanmefen.Controles controls by hosting them in a shown form and typing characters into
 * them through WndProc. Moving focus between them triggers their enter and leave handling. Their
 * colors are then read both as properties and as painted pixels. Setting is checked against the
 * registry emulation that Mono keeps in the folder named by MONO_REGISTRY_PATH. The collection
 * Pantalla keeps these window tests from running alongside the other tests in it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Lanmefen.Controles;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Controls of Lanmefen.Controles, hosted in a form as the front end hosts them.
    /// </summary>
    [Collection("Pantalla")]
    public class ControlesTest
    {
        /// <summary>
        /// Types the keys into the control as the keyboard does (a WM_CHAR message each).
        /// </summary>
        private static void Teclear(Control control, string teclas)
        {
            // WndProc is protected, so it is called through reflection; Handle creates the window
            // if needed, and each char goes as the wParam of message 0x0102, reaching the
            // control's key handling as real typing would.
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char tecla in teclas)
            {
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x0102, (IntPtr)tecla, IntPtr.Zero) });
            }
        }

        private static Form Alojar(params Control[] controles)
        {
            // Controls are stacked 30 pixels apart at x = 10, so the third sits at (10, 70); Show
            // and DoEvents create the handles and let pending messages run, and the caller
            // disposes the form.
            Form form = new Form { ClientSize = new Size(400, 300) };
            for (int i = 0; i < controles.Length; i++)
            {
                controles[i].Location = new Point(10, 10 + 30 * i);
                form.Controls.Add(controles[i]);
            }
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static int Pixel(Control control, int x, int y)
        {
            // DrawToBitmap renders the control as it paints itself; ToArgb gives plain values to
            // compare, since Color equality also compares names.
            using (Bitmap imagen = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(imagen, new Rectangle(0, 0, control.Width, control.Height));
                return imagen.GetPixel(x, y).ToArgb();
            }
        }

        [Fact]
        public void TxtMaestro_AceptaSoloLasTeclasDeSuTipo()
        {
            // Each case gives the type, the keys typed and the text left. Decimales with two
            // decimals turns ".3.5.67x" into "3.56", refusing the leading point, the second point,
            // the third decimal and the letter. SoloTexto keeps digits and drops "-" and the
            // space. Fecha drops the letter and adds the slashes itself.
            var casos = new[]
            {
                Tuple.Create(TxtMaestro.EnumTipo.Enteros, "1a2.-3", "123"),
                Tuple.Create(TxtMaestro.EnumTipo.SoloNumeros, "4b5 6", "456"),
                Tuple.Create(TxtMaestro.EnumTipo.SoloTexto, "ab-1 c", "AB1C"),
                Tuple.Create(TxtMaestro.EnumTipo.AlfaNumerico, "a-1 .", "A-1 ."),
                Tuple.Create(TxtMaestro.EnumTipo.Decimales, ".3.5.67x", "3.56"),
                Tuple.Create(TxtMaestro.EnumTipo.Fecha, "1a2052024", "12/05/2024"),
                Tuple.Create(TxtMaestro.EnumTipo.Mail, "Ana@x.pe", "ANA@X.PE"),
            };
            foreach (var caso in casos)
            {
                // NroDecimales is set for every case, though only Decimales is shown to use it.
                TxtMaestro caja = new TxtMaestro { Tipo = caso.Item1, NroDecimales = 2 };
                using (Alojar(caja))
                {
                    Teclear(caja, caso.Item2);
                    Assert.Equal(caso.Item3, caja.Text);
                }
            }
        }

        [Fact]
        public void TxtMaestro_AlSalirValidaYReformatea()
        {
            TxtMaestro importe = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Decimales, NroDecimales = 2 };
            TxtMaestro correo = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Mail, CharacterCasing = CharacterCasing.Normal };
            TxtMaestro fecha = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Fecha };
            TxtMaestro nombre = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.SoloTexto, Obligatorio = true };
            using (Alojar(importe, correo, fecha, nombre))
            {
                // Moving focus to the next box is what makes the previous one validate, so each
                // check follows a focus move.
                importe.Focus();
                Teclear(importe, "3.5");
                correo.Focus();
                Teclear(correo, "ana@empresa");
                fecha.Focus();
                // "3.5" is rewritten with NroDecimales = 2 places, and "ana@empresa" is marked
                // invalid in red.
                Assert.Equal("3.50", importe.Text);
                Assert.Equal(Color.Red, correo.ForeColor);

                // "050124" is accepted as a date, so fecha is black once focus leaves it.
                Teclear(fecha, "050124");
                nombre.Focus();
                Assert.Equal(Color.Black, fecha.ForeColor);
                importe.Focus();
                // nombre is Obligatorio and empty, so leaving it turns it red; once it has text,
                // leaving it turns it black again.
                Assert.Equal(Color.Red, nombre.ForeColor);

                nombre.Text = "ANA";
                nombre.Focus();
                importe.Focus();
                Assert.Equal(Color.Black, nombre.ForeColor);
            }
        }

        [Fact]
        public void TxtMaestro_DecimalesLeeElPuntoEnCualquierCulturaYMarcaElTextoNoValido()
        {
            TxtMaestro importe = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Decimales, NroDecimales = 2 };
            TxtMaestro pegado = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Decimales, NroDecimales = 2 };
            CultureInfo cultura = Thread.CurrentThread.CurrentCulture;
            // In es-ES the decimal separator is a comma, yet "3.5" must still become "3.50"; the
            // thread culture is restored in finally because later tests may run on the same
            // thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                using (Alojar(importe, pegado, new TxtMaestro()))
                {
                    importe.Focus();
                    Teclear(importe, "3.5");
                    pegado.Focus();
                    Assert.Equal("3.50", importe.Text);

                    // Text set in code skips the key filter, so "TRES" reaches the box and is
                    // kept, only marked red.
                    pegado.Text = "TRES";
                    importe.Focus();
                    Assert.Equal(Color.Red, pegado.ForeColor);
                    Assert.Equal("TRES", pegado.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void TxtMaestro_FechaEscribeLaCifraDondeEstaElCursor()
        {
            TxtMaestro fecha = new TxtMaestro { Tipo = TxtMaestro.EnumTipo.Fecha };
            using (Alojar(fecha))
            {
                // The digit goes where the caret is: with the caret at 0, "0" lands before "1".
                Teclear(fecha, "1");
                fecha.SelectionStart = 0;
                Teclear(fecha, "0");
                Assert.Equal("01", fecha.Text);
                fecha.SelectionStart = 2;
                // Typed at the end, "/052024" completes the date as 01/05/2024.
                Teclear(fecha, "/052024");
                Assert.Equal("01/05/2024", fecha.Text);
            }
        }

        [Fact]
        public void TxtMaestro_AlEntrarMuestraElColorDeFoco()
        {
            TxtMaestro caja = new TxtMaestro();
            // The first box is there so that caja receives focus from another control; the focus
            // color must show in BackColor and in the painted pixel.
            using (Alojar(new TxtMaestro(), caja))
            {
                caja.Focus();
                Assert.Equal(Color.FromArgb(227, 244, 251).ToArgb(), caja.BackColor.ToArgb());
                Assert.Equal(Color.FromArgb(227, 244, 251).ToArgb(), Pixel(caja, 5, 5));
            }
        }

        [Fact]
        public void WaitForTaskScreen_SeMuestraSobreSuFormularioYCambiaElTexto()
        {
            using (Form padre = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 1000, 600) })
            {
                padre.Show();
                // The screen is centred on its parent: x = 100 + (1000 − 260) / 2 = 470 and y =
                // 100 + (600 − 50) / 2 = 375.
                WaitForTaskScreen espera = new WaitForTaskScreen("Leyendo empleados", "Planilla", new Size(260, 50), padre);

                Assert.True(espera.Visible);
                Assert.Equal(new Point(470, 375), espera.Location);
                Assert.Equal(Color.FromArgb(1, 44, 60).ToArgb(), Pixel(espera, 1, 25));
                espera.SetCaption("Calculando");
                Assert.Equal("Calculando", espera.GetCaption());
                // Close must also dispose the screen.
                espera.Close();
                Assert.True(espera.IsDisposed);
            }
        }

        [Fact]
        public void ControlesConEstilo_SePintanYGuardanSusAjustes()
        {
            BtnMaestro boton = new BtnMaestro { Text = "Grabar", Size = new Size(75, 23) };
            BtnMaster botonMaster = new BtnMaster { Text = "Salir", Size = new Size(75, 23) };
            CboMaestro combo = new CboMaestro { Obligatorio = true };
            ChkMaestro check = new ChkMaestro { Text = "Activo", Size = new Size(100, 20) };
            RdoMaestro radio = new RdoMaestro { Text = "Soles", Size = new Size(100, 20), Tipo = RdoMaestro.EnumTipo.MonedaLocal };
            DtpMaestro fecha = new DtpMaestro();
            NudMaestro numero = new NudMaestro();
            ProgressBarEx barra = new ProgressBarEx { Size = new Size(204, 20), Value = 25, BackColor = Color.White, ForeColor = Color.Blue };
            GrpMaestro grupo = new GrpMaestro();
            LblMaestro etiqueta = new LblMaestro { Text = "Nombre", Tipo = LblMaestro.EnumTipo.Titulo };
            CtnMaestro contenedor = new CtnMaestro();
            TblMaestro tabla = new TblMaestro();
            using (Form form = Alojar(boton, botonMaster, combo, check, radio, fecha, numero, barra, grupo, etiqueta, contenedor, tabla))
            using (MnuMaestro menu = new MnuMaestro())
            using (CmsMaestro contextual = new CmsMaestro())
            using (TipMaestro ayuda = new TipMaestro())
            {
                form.Controls.Add(menu);
                contextual.Items.Add("Copiar");
                form.ContextMenuStrip = contextual;
                ayuda.SetToolTip(boton, "Graba el registro");

                // Pixels are read at fixed points. BtnMaster at (5, 5) changes from its normal
                // color to a dark one when PushState is Hot. ProgressBarEx at Value 25 is filled
                // at x = 40 but still shows its white BackColor at x = 100.
                Assert.Equal(Color.White.ToArgb(), Pixel(boton, 3, 11));
                Assert.Equal(Color.FromArgb(104, 33, 122).ToArgb(), Pixel(botonMaster, 5, 5));
                botonMaster.PushState = PushButtonState.Hot;
                Assert.Equal(Color.FromArgb(33, 33, 33).ToArgb(), Pixel(botonMaster, 5, 5));
                Assert.NotEqual(Color.White.ToArgb(), Pixel(barra, 40, 10));
                Assert.Equal(Color.White.ToArgb(), Pixel(barra, 100, 10));

                // Leaving combo, which is Obligatorio and empty, turns it red; check, now focused,
                // shows Silver.
                combo.Focus();
                check.Focus();
                Assert.Equal(Color.Red, combo.ForeColor);
                Assert.Equal(Color.Silver, check.BackColor);
                Assert.True(check.Font.Bold && radio.Font.Bold);
                Assert.Equal(RdoMaestro.EnumTipo.MonedaLocal, radio.Tipo);
                Assert.Equal(DateTimePickerFormat.Short, fecha.Format);
                // A disabled NudMaestro takes the grey background 220, 225, 225.
                numero.Enabled = false;
                Assert.Equal(Color.FromArgb(220, 225, 225), numero.BackColor);
                Assert.Equal(Color.Transparent, grupo.BackColor);
                Assert.Equal(Color.Transparent, etiqueta.BackColor);
                Assert.True(ayuda.IsBalloon);
                Assert.Equal("Empresa Ejemplo", ayuda.ToolTipTitle);

                // Escape (0x1B) typed into a control closes the whole form, which disposes it.
                Teclear(check, "\u001b");
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void Setting_GuardaLeeYBorraEnElRegistro()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "lanmefen-registro");
            // The variable is set before the first Setting call, so values go under the temp
            // folder, where the key's folder is found with a lower-case name.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", carpeta);

            // The int 7 comes back as 7, and a key never saved gives the default passed, "NO".
            Setting.SaveSetting("Planilla", "Mes", 7);
            Setting.SaveSetting("Planilla", "Anio", "2024");

            Assert.Equal(7, Setting.GetSetting("Planilla", "Mes"));
            Assert.Equal("NO", Setting.GetSetting("Planilla", "Dia", "NO"));
            // There is one row for each of the two saved keys; deleting with a key removes one
            // value, and deleting without a key removes the whole section, leaving no rows.
            object[,] todos = Setting.GetAllSetting("Planilla");
            Assert.Equal(2, todos.GetLength(0));
            Assert.NotEmpty(Directory.GetDirectories(carpeta, "planilla", SearchOption.AllDirectories));
            Setting.DeleteSetting("Planilla", "Mes");
            Assert.Null(Setting.GetSetting("Planilla", "Mes"));
            Setting.DeleteSetting("Planilla");
            Assert.Equal(0, Setting.GetAllSetting("Planilla").GetLength(0));
        }
    }
}
