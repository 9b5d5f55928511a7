/*
 * Holds one contract of a worker. It pairs an Empleado with start and end dates, a month count,
 * and int keys for the worker type, health regime, EPS, pension regime and end-of-period reason.
 * The constructor fills every property, so no string or reference starts null.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class ContratoPersonal
    {

        public int ID { get; set; }
        public int NroContrato { get; set; }
        /// <summary>
        /// Dates are kept as strings, so nothing here checks their format or that the end date
        /// falls after the start.
        /// </summary>
        public string Fecha_Ingreso { get; set; }
        public string Fecha_Cese { get; set; }
        public int Nro_Meses { get; set; }
        public Empleado Trabajador { get; set; }
        /// <summary>
        /// A bool named Item hides the type of the same name inside this class, so Item here always
        /// means this flag.
        /// </summary>
        public bool Item { get; set; }
        public int Estado { get; set; }
        public int Id_MotivoFinPeriodo { get; set; }
        public int Id_TipoTrabajador { get; set; }
        public int Id_RegimenSalud { get; set; }
        public int Id_Eps { get; set; }
        public int Id_RegPensionario { get; set; }
        public string Cont_Cuspp { get; set; }
        public ContratoPersonal()
        {
            Id_TipoTrabajador = 0;
            Id_RegimenSalud = 0;
            Id_MotivoFinPeriodo = 0;
            Id_Eps = 0;
            Id_RegPensionario = 0;
            Cont_Cuspp = string.Empty;
            ID = 0;
            Nro_Meses = 0;
            NroContrato = 0;
            Fecha_Cese = string.Empty;
            Fecha_Ingreso = string.Empty;
            Trabajador = new Empleado();
            Item = false;
            Estado = 0;
        }
    }
}
