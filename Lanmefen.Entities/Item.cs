namespace Lanmefen.Entities
{
    /// <summary>
    /// Catalogue entry: the code and label pair that the lookups, combos and entities share.
    /// </summary>
    public class Item
    {
        #region Propiedades

        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
        public decimal Saldo { get; set; }
        public decimal Valor { get; set; }
        public int ID { get; set; }
        public string Defecto { get; set; }

        #endregion
    }
}
