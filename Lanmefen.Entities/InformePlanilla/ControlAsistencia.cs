/*
 * Summarises one worker's attendance between the Fecha_Inicio and Fecha_Fin strings, with year and
 * week number: worked, absent and working days as decimals, late minutes, permission time, three
 * overtime amounts, hours worked, an hourly amount, a holiday count and a state code. Trabajador,
 * Periodo and Periodicidad are Items. The constructor sets every number to zero, every string to
 * empty and each Item to a new instance.
 */
namespace Lanmefen.Entities.InformePlanilla
{
    public class ControlAsistencia
    {
        public int ID { get; set; }
        public Item Trabajador { get; set; }
        public string Fecha_Registro { get; set; }
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }
        public decimal Dias_Trabajador { get; set; }
        public decimal Minutos_Tardanza { get; set;}
        /// <summary>
        /// Permission time is kept as two ints, hours and minutes, while lateness is a single
        /// decimal count of minutes; nothing here keeps Minutos_Permiso below 60.
        /// </summary>
        public int Horas_Permiso { get; set; }
        public int Minutos_Permiso { get; set; }
        /// <summary>
        /// Anio is an int here but a string in Temporal_Reloj and Adelantos, so matching records
        /// across them needs a conversion.
        /// </summary>
        public int Anio { get; set; }
        public int Nro_Semana { get; set;}
        public decimal Importe_Hora { get; set;}
        public decimal Dias_Falta { get; set;}
        public Item Periodo { get; set; }
        public Item Periodicidad { get; set; }
        public decimal Dias_laborales {get;set;}
        public decimal Hora_Extra_1 { get; set; }
        public decimal Hora_Extra_2 { get; set; }
        public decimal Hora_Extra_3 { get; set; }
        public decimal Nro_Horas_Trabajadas { get; set; }
        public int Estado { get; set; }
        public int Feriados { get; set; }

        public ControlAsistencia()
        {
            this.Feriados = 0;
            this.ID = 0;
            this.Trabajador = new Item();
            this.Fecha_Registro = string.Empty;
            this.Fecha_Inicio = string.Empty;
            this.Fecha_Fin = string.Empty;
            this.Dias_Trabajador = 0;
            this.Minutos_Tardanza = 0;
            this.Horas_Permiso = 0;
            this.Anio = 0;
            this.Nro_Semana = 0;
            this.Importe_Hora = 0;
            this.Dias_Falta = 0;
            this.Periodicidad = new Item();
            this.Periodo = new Item();
            this.Dias_laborales = 0;
            this.Hora_Extra_1 = 0;
            this.Hora_Extra_2 = 0;
            this.Hora_Extra_3 = 0;
            this.Minutos_Permiso = 0;
            this.Nro_Horas_Trabajadas = 0;
            this.Estado = 0;
        }
    }

}
