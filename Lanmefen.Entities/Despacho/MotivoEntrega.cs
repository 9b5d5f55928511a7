/*
 * Plain data holder with an ID and two description strings, all set to 0 or empty on construction.
 */
namespace Lanmefen.Entities.Despacho
{
    public class MotivoEntrega
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string DescBreve { get; set; }
        public MotivoEntrega()
        {
            ID = 0;
            Descripcion = string.Empty;
            DescBreve = string.Empty;
        }
    }
}
