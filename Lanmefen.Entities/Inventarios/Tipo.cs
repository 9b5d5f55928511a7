/*
 * Same three-member shape as Proceso: a new instance has ID 0 and empty, not null, Descripcion and
 * DescBreve.
 */
namespace Lanmefen.Entities.Inventarios
{
    public class Tipo
    {
        #region Atributos
        public int         ID            { get; set; }
        public string      Descripcion   { get; set; }
        public string      DescBreve     { get; set; }
        
        #endregion
        public Tipo() { 
            ID = 0;
            Descripcion = string.Empty;
            DescBreve = string.Empty;
        }
    }
}
