/*
 * Stores a Nombre with two activity members: Activo is an Item object created empty, and
 * Nro_Activo is a bool that starts false.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Rol
    {
        #region Propiedades

        public int ID { get; set; }
        public string Nombre { get; set; }
        public Item Activo { get; set; }
        public bool Nro_Activo { get; set; }


        #endregion

        public Rol()
        {
            ID = 0;
            Nombre = string.Empty;
            Activo = new Item();
            Nro_Activo = false;
        }
    }
}
