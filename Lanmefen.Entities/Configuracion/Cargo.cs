/*
 * Holds one position for a company. The constructor sets ID to zero, the text fields to empty
 * strings and Empresa to a new Item.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class Cargo
    {

        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string Codigo { get; set; }
        public Item Empresa { get; set; }
        public Cargo()
        {
            ID = 0;
            Descripcion = string.Empty;
            Codigo = string.Empty;
            Empresa = new Item();
        }
    }
}
