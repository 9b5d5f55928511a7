/*
 * Holds one worker's yearly sheet as a plain data record with no logic. Every figure is a settable
 * decimal or int, and nothing here derives one field from another, so the code that fills it must
 * keep monthly values and their totals consistent. The constructor zeroes the numbers and creates
 * the two Item references, so Empleado and Cargo start non-null.
 */
namespace Lanmefen.Entities.Planilla
{
    /// <summary>
    /// Yearly income tax sheet per worker: Mes_1 to Mes_12 hold monthly amounts, P_Mes_1 to
    /// P_Mes_12 a second monthly series, with totals kept in their own fields.
    /// </summary>
    public class QuintaCategoria
    {
        public int ID { get; set; }
        /// <summary>
        /// FechaProceso and FechaIngreso are ints, unlike the text dates in other records.
        /// </summary>
        public int FechaProceso { get; set; }
        public decimal AsignacionFamiliar { get; set; }
        /// <summary>
        /// Anio has no range check; 0 after construction means it has not been set.
        /// </summary>
        public int Anio { get; set; }
        public int FechaIngreso { get; set; }
        public decimal HaberBasico { get; set; }
        public decimal TotalRemuneracion { get; set; }
        public decimal OtrosAfectos { get; set; }
        //ENERO
        public decimal Mes_1 { get; set; }
        public decimal Mes_2 { get; set; }
        public decimal Mes_3 { get; set; }
        public decimal Mes_4 { get; set; }
        public decimal Mes_5 { get; set; }
        public decimal Mes_6 { get; set; }
        public decimal Mes_7 { get; set; }
        public decimal Mes_8 { get; set; }
        public decimal Mes_9 { get; set; }
        public decimal Mes_10 { get; set; }
        public decimal Mes_11 { get; set; }
        public decimal Mes_12 { get; set; }
        /// <summary>
        /// Total_Mes, TotalRenta and TotalGeneral are plain fields, so changing a month does not
        /// change them.
        /// </summary>
        public decimal Total_Mes { get; set; }

        //RENTA ANUAL
        public decimal Afecto { get; set; }
        /// <summary>
        /// UIT_5 to UIT_50 are five independent values; the class enforces no order or relation
        /// between them or with Afecto.
        /// </summary>
        public decimal UIT_5 { get; set; }
        public decimal UIT_20 { get; set; }
        public decimal UIT_35 { get; set; }
        public decimal UIT_45 { get; set; }
        public decimal UIT_50 { get; set; }

        /// <summary>
        /// P_Mes_1 to P_Mes_12 have no link to Mes_1 to Mes_12 inside this class, so any pairing by
        /// month number exists only in the code that sets them.
        /// </summary>
        public decimal P_Mes_1 { get; set; }
        public decimal P_Mes_2 { get; set; }
        public decimal P_Mes_3 { get; set; }
        public decimal P_Mes_4 { get; set; }
        public decimal P_Mes_5 { get; set; }
        public decimal P_Mes_6 { get; set; }
        public decimal P_Mes_7 { get; set; }
        public decimal P_Mes_8 { get; set; }
        public decimal P_Mes_9 { get; set; }
        public decimal P_Mes_10 { get; set; }
        public decimal P_Mes_11 { get; set; }
        public decimal P_Mes_12 { get; set; }
        public decimal TotalRenta { get; set; }
        public decimal TotalGeneral { get; set; }

        /// <summary>
        /// The setters accept null, so the constructor's non-null Item instances hold only until a
        /// caller replaces them.
        /// </summary>
        public Item Empleado { get; set; }
        public Item Cargo { get; set; }

        /// <summary>
        /// Sets each numeric field explicitly, although decimal and int already default to zero.
        /// AsignacionFamiliar is not assigned here and still starts at decimal zero, so every
        /// number on a new sheet reads as 0.
        /// </summary>
        public QuintaCategoria()
        {
            OtrosAfectos = decimal.Zero;
            // A fresh Item per instance means two sheets never share the same Empleado or Cargo
            // object from construction.
            Empleado = new Item();
            Cargo = new Item();
            ID = 0;
            FechaProceso = 0;
            FechaIngreso = 0;
            Anio = 0;
            HaberBasico = decimal.Zero;
            TotalRemuneracion = decimal.Zero;
            Total_Mes = decimal.Zero;
            TotalGeneral = decimal.Zero;
            TotalRenta = decimal.Zero;
            Mes_1 = decimal.Zero;
            Mes_2 = decimal.Zero;
            Mes_3 = decimal.Zero;
            Mes_4 = decimal.Zero;
            Mes_5 = decimal.Zero;
            Mes_6 = decimal.Zero;
            Mes_7 = decimal.Zero;
            Mes_8 = decimal.Zero;
            Mes_9 = decimal.Zero;
            Mes_10 = decimal.Zero;
            Mes_11 = decimal.Zero;
            Mes_12 = decimal.Zero;
            P_Mes_1 = decimal.Zero;
            P_Mes_2 = decimal.Zero;
            P_Mes_3 = decimal.Zero;
            P_Mes_4 = decimal.Zero;
            P_Mes_5 = decimal.Zero;
            P_Mes_6 = decimal.Zero;
            P_Mes_7 = decimal.Zero;
            P_Mes_8 = decimal.Zero;
            P_Mes_9 = decimal.Zero;
            P_Mes_10 = decimal.Zero;
            P_Mes_11 = decimal.Zero;
            P_Mes_12 = decimal.Zero;
            Afecto = decimal.Zero;
            UIT_5 = decimal.Zero;
            UIT_20 = decimal.Zero;
            UIT_35 = decimal.Zero;
            UIT_45 = decimal.Zero;
            UIT_50 = decimal.Zero;
        }
    }
}
