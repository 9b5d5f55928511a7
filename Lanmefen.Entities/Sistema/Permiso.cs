/*
 * Holds an ID, a Descripcion and an Activo flag that starts false, so a new Permiso is inactive.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Permiso
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public bool Activo { get; set; }

        public Permiso() {
            ID = 0;
            Descripcion = string.Empty;
            Activo = false;
        }
    }
}
