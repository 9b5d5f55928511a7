/*
 * Holds one Horarios_Laborales row: a day label, an Orden number, the Entrada, Salida and
 * refreshment values plus Falta and Tardanza, all as strings, and an Id_TipoHorario number that
 * refers to a TipoHorario by ID rather than by object.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class Horarios_Laborales
    {
        public int ID { get; set; }
        public string Dia { get; set; }
        /// <summary>
        /// Orden is a plain int with no ordering enforced here; any sorting by it is done by the
        /// reader.
        /// </summary>
        public int Orden { get; set; }
        public string Entrada { get; set; }
        public string Entrada_Refrigerio { get; set; }
        public string Salida { get; set; }
        public string Salida_Refrigerio { get; set; }
        public int Id_TipoHorario { get; set; }
        public string Falta { get; set; }
        public string Tardanza { get; set; }

        public Horarios_Laborales()
        {
            this.ID = 0;
            this.Orden = 0;
            this.Dia = string.Empty;
            this.Entrada = string.Empty;
            this.Entrada_Refrigerio = string.Empty;
            this.Salida = string.Empty;
            this.Salida_Refrigerio = string.Empty;
            this.Id_TipoHorario = 0;
            this.Tardanza = string.Empty;
            this.Falta = string.Empty;
        }
    }
}
