/*
 * Describes a Sucursal with code, name, contact text, an Empresa Item, an Ubigeo and a state Item;
 * the constructor sets every string to empty and builds each nested object, so Ubigeo.Departamento
 * reads as empty rather than throwing. Fields that Ubigeo's own constructor skips, such as
 * DistritoID, still start null.
 */
namespace Lanmefen.Entities.General
{
    public class Sucursal
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Contacto { get; set; }
        public string Email { get; set; }
        public Item Empresa { get; set; }
        public Ubigeo Ubigeo { get; set; }
        public Item Estado { get; set; }

        public Sucursal()
        {
            this.ID = 0;
            this.Codigo = "";
            this.Nombre = "";
            this.Direccion = "";
            this.Telefono = "";
            this.Contacto = "";
            this.Email = "";
            this.Empresa = new Item();
            this.Ubigeo = new Ubigeo();
            this.Estado = new Item();
        }
    }
}
