/*
 * One TipoCambio entry: Empresa and Moneda as Items, a date string, decimal Compra and Venta, and
 * an int Defecto.
 */
namespace Lanmefen.Entities.General
{
    public class TipoCambio
    {
        public int ID { get; set; }
        public Item Empresa { get; set; }
        public Item Moneda { get; set; }
        public string Fecha { get; set; }
        public decimal Compra { get; set; }
        public int Defecto { get; set; }
        public decimal Venta { get; set; }

        public TipoCambio()
        {
            this.ID = 0;
            // Both Items are built with Codigo 0 and an empty Nombre by object initializers, so
            // they read as unset instead of null.
            this.Empresa = new Item() { Codigo = 0, Nombre = "" };
            this.Moneda = new Item() { Codigo = 0, Nombre = "" };
            this.Fecha = "";
            this.Defecto = 0;
            this.Compra = 0;
            this.Venta = 0;
        }
    }
}
