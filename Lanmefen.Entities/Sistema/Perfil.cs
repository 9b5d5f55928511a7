/*
 * Pairs an int ID with Per_Descripcion, defaulted to zero and an empty string.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Perfil
    {
        public int ID { get; set; }
        public string Per_Descripcion { get; set; }

        public Perfil()
        {
            ID = 0;
            Per_Descripcion = string.Empty;
        }
    }

}
