/*
 * Plain record of a code, long and short descriptions, a TipoRegimen Item and a bool Estado that
 * starts false; Empleado builds one in its own constructor.
 */
namespace Lanmefen.Entities.Configuracion
{
    public class RegimenPensionario
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public string DesCorto { get; set; }
        public Item TipoRegimen { get; set; }
        public bool Estado { get; set; }

        public RegimenPensionario()
        {
            ID = 0;
            Codigo = string.Empty;
            Descripcion = string.Empty;
            DesCorto = string.Empty;
            TipoRegimen = new Item();
            Estado = false;
        }
    }
}
