/*
 * Reply object that bundles an Estado and a Descripcion with the Usuario, the Entidad, a Seguridad
 * list and a Sucursales list. The constructor fills every member, so Estado reads "OK" until
 * changed and no reference member is null.
 */
using System.Collections.Generic;

namespace Lanmefen.Entities.Seguridad
{
    public class Respuesta
    {
        public string                   Estado          { get; set; }
        public string                   Descripcion     { get; set; }
        public Entities.Sistema.Usuario Usuario         { get; set; }
        public Entities.Entidad         Entidad         { get; set; }
        public List<Sistema.Seguridad>  Seguridad       { get; set; }
        public List<Item> Sucursales { get; set; }
        public Respuesta()
        {
            Usuario = new Sistema.Usuario();
            Estado                  = "OK";
            Descripcion             = string.Empty;
            Entidad                 = new Entidad();
            Seguridad               = new List<Sistema.Seguridad>();
            Sucursales= new List<Item>();
        }
    }
}
