/*
 * Holds the figures of one worker's settlement. These are CTS amounts split by remuneration,
 * vacation and gratification, each given per month and per day. It also holds their totals,
 * deductions, AFP amounts with their percentages, other benefits, and the worker's name and code
 * for reporting. The constructor sets every string to empty and every decimal to zero, so a new
 * instance prints no null text.
 */
namespace Lanmefen.Entities.Planilla
{
    public class Liquidacion
    {

        public int ID { get; set; }
        /// <summary>
        /// Each CTS component comes as a pair with a month value and a day value. The same pairs
        /// appear again below with the Total suffix.
        /// </summary>
        public decimal CTS_Mes { get; set; }
        public decimal CTS_Dia { get; set; }
        public decimal CTS_VacacionesMes { get; set; }
        public decimal CTS_VacacionesDia { get; set; }
        public decimal CTS_RemuneracionMes { get; set; }
        public decimal CTS_RemuneracionDia { get; set; }
        public decimal CTS_GratificacionMes { get; set; }
        public decimal CTS_GratificacionDia { get; set; }
        /// <summary>
        /// Dates and the service time are strings, so any formatting is done before values are
        /// stored here.
        /// </summary>
        public string Fecha { get; set; }
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }
        public string Tiempo_Servicio { get; set; }
        public string Motivo { get; set; }
        public string Descripcion_Aporte { get; set; }
        //Falta
        public decimal Dias_Falta { get; set; }
        public decimal Dias_Tardanza { get; set; }
        public string Simbolo { get; set; }

        /// <summary>
        /// These repeat the eight CTS fields above with a Total suffix. Each one is stored on its
        /// own, and nothing here computes it from the others.
        /// </summary>
        public decimal CTS_MesTotal { get; set; }
        public decimal CTS_DiaTotal { get; set; }
        public decimal CTS_VacacionesMesTotal { get; set; }
        public decimal CTS_VacacionesDiaTotal { get; set; }
        public decimal CTS_RemuneracionMesTotal { get; set; }
        public decimal CTS_RemuneracionDiaTotal { get; set; }
        public decimal CTS_GratificacionMesTotal { get; set; }
        public decimal CTS_GratificacionDiaTotal { get; set; }

        public decimal Retenciones { get; set; }
        public decimal Aportaciones { get; set; }
        public decimal Otros_Egresos { get; set; }
        public decimal SNP { get; set; }

        /// <summary>
        /// Each AFP item is kept both as a percentage and as an amount. Nothing here derives one
        /// from the other, so a caller that changes one must keep the other in step.
        /// </summary>
        public decimal SeguroAFPMonto { get; set; }
        public decimal SeguroAFPPorcentaje { get; set; }
        public decimal ComicionAFPMonto { get; set; }
        public decimal ComicionAFPPorcentaje { get; set; }
        public decimal AporteAFPPorcentaje { get; set; }
        public decimal AporteAFPMonto { get; set; }
        public decimal Primero_Mayo { get; set; }
        public decimal Asignacion_Familiar { get; set; }
        public decimal Promedio_Gratificacion { get; set; }

        //REPORT TRABAJADOR
        public string Nombre_Empleado { get; set; }
        public string Codigo { get; set; }
        /// <summary>
        /// Assigning decimal.Zero only repeats the default a decimal already has. The string
        /// assignments are the ones that matter, since strings would otherwise start null.
        /// </summary>
        public Liquidacion()
        {
            Codigo = string.Empty;
            Nombre_Empleado = string.Empty;
            ID = 0;
            CTS_Mes = decimal.Zero;
            CTS_Dia = decimal.Zero;
            CTS_VacacionesMes = decimal.Zero;
            CTS_VacacionesDia = decimal.Zero;
            CTS_RemuneracionMes = decimal.Zero;
            CTS_RemuneracionDia = decimal.Zero;
            CTS_GratificacionMes = decimal.Zero;
            CTS_GratificacionDia = decimal.Zero;
            Fecha = string.Empty;
            Fecha_Inicio = string.Empty;
            Fecha_Fin = string.Empty;
            Tiempo_Servicio = string.Empty;
            Motivo = string.Empty;
            Descripcion_Aporte = string.Empty;
            Dias_Falta = decimal.Zero;
            Dias_Tardanza = decimal.Zero;
            Simbolo = string.Empty;
            CTS_MesTotal = decimal.Zero;
            CTS_DiaTotal = decimal.Zero;
            CTS_VacacionesMesTotal = decimal.Zero;
            CTS_VacacionesDiaTotal = decimal.Zero;
            CTS_RemuneracionMesTotal = decimal.Zero;
            CTS_RemuneracionDiaTotal = decimal.Zero;
            CTS_GratificacionMesTotal = decimal.Zero;
            CTS_GratificacionDiaTotal = decimal.Zero;
            Retenciones = decimal.Zero;
            Aportaciones = decimal.Zero;
            Otros_Egresos = decimal.Zero;
            SNP = decimal.Zero;
            SeguroAFPMonto = decimal.Zero;
            SeguroAFPPorcentaje = decimal.Zero;
            ComicionAFPMonto = decimal.Zero;
            ComicionAFPPorcentaje = decimal.Zero;
            AporteAFPPorcentaje = decimal.Zero;
            AporteAFPMonto = decimal.Zero;
            Primero_Mayo = decimal.Zero;
            Asignacion_Familiar = decimal.Zero;
            Promedio_Gratificacion = decimal.Zero;
        }
    }
}
