/*
 * Plain record of ID, code and description; the constructor sets both strings to empty so neither
 * starts null.
 */
namespace Lanmefen.Entities.General
{
    public class LargaDistancia
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }

        public LargaDistancia()
        {
            this.ID = 0;
            this.Codigo = string.Empty;
            this.Descripcion = string.Empty;
        }
    }
}
