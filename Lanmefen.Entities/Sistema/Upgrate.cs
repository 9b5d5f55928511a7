namespace Lanmefen.Entities.Sistema
{
    /// <summary>
    /// Row of Sistemas.Upgrade: one database script already applied.
    /// </summary>
    public class Upgrate
    {
        #region Propiedades

        public int Id { get; set; }
        public string ScriptName { get; set; }

        #endregion
    }
}
