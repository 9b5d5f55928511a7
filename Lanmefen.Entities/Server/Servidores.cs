namespace Lanmefen.Entities.Server
{
    /// <summary>
    /// Database server of a company, as read from the central catalogue.
    /// </summary>
    public class Servidores
    {
        #region Propiedades

        public string DataBase { get; set; }
        public string Servidor { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsLocal { get; set; }

        #endregion
    }
}
