/*
 * Holds one vacation record of a worker: year, period, start, end and return dates, an active
 * flag, and its text label. The constructor creates the Empleado and the Periodo Item and sets
 * most strings to empty, but it leaves Observaciones null.
 */
using Lanmefen.Entities.Configuracion;
namespace Lanmefen.Entities.Planilla
{
    public class Vacaciones
    {
        public int ID { get; set; }
        public string Anio { get; set; }
        public string Mes_Periodo { get; set; }
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }
        public string Fecha_Retorno { get; set; }
        /// <summary>
        /// The constructor does not set this, so it is null on a new instance.
        /// </summary>
        public string Observaciones { get; set; }
        /// <summary>
        /// The flag and the NombreEstado text are stored separately, and nothing here keeps them in
        /// step.
        /// </summary>
        public bool Estado { get; set; }
        public Empleado Trabajador { get; set; }
        public Item Periodo { get; set; }
        public string NombreEstado { get; set; }
        public Vacaciones()
        {
            NombreEstado = string.Empty;
            ID = 0;
            Anio = string.Empty;
            Periodo = new Item();
            Mes_Periodo = string.Empty;
            Fecha_Inicio = string.Empty;
            Fecha_Fin = string.Empty;
            Fecha_Retorno = string.Empty;
            Estado = false;
            Trabajador = new Empleado();
        }
    }
}
