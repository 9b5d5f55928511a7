/*
 * Plain data holder whose constructor sets ID to 0 and both description strings to empty instead
 * of null.
 */
namespace Lanmefen.Entities.Inventarios
{
    public class Modelo
    { 
        public int         ID            { get; set; }
        public string      Descripcion   { get; set; }
        public string      DescBreve     { get; set; }
        public Modelo() {
            ID = 0;
            Descripcion = string.Empty;
            DescBreve = string.Empty;
        }
    }
}
