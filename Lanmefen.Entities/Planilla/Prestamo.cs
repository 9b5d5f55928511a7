/*
 * Holds one loan to a worker: the amount, currency, delivery and collection dates, and a list of
 * DetallePrestamo lines. It also tracks the number of instalments, the instalment amount, the
 * instalments still due and the outstanding balance. The constructor creates the Empleado, Moneda,
 * Item and an empty detail list, and sets strings to empty.
 */
using System.Collections.Generic;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;
namespace Lanmefen.Entities.Planilla
{
    public class Prestamo
    {
        public Empleado Trabajador { get; set; }
        public int ID { get; set; }
        public Moneda Moneda { get; set; }
        public string Fecha_Entrega { get; set; }
        public string Fecha_Cobranza { get; set; }
        public decimal Importe { get; set; }
        /// <summary>
        /// Starts empty, not null, so a new loan has no detail lines until they are added.
        /// </summary>
        public List<DetallePrestamo> Detalle { get; set; }
        public int Nro_Cuotas { get; set; }
        public decimal Importe_Cuota { get; set; }
        public Item Forma_Entrega { get; set; }
        /// <summary>
        /// Stored on its own next to Nro_Cuotas and Saldo_Importe. Nothing here keeps these counts
        /// and the balance consistent with Detalle.
        /// </summary>
        public int Nro_Cuotas_Fatantes { get; set; }
        public decimal Saldo_Importe { get; set; }
        public string Fecha_Registro { get; set; }
        public string Observaciones { get; set; }
        public bool Afecta_Grati { get; set; }
        /// <summary>
        /// The year is a string here, unlike the int Anio in Comision and Retenciones.
        /// </summary>
        public string Anio { get; set; }
        public Prestamo()
        {
            Anio = string.Empty;
            Afecta_Grati = false;
            Observaciones = string.Empty;
            Trabajador = new Empleado();
            ID = 0;
            Moneda = new Moneda();
            Fecha_Entrega = string.Empty;
            Fecha_Cobranza = string.Empty;
            Importe = decimal.Zero;
            Importe_Cuota = decimal.Zero;
            Saldo_Importe = decimal.Zero;
            Detalle = new List<DetallePrestamo>();
            Nro_Cuotas = 0;
            Nro_Cuotas_Fatantes = 0;
            Forma_Entrega = new Item();
            Fecha_Registro = string.Empty;
        }
    }
}
