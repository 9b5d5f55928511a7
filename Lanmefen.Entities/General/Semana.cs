/*
 * Plain record of an ID, an int year and start and end dates held as strings; Anio is an int here
 * but a string in Temporal_Reloj.
 */
namespace Lanmefen.Entities.General
{
    public class Semana
    {
        public int ID { get; set; }
        public int Anio { get; set; }
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }

        public Semana()
        {
            this.ID = 0;
            this.Anio = 0;
            this.Fecha_Fin = string.Empty;
            this.Fecha_Inicio = string.Empty;
        }
    }
}
