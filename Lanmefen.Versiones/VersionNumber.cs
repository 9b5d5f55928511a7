namespace Lanmefen.Versiones
{
    /// <summary>
    /// Contiene un número de versión.
    /// </summary>
    public sealed class VersionNumber
    {
        /// <summary>
        /// Número de versión (xx.x]<.x.x>)
        /// </summary>
        public const string Number = "2023.1.0.5";
    }
}
