/*
 * Holds one payroll row for a worker in a given year, month and week. It carries the worker's
 * identity, working days and hours, pay rates, hours per weekday, and earnings. It also carries
 * deductions (fifth category, SNP, AFP parts, loan, advance), employer contributions, three tiers
 * of extra time, and the net total. Every figure is a separate property, and nothing here computes
 * totals from the parts. The constructor sets each value to zero or an empty string, except Cargo.
 */
namespace Lanmefen.Entities.Planilla
{
    public class RegistroPlanilla
    {
        public int ID { get; set; }
        /// <summary>
        /// Process, payment, vacation and period dates are all strings, and Anio and Mes are also
        /// strings.
        /// </summary>
        public string FechaProceso { get; set; }
        public string Anio { get; set; }
        public string Mes { get; set; }
        /// <summary>
        /// The week is an int, with zero as its default.
        /// </summary>
        public int Semana { get; set; }
        public string NroBoleta { get; set; }
        public string PeriodicidadPago { get; set; }
        public string FechaVacaciones_Inicio { get; set; }
        public string FechaVacaciones_Fin { get; set; }
        public string FechaPago { get; set; }
        /// <summary>
        /// Decimal counts, so fractions of a day or hour can be stored.
        /// </summary>
        public decimal DiasFalta { get; set; }
        public string FechaInicio { get; set; }
        public string FechaFin { get; set; }
        public decimal Dias { get; set; }
        public decimal HorasTotal { get; set; }
        public decimal HorasDias { get; set; }
        public string Maquina { get; set; }
        public string CodigoEmpleado { get; set; }
        public string NombresApellidos { get; set; }
        /// <summary>
        /// The constructor never sets Cargo, so it stays null until assigned. Code that reads it
        /// must handle null.
        /// </summary>
        public string Cargo { get; set; }
        public string Categoria { get; set; }
        public string Sede { get; set; }
        /// <summary>
        /// The rates from the Emp prefix fields and the row's own fields are stored side by side.
        /// Nothing here links one to the other.
        /// </summary>
        public decimal BasicoDia { get; set; }
        public decimal EmpBasico { get; set; }
        public decimal EmpSalario { get; set; }
        public decimal Basico { get; set; }
        public decimal Salario { get; set; }

        //PUNTUALES
        public decimal HTLunes { get; set; }
        public decimal HTMartes { get; set; }
        public decimal HTMiercoles { get; set; }
        public decimal HTJueves { get; set; }
        public decimal HTViernes { get; set; }
        public decimal HTSabado { get; set; }
        public decimal HTDomingo { get; set; }
        /// <summary>
        /// Both are ints, while HorasTotal above is a decimal. Fractional hours are therefore lost
        /// if values are copied into TotalHoras.
        /// </summary>
        public int DiasLaborales { get; set; }
        public int TotalHoras { get; set; }
        public decimal AsignacionFamiliar { get; set; }
        public decimal Refrigerio { get; set; }
        public decimal TotalNetoIngresos { get; set; }
        public decimal AdelantoQuincena { get; set; }
        /// <summary>
        /// Fifth-category tax, SNP and the three AFP parts are separate deductions, and TotalAfp is
        /// stored on its own next to them.
        /// </summary>
        public decimal QuintaCategoria { get; set; }
        public decimal SNP { get; set; }
        public decimal Comision { get; set; }
        public decimal Seguro { get; set; }
        public decimal Aporte { get; set; }
        public string Regimen { get; set; }
        public decimal TotalAfp { get; set; }
        public decimal AporteEsSalud { get; set; }
        /// <summary>
        /// Prestamo here is a decimal amount, not the Prestamo loan class, because the property
        /// name hides the type inside this class.
        /// </summary>
        public decimal Prestamo { get; set; }
        public decimal TotalEgreso { get; set; }
        public decimal Descuentos { get; set; }
        public decimal TotalAportes { get; set; }
        /// <summary>
        /// Stored directly; nothing here computes it from TotalNetoIngresos and TotalEgreso.
        /// </summary>
        public decimal TotalNeto { get; set; }
        public decimal AporteSenati { get; set; }

        //Tiempo Remunerado

        public decimal Basico_Hora_Normal_1 { get; set; }
        public decimal Hora_Tiempo_1 { get; set; }
        public decimal Minuto_Tiempo_1 { get; set; }
        public decimal Basico_Porcentaje_Hora_1 { get; set; }
        public decimal Basico_Hora_Normal_2 { get; set; }
        public decimal Hora_Tiempo_2 { get; set; }
        public decimal Minuto_Tiempo_2 { get; set; }
        public decimal Basico_Porcentaje_Hora_2 { get; set; }
        public decimal Basico_Hora_Normal_3 { get; set; }
        public decimal Hora_Tiempo_3 { get; set; }
        public decimal Minuto_Tiempo_3 { get; set; }
        public decimal Basico_Porcentaje_Hora_3 { get; set; }
        /// <summary>
        /// Totals for tiers 1 to 3, each stored apart from its tier's inputs.
        /// </summary>
        public decimal Total_HE_1 { get; set; }
        public decimal Total_HE_2 { get; set; }
        public decimal Total_HE_3 { get; set; }
        /// <summary>
        /// Value-type assignments only repeat their defaults. The string ones replace null with an
        /// empty string, and Cargo is the only string left out.
        /// </summary>
        public RegistroPlanilla()
        {
            Total_HE_1 = decimal.Zero;
            Total_HE_2 = decimal.Zero;
            Total_HE_3 = decimal.Zero;
            Basico_Hora_Normal_1 = decimal.Zero;
            Hora_Tiempo_1 = decimal.Zero;
            Minuto_Tiempo_1 = decimal.Zero;
            Basico_Porcentaje_Hora_1 = decimal.Zero;
            Basico_Hora_Normal_2 = decimal.Zero;
            Hora_Tiempo_2 = decimal.Zero;
            Minuto_Tiempo_2 = decimal.Zero;
            Basico_Porcentaje_Hora_2 = decimal.Zero;
            Basico_Hora_Normal_3 = decimal.Zero;
            Hora_Tiempo_3 = decimal.Zero;
            Minuto_Tiempo_3 = decimal.Zero;
            Basico_Porcentaje_Hora_3 = decimal.Zero;
            AporteSenati = decimal.Zero;
            Descuentos = decimal.Zero;
            TotalAportes = decimal.Zero;
            TotalNeto = decimal.Zero;
            ID = 0;
            FechaProceso = string.Empty;
            Anio = string.Empty;
            Mes = string.Empty;
            Semana = 0;
            NroBoleta = string.Empty;
            PeriodicidadPago = string.Empty;
            FechaVacaciones_Inicio = string.Empty;
            FechaVacaciones_Fin = string.Empty;
            FechaPago = string.Empty;
            DiasFalta = decimal.Zero;
            FechaInicio = string.Empty;
            FechaFin = string.Empty;
            Dias = decimal.Zero;
            HorasDias = decimal.Zero;
            HorasTotal = decimal.Zero;
            Maquina = string.Empty;
            CodigoEmpleado = string.Empty;
            Categoria = string.Empty;
            Sede = string.Empty;
            NombresApellidos = string.Empty;
            BasicoDia = decimal.Zero;
            EmpBasico = decimal.Zero;
            EmpSalario = decimal.Zero;
            Basico = decimal.Zero;
            Salario = decimal.Zero;
            HTLunes = decimal.Zero;
            HTMartes = decimal.Zero;
            HTMiercoles = decimal.Zero;
            HTJueves = decimal.Zero;
            HTViernes = decimal.Zero;
            HTSabado = decimal.Zero;
            HTDomingo = decimal.Zero;
            DiasLaborales = 0;
            TotalHoras = 0;
            AsignacionFamiliar = decimal.Zero;
            Refrigerio = decimal.Zero;
            TotalNetoIngresos = decimal.Zero;
            AdelantoQuincena = decimal.Zero;
            QuintaCategoria = decimal.Zero;
            SNP = decimal.Zero;
            Comision = decimal.Zero;
            Seguro = decimal.Zero;
            Aporte = decimal.Zero;
            Regimen = string.Empty;
            TotalAfp = decimal.Zero;
            AporteEsSalud = decimal.Zero;
            Prestamo = decimal.Zero;
            TotalEgreso = decimal.Zero;
        }
    }
}
