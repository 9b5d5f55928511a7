/*
 * Record holding Boni_ period, year and date strings, a week number and four int ids, all blank or
 * zero on construction. Bonificacion_Detalle has members of the same names and types for period,
 * year, week and both dates, so those values can be copied between the two without conversion.
 */
namespace Lanmefen.Entities.Planilla
{
    public class Bonificacion
    {
        public string Boni_Periodo { get; set; }
        public string Boni_Anio { get; set; }
        public int Boni_NroSemana { get; set; }
        public string Boni_FechaIncio { get; set; }
        public string Boni_FechaFin { get; set; }
        public string Boni_Observacines { get; set; }
        public int ID { get; set; }
        public int Id_Empleado { get; set; }
        public int Id_Empresa { get; set; }
        public int Id_Beneficio { get; set; }

        public Bonificacion()
        {
            Boni_Periodo    = string.Empty;
            Boni_Anio       = string.Empty;
            Boni_NroSemana  = 0;
            Boni_FechaIncio = string.Empty;
            Boni_FechaFin   = string.Empty;
            Boni_Observacines = string.Empty;
            ID              = 0;
            Id_Empleado     = 0;
            Id_Empresa      = 0;
            Id_Beneficio    = 0;
        }
    }
}
