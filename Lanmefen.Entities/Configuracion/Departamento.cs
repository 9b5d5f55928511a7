/*
 * Holds one department of a company with its code and account number. The constructor sets every
 * member to zero, an empty string or a new Item, so none is null.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Departamento
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string Codigo { get; set; }
        public string NroCuenta { get; set; }
        public Item Empresa { get; set; }
        public Departamento()
        {
            ID = 0;
            Descripcion = string.Empty;
            Codigo = string.Empty;
            NroCuenta = string.Empty;
            Empresa = new Item();
        }
    }
}
