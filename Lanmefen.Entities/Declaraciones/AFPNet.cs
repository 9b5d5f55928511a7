/*
 * Flat row for an AFPNet declaration: CUSPP, DNI and name parts, date and period limits held as
 * strings, a Total beside Monto_1 to Monto_3 and a Basico, and int codes for document type and
 * three Aport values. The constructor sets every string to empty and every number to 0. No member
 * is derived from another, so Total is not computed from the three amounts here and has to be
 * filled in by the caller.
 */
namespace Lanmefen.Entities.Declaraciones
{
    public class AFPNet
    {
        public int ID { get; set; }
        public string CUSPP { get; set; }
        public string DNI { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Nombres { get; set; }
        public string NumeroCese { get; set; }
        public string Fecha { get; set; }
        public decimal Total { get; set; }
        public decimal Monto_1 { get; set; }
        public decimal Monto_2 { get; set; }
        public decimal Monto_3 { get; set; }
        public string AFP_Net { get; set; }
        /// <summary>
        /// An int code here, while Empleado keeps its document type as an Item, so mapping between
        /// the two needs a conversion.
        /// </summary>
        public int Tipo_Doc { get; set; }
        public decimal Basico { get; set; }
        public string RL { get; set; }
        public string Inicio_RL { get; set; }
        public string Fin_RL { get; set; }
        public string Exception_Aport { get; set; }
        public int Aport_V { get; set; }
        public int Aport_A_SinFP { get; set; }
        public int Aport_V_Emple { get; set; }
        public string Tipo_Rubro { get; set; }

        public AFPNet()
        {
            this.ID = 0;
            this.CUSPP = string.Empty;
            this.DNI = string.Empty;
            this.Paterno = string.Empty;
            this.Materno = string.Empty;
            this.Nombres = string.Empty;
            this.NumeroCese = string.Empty;
            this.Fecha = string.Empty;
            this.Total = 0;
            this.Monto_1 = 0;
            this.Monto_2 = 0;
            this.Monto_3 = 0;
            this.AFP_Net = string.Empty;
            this.Tipo_Doc = 0;
            this.Basico = 0;
            this.RL = string.Empty;
            this.Inicio_RL = string.Empty;
            this.Fin_RL = string.Empty;
            this.Exception_Aport = string.Empty;
            this.Aport_V = 0;
            this.Aport_A_SinFP = 0;
            this.Aport_V_Emple = 0;
            this.Tipo_Rubro = string.Empty;

        }
    }
}
