/*
 * Flat Temporal_Reloj row that points back to its Archivo_Reloj only through the Id_Archivo_Reloj
 * number, carrying employee and user IDs, a document number, and date and time as separate
 * strings, plus a month, year and week number. Mes and Nro_Semana are ints while Anio is a string.
 * The constructor sets every string to empty and every number to zero.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class Temporal_Reloj
    {
        public int ID { get; set; }
        public int Id_Archivo_Reloj { get; set; }
        public int Id_Usuario { get; set; }
        public string Numero_Doc { get; set; }
        public string Fecha_Marcacion { get; set; }
        public string Hora_Marcacion { get; set; }
        /// <summary>
        /// Tipo_Registro and Estado are numeric codes, and Nombre_Estado holds text separately, so
        /// nothing in this class keeps the code and the name in step.
        /// </summary>
        public int Tipo_Registro { get; set; }
        public int Estado { get; set; }
        public string Nombre_Estado { get; set; }
        public int Orden { get; set; }
        public string Observacion { get; set; }
        public int Id_Empleado { get; set; }
        public int Mes { get; set; }
        public string Anio { get; set; }
        public int Nro_Semana { get; set; }
        public Temporal_Reloj()
        {
            this.Nro_Semana = 0;
            this.Mes = 0;
            this.Anio = string.Empty;
            this.ID = 0;
            this.Id_Archivo_Reloj = 0;
            this.Id_Empleado = 0;
            this.Id_Usuario = 0;
            this.Numero_Doc = string.Empty;
            this.Fecha_Marcacion = string.Empty;
            this.Hora_Marcacion = string.Empty;
            this.Tipo_Registro = 0;
            this.Estado = 0;
            this.Nombre_Estado = string.Empty;
            this.Orden = 0;
            this.Observacion = string.Empty;
        }
    }
}
