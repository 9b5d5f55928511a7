/*
 * Plain data holder with ID, two descriptions and an int Estado. Unlike the sibling inventory
 * types, a new instance starts with Estado at 1, not 0.
 */
namespace Lanmefen.Entities.Inventarios
{
    public class Medida
    { 
        public int         ID            { get; set; }
        public string      Descripcion   { get; set; }
        public string      DescBreve     { get; set; }
        public int         Estado        { get; set; }
        public Medida()
        {
            ID          = 0;
            Descripcion = string.Empty;
            DescBreve   = string.Empty;
            Estado      = 1;
        }
    }
}
