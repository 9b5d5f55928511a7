/*
 * Records one Adelantos entry: a date string, period, worker, type and branch as Items, a year
 * string, a decimal Monto that starts at 0.00m and an int Estado. Trabajador and Sede are plain
 * Items here, not Empleado or Sucursal objects.
 */
namespace Lanmefen.Entities.InformePlanilla
{
    public class Adelantos
    {
        public int ID { get; set; }
        public string Fecha { get; set; }
        public Item Periodo { get; set; }
        public Item Trabajador { get; set; }
        public string Anio { get; set; }
        public Item TipoAdelanto { get; set; }
        public Item Sede { get; set; }
        public decimal Monto { get; set; }
        public int Estado { get; set; }

        public Adelantos()
        {
            this.ID = 0;
            this.Fecha = string.Empty;
            this.Periodo = new Item();
            this.Trabajador = new Item();
            this.Anio = string.Empty;
            this.TipoAdelanto = new Item();
            this.Sede = new Item();
            this.Monto = 0.00m;
            this.Estado = 0;
        }
    }
}
