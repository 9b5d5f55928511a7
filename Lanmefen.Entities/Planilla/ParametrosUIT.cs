/*
 * Holds one set of UIT parameters: a base Monto, a year-like int Fecha, an Afectas count, and
 * three numbered pairs of percentages and UIT amounts. The constructor sets everything to zero.
 */
namespace Lanmefen.Entities.Planilla
{
    public class ParametrosUIT
    {
        public int ID { get; set; }
        public decimal Monto { get; set; }
        /// <summary>
        /// Unlike the string dates elsewhere, Fecha is an int, and zero is its default.
        /// </summary>
        public int Fecha {  get; set; }
        public int Afectas { get; set; }
        /// <summary>
        /// The three percentages are numbered 1 to 3, matching Monto_UIT_1 to Monto_UIT_3 below.
        /// </summary>
        public decimal Porcentaje_1 { get; set; }
        public decimal Porcentaje_2 { get; set; }
        public decimal Porcentaje_3 { get; set; }
        public decimal Monto_UIT_1 { get; set; }
        public decimal Monto_UIT_2 { get; set; }
        public decimal Monto_UIT_3 { get; set; }
        public ParametrosUIT()
        {
            ID = 0;
            Monto = decimal.Zero;
            Fecha = 0;
            Afectas = 0;
            Porcentaje_1 = decimal.Zero;
            Porcentaje_2 = decimal.Zero;
            Porcentaje_3 = decimal.Zero;
            Monto_UIT_1 = decimal.Zero;
            Monto_UIT_2 = decimal.Zero;
            Monto_UIT_3 = decimal.Zero;
        }
    }
}
