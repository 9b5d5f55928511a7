/*
 * Record with an ID, an Id_Parent, five s_ strings, an int s_Nivel and an s_Activo flag; Respuesta
 * holds a list of these. On a new instance every string is empty rather than null, both ids and
 * s_Nivel are zero and s_Activo is false, so callers can read its strings without null checks.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Seguridad
    {
        public int                      ID              { get; set; }
        public int                      Id_Parent       { get; set; }
        public string                   s_Name          { get; set; }
        public string                   s_File          { get; set; }
        public string                   s_Open          { get; set; }
        public string                   s_Imagen        { get; set; }
        public string                   s_Valor         { get; set; }
        public int                      s_Nivel         { get; set; }
        public bool                     s_Activo        { get; set; }

        public Seguridad() {

            ID              = 0;
            Id_Parent       = 0;
            s_File          = string.Empty;
            s_Name          = string.Empty;
            s_Open          = string.Empty;
            s_Imagen        = string.Empty;
            s_Valor         = string.Empty;
            s_Activo        = false;
            s_Nivel         = 0;
        }
    }
}
