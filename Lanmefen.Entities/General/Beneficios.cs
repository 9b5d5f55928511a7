/*
 * Plain record of ID, code, description and a short Bene_Calculo value; the constructor sets both
 * strings to empty and the numbers to 0.
 */
namespace Lanmefen.Entities.General
{
    public class Beneficios
    {
        public int ID { get; set; }
        public string Bene_Codigo { get; set; }
        public string Bene_Descripcion { get; set; }
        public short Bene_Calculo { get; set; }

        public Beneficios()
        {
            ID = 0;
            Bene_Codigo = string.Empty;
            Bene_Descripcion = string.Empty;
            Bene_Calculo = 0;
        }

    }
}
