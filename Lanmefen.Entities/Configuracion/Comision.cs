/*
 * Holds decimal amounts (Monto, Tope, Seguro, Aporte, Flujo, Saldo) tied to a RegimenPensionario,
 * a period and a year. The constructor zeroes every number and creates Regimen and Periodo, so no
 * member starts null.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Comision
    {
        public int ID { get; set; }
        public decimal Monto { get; set; }
        public decimal Tope { get; set; }
        public decimal Seguro { get; set; }
        public decimal Aporte { get; set; }
        public decimal Flujo { get; set; }
        public decimal Saldo { get; set; }

        public RegimenPensionario Regimen { get; set; }
        public Item Periodo { get; set; }
        /// <summary>
        /// The year is an int here, while Prestamo and Vacaciones keep Anio as a string.
        /// </summary>
        public int Anio { get; set; }
        public Comision()
        {
            ID = 0;
            Monto = decimal.Zero;
            Tope = decimal.Zero;
            Regimen = new RegimenPensionario();
            Periodo = new Item();
            Anio = 0;
            Seguro = decimal.Zero;
            Saldo = decimal.Zero;
            Aporte = decimal.Zero;
            Flujo = decimal.Zero;
        }
    }
}
