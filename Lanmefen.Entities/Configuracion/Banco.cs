/*
 * Holds one bank record with description, codes, and links to a state and a company. The
 * constructor gives every property except IEstado a non-null default.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Banco
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public Item Estado { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null until it is assigned.
        /// </summary>
        public string IEstado { get; set; }
        public string Codigo_Sunat { get; set; }
        public Item Empresa { get; set; }
        public string Codigo { get; set; }
        public Banco()
        {
            ID = 0;
            Descripcion = string.Empty;
            Estado = new Item();
            Codigo_Sunat = string.Empty;
            Empresa = new Item();
            Codigo = string.Empty;
        }
    }
}
