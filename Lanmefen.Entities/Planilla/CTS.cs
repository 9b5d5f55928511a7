/*
 * Flat record of CTS figures for one Id_Empleado: day and month counts and Tipo_Trabajador are
 * ints, money figures are decimals, and dates and text are strings. Nothing is computed here, so
 * whatever calculates the totals must fill every member. A new instance reads as zero and empty,
 * so an unfilled figure cannot be told apart from a real zero.
 */
namespace Lanmefen.Entities.Planilla
{
    public class CTS
    {
        public int                  ID                      { get; set; }
        public int                  Mes_Laborales           { get; set; }
        public int                  Dias_Laborales          { get; set; }
        /// <summary>
        /// Dates are kept as strings, so callers parse and format them; nothing here checks their
        /// content or that Fecha_Inicio comes before Fecha_Fin.
        /// </summary>
        public string               Fecha                   { get; set; }
        public string               Fecha_Inicio            { get; set; }
        public string               Fecha_Fin               { get; set; }
        public string               Categoria               { get; set; }
        /// <summary>
        /// Amounts use decimal, so sums and averages stay exact in base ten; mixing them with
        /// double values needs an explicit cast.
        /// </summary>
        public decimal              Remuneracion_Semestral  { get; set; }
        public decimal              Promedio_Remuneracion   { get; set; }
        public decimal              Promedio_Gratificacion  { get; set; }
        public decimal              Total_Promedio          { get; set; }
        public int                  Total_Meses             { get; set; }
        public int                  Total_Dias              { get; set; }
        public int                  Total_Mes_Laborales     { get; set; }
        public int                  Total_Dias_Laborales    { get; set; }
        public decimal              Total_CTS_S             { get; set; }
        public decimal              Total_CTS_D             { get; set; }
        public decimal              Cambio                  { get; set; }
        public decimal              Asignacion_Familiar     { get; set; }
        public decimal              Bonificacion            { get; set; }
        public decimal              Comision                { get; set; }
        public decimal              Horas_Extras            { get; set; }
        public decimal              Otros                   { get; set; }
        public string               Periodo                 { get; set; }
        /// <summary>
        /// Dias_Falta and Tardanzas are plain int counts with no bounds, so negative values are
        /// accepted.
        /// </summary>
        public int                  Dias_Falta              { get; set; }
        public int                  Tardanzas               { get; set; }
        public string               Codigo                  { get; set; }
        public string               Nombre                  { get; set; }
        public int                  Id_Empleado             { get; set; }
        public int                  Tipo_Trabajador { get; set; }
        /// <summary>
        /// Sets every member explicitly. The numeric values match their type defaults, while
        /// strings become empty instead of null, so reading Length or concatenating on a fresh
        /// instance does not throw.
        /// </summary>
        public CTS() {
            Tipo_Trabajador = 0;
            ID = 0;
            Mes_Laborales = 0;
            Dias_Laborales = 0;
            Fecha = string.Empty;
            Fecha_Inicio = string.Empty;
            Fecha_Fin = string.Empty;
            Categoria = string.Empty;
            Remuneracion_Semestral = decimal.Zero;
            Promedio_Remuneracion = decimal.Zero;
            Promedio_Gratificacion = decimal.Zero;
            Total_Promedio = decimal.Zero;
            Total_Meses = 0;
            Total_Dias = 0;
            Total_Mes_Laborales = 0;
            Total_Dias_Laborales = 0;
            Total_CTS_S = decimal.Zero;
            Total_CTS_D = decimal.Zero;
            Cambio = decimal.Zero;
            Asignacion_Familiar = decimal.Zero;
            Bonificacion = decimal.Zero;
            Comision = decimal.Zero;
            Horas_Extras = decimal.Zero;
            Otros = decimal.Zero;
            Periodo = string.Empty;
            Dias_Falta = 0;
            Tardanzas=0;
            Codigo = string.Empty;
            Nombre = string.Empty;
            Id_Empleado = 0;
        }

    }
}
