/*
 * Links one amount to a worker, a regime and a period. Percibos, Trabajador and Regimen are Item
 * objects, while the period is a bare int key. The constructor leaves the record inactive, with
 * Estado false and Tipo and Temporal at zero.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Concepto
    {
        public int ID { get; set; }
        public Item Percibos { get; set; }
        public decimal Monto { get; set; }
        public Item Trabajador { get; set; }
        public Item Regimen { get; set; }
        public int Id_Periodo { get; set; }
        public int Tipo { get; set; }
        public int Temporal { get; set; }
        public bool Estado { get; set; }

        public Concepto()
        {
            ID = 0;
            Percibos = new Item();
            Monto = decimal.Zero;
            Trabajador = new Item();
            Regimen = new Item();
            Id_Periodo = 0;
            Tipo = 0;
            Temporal = 0;
            Estado = false;
        }
    }
}
