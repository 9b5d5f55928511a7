/*
 * Holds one worker's yearly amount and its retention. It pairs an Item for the employee with
 * Monto, Monto_Retencion and an int year, all zero by default.
 */
namespace Lanmefen.Entities.Planilla
{
    public class Retenciones
    {
        public int ID { get; set; }
        public Item Empleado { get; set; }
        public decimal Monto { get; set; }
        public decimal Monto_Retencion { get; set; }
        public int Anio { get; set; }
        public Retenciones()
        {
            ID = 0;
            Empleado = new Item();
            Monto = decimal.Zero;
            Monto_Retencion = decimal.Zero;
            Anio = 0;
        }
    }
}
