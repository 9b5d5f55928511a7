/*
 * Pairs two strings, token and sNroDocumento, with no constructor, so both start null.
 */
namespace Lanmefen.Entities
{
    public class Identificador
    {
        public string token { get; set; }
        public string sNroDocumento { get; set; }
    }
}
