/*
 * Plain data holder for a period, with Codigo starting at 0 and Descripcion empty.
 */
namespace Lanmefen.Entities.Contabilidad
{
    public class Periodos
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public Periodos() {
            Codigo = 0;
            Descripcion = string.Empty;
        }
    }
}
