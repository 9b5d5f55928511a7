/*
 * Inventory Motivo record with the same ID, Descripcion and DescBreve shape as Modelo, Tipo and
 * Proceso, defaulted to 0 and empty strings.
 */
namespace Lanmefen.Entities.Inventarios
{
    public class Motivo
    {
        public int                  ID            { get; set; }
        public string               Descripcion   { get; set; }
        public string               DescBreve     { get; set; }
        public Motivo() {
            ID = 0;
            Descripcion = string.Empty;
            DescBreve = string.Empty;
        }
    }
}
