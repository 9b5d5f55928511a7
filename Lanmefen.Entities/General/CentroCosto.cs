/*
 * Plain record of a CentroCosto's ID, long and short descriptions, code and an int Estado.
 */
namespace Lanmefen.Entities.General
{
    public class CentroCosto
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string DescBreve { get; set; }
        public int Estado { get; set; }
        public string Codigo { get; set; }

        public CentroCosto()
        {
            this.ID = 0;
            this.Descripcion = string.Empty;
            this.DescBreve = string.Empty;
            // Estado starts at 1, not 0, unlike the other numeric defaults in these records, so a
            // new instance already carries that state.
            this.Estado = 1;
            this.Codigo = string.Empty;
        }

    }
}
