/*
 * Same shape as the Despacho MotivoEntrega but a separate type, so an instance of one cannot be
 * assigned to the other.
 */
namespace Lanmefen.Entities.EntregasDes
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
