using System;

namespace Lanmefen.Controles
{
    /// <summary>
    /// Author of a control: name or mail, with an optional web address and version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class AuthorAttribute : Attribute
    {
        public string Nombre { get; private set; }
        public string Url { get; set; }
        public double Version { get; set; }

        public AuthorAttribute(string nombre)
        {
            Nombre = nombre;
        }
    }
}
