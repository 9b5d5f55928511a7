/*
 * A Label subclass with a fixed bold font and a transparent background. Callers can set Tipo to
 * tag the label with an EnumTipo category; the label itself never reads Tipo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanmefen.Controles
{
    [Author("Empresa Ejemplo", Url = "http://www.empresa-ejemplo.example", Version = 1.0)]
    [Author("desarrollo@empresa-ejemplo.example", Version = 1.00001)]
    [ToolboxBitmap(typeof(Label))]
    public class LblMaestro : Label
    {
        public enum EnumTipo
        {
            Titulo,
            Encabezado,
            Impuesto1,
            Impuesto2,
            CodigoTributario,
            ValorCompra,
            ValorVenta,
            Aux1,
            Aux2,
        }

        public LblMaestro.EnumTipo Tipo { get; set; }

        public LblMaestro()
        {
            Font = new Font("Trebuchet MS", 7.8F, FontStyle.Bold, GraphicsUnit.Point);
            this.BackColor = Color.Transparent;
        }

    }
}
