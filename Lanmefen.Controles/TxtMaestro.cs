/*
 * Extends a DevExpress text editor so that one control can act as an integer, decimal, date,
 * e-mail, postal code or plain text box, chosen through Tipo. Each key press goes through
 * ValidarIngresoDigitos, which filters keys for the chosen kind and turns Enter into a Tab. On
 * Validating, ValidacionCompleta checks the whole text and either marks it red with an
 * ErrorProvider message or clears both. Date typing keeps a digit count in digitosFecha, which
 * validation resets. Entering and leaving a writable box swap its background and start or stop the
 * blink timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;

namespace Lanmefen.Controles
{
    [ToolboxBitmap(typeof(TextEdit)), Author("Demo Studio", Url = "http://www.demo-studio.example", Version = 1d)]
    public class TxtMaestro : TextEdit
    {
        /// <summary>
        /// Holds the timer and the ErrorProvider, so disposing this container disposes both.
        /// </summary>
        private IContainer components;
        private Timer timerParpadeo;
        public enum EnumTipo { Enteros, SoloTexto, AlfaNumerico, Fecha, Decimales, Mail, CodigoZip, URL, SoloNumeros }
        private EnumTipo vTipo;
        /// <summary>
        /// Digits typed into a Fecha box since its last validation; ColocarFecha uses it to decide
        /// when to append a separator.
        /// </summary>
        private int digitosFecha;
        private string re_fecha = string.Empty;
        private ErrorProvider ErrProveedor = new ErrorProvider();
        private bool _Multiline;
        /// <summary>
        /// Setting the kind also sets the text direction through CambiarEstado. Key filtering and
        /// validation read the kind on every key and on every Validating.
        /// </summary>
        public EnumTipo Tipo
        {
            get { return vTipo; }
            set
            {
                vTipo = value;
                CambiarEstado();
            }
        }

        /// <summary>
        /// When true, an empty box fails validation for the integer, text, digit and decimal kinds
        /// and takes focus back. An empty optional box keeps its color and any earlier error as
        /// they were.
        /// </summary>
        public bool Obligatorio
        {
            set;
            get;
        }

        /// <summary>
        /// Digits allowed after the point for Decimales, both while typing (NumeroDec) and when
        /// validation rewrites the value.
        /// </summary>
        public int NroDecimales
        {
            set;
            get;
        }

        public bool Mayusculas
        {
            set;
            get;
        }

        /// <summary>
        /// Writes straight to the inner MaskBox and turns AutoHeight off when multi-line, so the
        /// control can be sized taller than one text line.
        /// </summary>
        [DefaultValue(false)]
        public new bool Multiline
        {
            get { return MaskBox.Multiline; }
            set
            {
                _Multiline = value;
                MaskBox.Multiline = _Multiline;
                Properties.AutoHeight = !_Multiline;
            }
        }
        public CharacterCasing CharacterCasing
        {
            get { return Properties.CharacterCasing; }
            set { Properties.CharacterCasing = value; }
        }
        [DefaultValue(0)]
        public int MaxLength
        {
            get { return Properties.MaxLength; }
            set { Properties.MaxLength = value; }
        }

        /// <summary>
        /// Letters are upper-cased by default through CharacterCasing. The timer is created stopped
        /// at 450 ms and starts only in OnEnter.
        /// </summary>
        public TxtMaestro()
        {
            InitializeComponent();
            this.timerParpadeo.Interval = 450;
            this.timerParpadeo.Enabled = false;
            Properties.CharacterCasing = CharacterCasing.Upper;
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.Properties.Appearance.BackColor = Color.White;
            this.Properties.LookAndFeel.SkinName = "Blue";
            this.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerParpadeo = new System.Windows.Forms.Timer(this.components);
            this.components.Add(this.ErrProveedor);
            this.timerParpadeo.Tick += new System.EventHandler(this.timerParpadeo_Tick);
            this.SuspendLayout();
            this.KeyPress += new KeyPressEventHandler(ValidarIngresoDigitos);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ValidacionCompleta);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// While a writable box has focus, its background turns light blue and the blink timer
        /// runs. OnLeave stops the timer and sets a grey-green tone rather than the constructor's
        /// white.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!this.Properties.ReadOnly)
            {
                this.timerParpadeo.Enabled = true;
                this.Properties.Appearance.BackColor = Color.FromArgb(227, 244, 251);
                this.Properties.Appearance.BackColor2 = Color.FromArgb(227, 244, 251);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (!this.Properties.ReadOnly)
            {
                this.timerParpadeo.Enabled = false;
                this.Properties.Appearance.BackColor = Color.FromArgb(243, 245, 240);
                this.Properties.Appearance.BackColor2 = Color.FromArgb(243, 245, 240);
            }
        }

        private void DrawRectangle(System.Drawing.Color clr)
        {
            
        }

        /// <summary>
        /// Numeric kinds are right-aligned through right-to-left layout. Text, alphanumeric and
        /// date kinds are set back to left-to-right. The other kinds keep whatever direction they
        /// had before.
        /// </summary>
        private void CambiarEstado()
        {
            switch (Tipo)
            {
                case EnumTipo.Enteros:
                case EnumTipo.Decimales:
                    this.RightToLeft = RightToLeft.Yes;
                    break;
                case EnumTipo.SoloTexto:
                    this.RightToLeft = RightToLeft.No;
                    break;
                case EnumTipo.AlfaNumerico:
                case EnumTipo.Fecha:
                    this.RightToLeft = RightToLeft.No;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Flips the color only between Gold and White. Any other background is left as it is, so
        /// the blink has no effect while the color is something else.
        /// </summary>
        private void timerParpadeo_Tick(object sender, EventArgs e)
        {
            if (this.BackColor == Color.Gold)
                this.BackColor = Color.White;
            else
                if (this.BackColor == Color.White) this.BackColor = Color.Gold;
        }

        /// <summary>
        /// Setting e.Handled drops the key; character 8 is Backspace and 13 is Enter. For every
        /// kind but CodigoZip and URL, Enter sends a Tab so focus moves on, which also runs
        /// validation. For Enteros and SoloNumeros, Enter itself is dropped, being neither a digit
        /// nor Backspace, while SoloTexto lets control keys through. Mail and AlfaNumerico accept
        /// any key.
        /// </summary>
        private void ValidarIngresoDigitos(object sender, KeyPressEventArgs e)
        {
            Control control = (Control)sender;
            switch (Tipo)
            {
                case EnumTipo.Enteros:
                    e.Handled = !(char.IsDigit(e.KeyChar) | (e.KeyChar== 8 ));

                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.SoloTexto:
                    e.Handled = !(char.IsLetterOrDigit(e.KeyChar) | char.IsControl(e.KeyChar));
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.Decimales:
                    NumeroDec(e, this);
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.Fecha:
                    ColocarFecha(e, this);
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.Mail:
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.AlfaNumerico:
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.SoloNumeros:
                    e.Handled = !(char.IsDigit(e.KeyChar) | (e.KeyChar == 8));
                    if (e.KeyChar == (char)13) SendKeys.Send("{Tab}");
                    break;
                case EnumTipo.CodigoZip:
                case EnumTipo.URL:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hooked to Validating but never cancels it; an empty required box calls Focus instead to
        /// pull the caret back. Each branch sets the color and the error together: red with a
        /// message, or black with the provider cleared.
        /// </summary>
        private void ValidacionCompleta(object sender, EventArgs e)
        {
            switch (Tipo)
            {
                case EnumTipo.Enteros:
                case EnumTipo.SoloTexto:
                case EnumTipo.AlfaNumerico:
                case EnumTipo.SoloNumeros:
                    if (this.Text == string.Empty)
                    {
                        if (Obligatorio)
                        {
                            this.ForeColor = Color.Red;
                            ErrProveedor.SetError(this, "Debe Ingresar al menos un caractér");
                            this.Focus();
                        }
                    }
                    else
                    {
                        this.ForeColor = Color.Black;
                        ErrProveedor.Clear();
                    }
                    break;
                case EnumTipo.Mail:
                    Validar(ErrProveedor, @"^([\w-]+\.)*?[\w-]+@[\w-]+\.([\w-]+\.)*?[\w]+$", "Correo electrónico no válido",
                    null);
                    break;
                case EnumTipo.CodigoZip:
                    // Five digits, or five digits plus a hyphen and four more, with outer spaces
                    // allowed: 12345 and 12345-6789 pass, 1234 fails.
                    Validar(ErrProveedor, @"^\s*(\d{5}|(\d{5}-\d{4}))\s*$", "Código Postal no válido", null);
                    break;
                case EnumTipo.Fecha:
                    // Only the shape is checked. The back-reference \1 makes both separators
                    // match, so 12/05/2024 and 1-5-24 pass while 12/05-2024 fails. Day and month
                    // ranges are not checked, so 99/99/99 passes too.
                    Validar(ErrProveedor, @"^\s*\d{1,2}(/|-)\d{1,2}\1(\d{4}|\d{2})\s*$", "Fecha no válida", null);
                    // digitosFecha is reset so the automatic "/" insertion starts over the next time the
                    // box is typed into.
                    digitosFecha = 0;
                    break;
                case EnumTipo.Decimales:
                    decimal valor = 0;
                    if (this.Text == string.Empty) 
                    {
                        if (Obligatorio)
                        {
                            this.ForeColor = Color.Red;
                            ErrProveedor.SetError(this, "Debe Ingresar al menos un número");
                            this.Focus();
                        }
                    }
                    else if (!decimal.TryParse(this.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out valor))
                    {
                        this.ForeColor = Color.Red;
                        ErrProveedor.SetError(this, "Número no válido");
                    }
                    else
                    {
                        this.ForeColor = Color.Black;
                        ErrProveedor.Clear();
                        // The keys let only "." through as the decimal point, so the value is read
                        // and written back with the invariant culture, whatever the machine's. It is
                        // reformatted with NroDecimales fixed digits, so 3.5 with NroDecimales = 2
                        // becomes "3.50"; text that is no number, for example a lone "." or pasted
                        // letters, is marked instead.
                        this.Text = string.Format(CultureInfo.InvariantCulture, "{0:F" + this.NroDecimales.ToString() + "}", valor);
                    }
                    break;
                case EnumTipo.URL:
                default:
                    break;
            }
        }

        /// <summary>
        /// Matches the whole Text against the pattern and sets either the red error state or the
        /// black cleared state on this control's own provider field.
        /// </summary>
        private void Validar(ErrorProvider Proveedor, string Texto, string MensajeError, System.Drawing.Image Icono = null)
        {
            if (!Regex.IsMatch(this.Text, Texto))
            {
                this.ForeColor = Color.Red;
                ErrProveedor.SetError(this, MensajeError);
            }
            else
            {
                this.ForeColor = Color.Black;
                ErrProveedor.Clear();
            }
        }

        private void AsignarValoresIniciales()
        {
            switch (Tipo)
            {
                case EnumTipo.Enteros:
                case EnumTipo.Decimales:
                    this.RightToLeft = RightToLeft.Yes;
                    this.Text = "0";
                    this.NroDecimales = 1;
                    break;
                case EnumTipo.SoloTexto:
                    this.RightToLeft = RightToLeft.No;
                    break;
                case EnumTipo.Fecha:
                    Properties.MaxLength = 10;
                    this.Text = "--/--/--";
                    break;
                case EnumTipo.AlfaNumerico:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Decides whether a key may enter a Decimales box and always returns 0; its real output is
        /// the e.Handled value it leaves behind. Digits and '.' start out allowed, control keys
        /// pass at once, and anything else is dropped. With a selection, '.' is refused and other
        /// keys skip the counting below.
        /// </summary>
        public int NumeroDec(KeyPressEventArgs e, TextEdit caja)
        {
            int pos;
            int n = (caja.Text + e.KeyChar.ToString()).Length;
            int cont = 0;
            int regist = 0;
            int Decimales = 0;
            pos = 0;
            if (char.IsDigit(e.KeyChar) | e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                if (char.IsControl(e.KeyChar))
                {
                    e.Handled = false;
                    return pos;
                }
                e.Handled = true;
            }

            if (!String.IsNullOrEmpty(caja.SelectedText) && e.KeyChar == '.')
            {
                e.Handled = true;
                return pos;
            }

            // n counts the text plus the new key, so n == 1 means the box is empty and a leading
            // '.' is refused.
            if ((n == 1 && (e.KeyChar == '.')))
            {
                e.Handled = true;
                return pos;
            }
            // Scans the text as if the key were appended at the end. From the first '.' on, each
            // character, the point included, adds to Decimales. The key is dropped once that count
            // reaches NroDecimales + 2 or a second point appears. With NroDecimales = 2, typing
            // '6' after 3.45 gives 3.456, where Decimales reaches 4 and the key is refused; going
            // from 3.4 to 3.45 reaches only 3.
            if (caja.SelectedText == string.Empty)
            {
                pos = 0;
                while (pos <= n - 1)
                {
                    if (((caja.Text + e.KeyChar.ToString()).Substring(pos, 1) == "."))
                    {
                        cont = cont + 1;
                        regist = 1;
                    }

                    if (regist == 1)
                    {
                        Decimales = Decimales + 1;
                    }
                    if (Decimales >= NroDecimales + 2 || cont >= 2)
                    {
                        e.Handled = true;
                    }

                    pos = pos + 1;
                }
            }
            return 0;
        }

        private void ColocarFecha(KeyPressEventArgs e, DevExpress.XtraEditors.TextEdit Texto)
        {
            // digitosFecha counts the digits typed, not characters, and is reset only when the box is
            // validated. On the second and fourth digit, typed with the caret at the end, the digit
            // is appended together with a "/" and the key is swallowed, so "1","2","0","5" builds
            // "12/05/"; a digit typed elsewhere goes in at the caret as typed. Backspace, "/" and
            // rejected keys do not advance the count, so they are never appended here.
            e.Handled = !(char.IsDigit(e.KeyChar) | e.KeyChar==8 | e.KeyChar == '/');
            // Counting stops once the text is over ten characters, the length of dd/mm/yyyy.
            if (char.IsDigit(e.KeyChar) && this.Text.Length <= 10) {
                digitosFecha = digitosFecha + 1;
                if (digitosFecha == 2 && this.SelectionStart == this.Text.Length) {
                    this.Text = this.Text + e.KeyChar.ToString() + "/";
                    this.SelectionStart = this.Text.Length;
                    e.Handled = true;
                }

                if (digitosFecha == 4 && this.SelectionStart == this.Text.Length) {
                    this.Text = this.Text + e.KeyChar.ToString() + "/";
                    this.SelectionStart = this.Text.Length;
                    e.Handled = true;
                }
            }
        }
    }
}
