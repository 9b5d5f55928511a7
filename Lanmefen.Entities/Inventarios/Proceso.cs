/*
 * Plain data holder with ID, Descripcion and DescBreve; the constructor replaces the null string
 * defaults with empty strings and leaves ID at 0.
 */
namespace Lanmefen.Entities.Inventarios
{
    public class Proceso
    {
        #region Atributos
        public int         ID            { get; set; }
        public string      Descripcion   { get; set; }
        public string      DescBreve     { get; set; }

        #endregion
        public Proceso() {
            ID = 0;
            Descripcion = string.Empty;
            DescBreve = string.Empty;
        }
    }
}
