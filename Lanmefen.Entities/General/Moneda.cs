/*
 * Plain record of a Moneda's ID, symbol, description, a Nacional string and a linked Empresa Item;
 * the constructor empties every string and creates a new Item.
 */
namespace Lanmefen.Entities.General
{
    public class Moneda
    {
        public int ID { get; set; }
        public Item Empresa { get; set; }
        public string Simbolo { get; set; }
        public string Descripcion { get; set; }
        public string Nacional { get; set; }


        public Moneda()
        {
            this.ID = 0;
            this.Simbolo = string.Empty;
            this.Descripcion = string.Empty;
            this.Empresa = new Item();
            this.Nacional = "";
        }
    }
}
