/*
 * Detail record for a Boni_ amount: the amount is decimal, the dates and period values are
 * strings, and links are held as int ids. Id_Empresa has no backing field and reads the shared
 * Globales.gEmpresaId each time it is accessed. Every instance therefore reports the same value,
 * and a change to the global shows up at once in all of them.
 */
using Lanmefen.Constantes;

namespace Lanmefen.Entities.Planilla
{
    public class Bonificacion_Detalle
    {
        public int ID { get; set; }
        public decimal Boni_Monto { get; set; }
        public string Boni_Periodo { get; set; }
        public string Boni_Anio { get; set; }
        public int Boni_NroSemana { get; set; }
        public string Boni_Fecha { get; set; }
        public string Boni_MontoLetras { get; set; }
        public string Boni_Obervaciones { get; set; }
        public string Boni_FechaIni_Periodo { get; set; }
        public string Boni_FechaFin_Periodo { get; set; }
        public int Id_Empleado { get; set; }
        public int Id_Bonificacion { get; set; }
        public int Id_Beneficios { get; set; }
        /// <summary>
        /// With no setter, no Id_Empresa can be assigned to an instance; a value meant for it has
        /// to go into Globales.gEmpresaId instead.
        /// </summary>
        public int Id_Empresa { get { return Globales.gEmpresaId; } }
        public string Bene_Descripcion { get; set; }
        public string Boni_FechaIncio { get; set; }
        public string Boni_FechaFin { get; set; }

        public Bonificacion_Detalle()
        {
            Boni_FechaIncio = string.Empty;
            Boni_FechaFin = string.Empty;
            Bene_Descripcion = string.Empty;
            ID = 0;
            Boni_Monto = decimal.Zero;
            Boni_Periodo = string.Empty;
            Boni_Anio = string.Empty;
            Boni_NroSemana = 0;
            Boni_Fecha = string.Empty;
            Boni_MontoLetras = string.Empty;
            Boni_Obervaciones = string.Empty;
            Boni_FechaIni_Periodo = string.Empty;
            Boni_FechaFin_Periodo = string.Empty;
            Id_Empleado = 0;
            Id_Bonificacion = 0;
            Id_Beneficios = 0;
        }
    }
}
