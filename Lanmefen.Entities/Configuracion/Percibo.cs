/*
 * Describes one Percibo entry: a code and description, the Monto, Porcentaje and Variable switches
 * with the figure in MontoPorcentaje, a long run of bool switches named after contributions and
 * taxes, a formula string, an account string, a state Item and a type string. The constructor sets
 * every switch to false, the decimal to 0 and every string to empty, so a new instance has every
 * switch off.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Percibo
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Monto, Porcentaje and Variable are separate bools, so nothing in this class prevents
        /// several from being true at once or all of them from being false; MontoPorcentaje holds
        /// one decimal whichever switch is set.
        /// </summary>
        public bool Monto { get; set; }
        public bool Porcentaje { get; set; }
        public bool Variable { get; set; }
        public decimal MontoPorcentaje { get; set; }
        public bool Temporal { get; set; }
        public bool Proporcional { get; set; }
        public bool Afp { get; set; }
        public bool Categoria4 { get; set; }
        public bool Categoria5 { get; set; }
        /// <summary>
        /// Stored as plain text; this class neither parses nor checks it.
        /// </summary>
        public string Formula { get; set; }
        public string Cuenta { get; set; }
        public bool EsSaludSegReg { get; set; }
        public bool EsSaludCBSSP { get; set; }
        public bool EsSaludAgrario { get; set; }
        public bool EsSaludSCTR { get; set; }
        public bool ImpuestoSoli { get; set; }
        public bool Senati { get; set; }
        public bool SNP { get; set; }
        public bool EsSaludSeguro { get; set; }
        public bool ContribSoli { get; set; }
        public bool EsSaludFondo { get; set; }
        public Item Estado { get; set; }
        public string TipoPercibo { get; set; }
        public bool FondoComplementarioJubilacion { get; set; }


        public Percibo()
        {
            ID = 0;
            Codigo = string.Empty;
            Descripcion = string.Empty;
            Monto = false;
            Porcentaje = false;
            Variable = false;
            MontoPorcentaje = 0m;
            Temporal = false;
            Proporcional = false;
            Afp = false;
            Categoria4 = false;
            Categoria5 = false;
            Formula = string.Empty;
            Cuenta = string.Empty;
            EsSaludSegReg = false;
            EsSaludCBSSP = false;
            EsSaludAgrario = false;
            EsSaludSCTR = false;
            ImpuestoSoli = false;
            Senati = false;
            SNP = false;
            EsSaludSeguro = false;
            ContribSoli = false;
            EsSaludFondo = false;
            Estado = new Item();
            TipoPercibo = string.Empty;
            FondoComplementarioJubilacion = false;
        }
    }
}
