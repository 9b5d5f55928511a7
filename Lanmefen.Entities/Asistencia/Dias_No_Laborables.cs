/*
 * Plain record of ID, description and code; the constructor sets both strings to empty so neither
 * starts null.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class Dias_No_Laborables
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string Codigo { get; set; }

        public Dias_No_Laborables()
        {
            this.ID = 0;
            this.Descripcion = string.Empty;
            this.Codigo = string.Empty;
        }
    }
}
