/*
 * Holds one salary amount for a worker and derives daily and hourly rates from it, using divisors
 * that are read from Globales on every access rather than stored.
 */
using System;
using Lanmefen.Constantes;


namespace Lanmefen.Entities.Configuracion
{
    public class SueldoEmpleado
    {
        public int ID { get; set; }
        public decimal Monto { get; set; }
        /// <summary>
        /// Divides by Dias and then by Horas_Ley, and rounds only once at the end to 2 places with
        /// banker's rounding: Monto 1000, Dias 30 and Horas_Ley 8 give 4.1666… and then 4.17. A
        /// divisor of zero throws DivideByZeroException.
        /// </summary>
        public decimal Monto_Hora { get { return Math.Round(Monto / Dias / Horas_Ley, 2); } }
        /// <summary>
        /// Rounds to 2 places. Example: 1000 / 30 = 33.33.
        /// </summary>
        public decimal Monto_Dia { get { return Math.Round(Monto / Dias, 2); } }

        public string Fecha_Aumento { get; set; }
        /// <summary>
        /// The (int) casts drop any fractional part of the global values before they are used as
        /// divisors.
        /// </summary>
        public int Dias { get { return (int)Globales.g_Dia_Mes; } }
        public int Horas_Ley { get { return (int)Globales.g_Horas_Ley; } }
        public int Suel_NroSemana { get; set; }
        

        public Empleado Trabajador { get; set; }

        public bool Estado { get; set; }

        public SueldoEmpleado()
        {
            this.ID = 0;
            this.Monto = 0M;
            this.Fecha_Aumento = string.Empty;
            this.Trabajador = new Empleado();
            this.Estado = false;
        }
    }
}
