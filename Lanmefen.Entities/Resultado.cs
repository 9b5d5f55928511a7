/*
 * Outcome holder that starts with Codigo "OK" and an empty, non-null Errores list that is ready
 * for additions.
 */
using System.Collections.Generic;

namespace Lanmefen.Entities
{
    public class Resultado
    {
        public string Codigo { get; set; }
        public List<Item> Errores { get; set; }

        public Resultado()
        {
            Codigo = "OK";
            Errores = new List<Item>();
        }
    }
}
