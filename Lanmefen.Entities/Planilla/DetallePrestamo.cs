/*
 * Detail row with a decimal Monto, string Anio, Estado, Fecha_Importe and namePeriodo, and int ID
 * and Id_periodo. Estado is free text, not a flag, and every member starts empty or zero.
 */
namespace Lanmefen.Entities.Planilla
{
    public class DetallePrestamo
    {
        public int ID { get; set; }
        public string Anio { get; set; }
        public decimal Monto { get; set; }
        public string Estado { get; set; }
        public string Fecha_Importe { get; set; }
        public int Id_periodo { get; set; }
        public string namePeriodo { get; set; }

        public DetallePrestamo()
        {
            ID = 0;
            Anio = string.Empty;
            Monto = decimal.Zero;
            Estado = string.Empty;
            Fecha_Importe = string.Empty;
            Id_periodo = 0;
            namePeriodo = string.Empty;
        }
    }
}
