/*
 * Holds one address of a dependant, split into road, number parts, zone, reference and Ubigeo. The
 * constructor sets every string to empty and creates each Item and the Ubigeo, so no member starts
 * null.
 */
using Lanmefen.Entities.General;

namespace Lanmefen.Entities.Configuracion
{
    public class DireccionDerechohabiente
    {
        public int ID { get; set; }
        public Item Via { get; set; }
        public string NombreVia { get; set; }
        public string Departamento { get; set; }
        public string Interior { get; set; }
        public string Manzana { get; set; }
        public string Lote { get; set; }
        public string Kilometro { get; set; }
        public string Block { get; set; }
        public string Etapa { get; set; }
        public Item Zona { get; set; }
        public string NombreZona { get; set; }
        public string Referencia { get; set; }
        /// <summary>
        /// The property has the same name as its type, so inside this class Ubigeo can mean either
        /// one, as C# allows.
        /// </summary>
        public Ubigeo Ubigeo { get; set; }
        public Item Activo { get; set; }
        /// <summary>
        /// This is the int key of the owning Derechohabiente. The owner also lists this address in
        /// its Direccion list.
        /// </summary>
        public int IdDerechohabiente { get; set; }
        public DireccionDerechohabiente()
        {
            ID = 0;
            Via = new Item();
            NombreVia = string.Empty;
            Departamento = string.Empty;
            Interior = string.Empty;
            Manzana = string.Empty;
            Lote = string.Empty;
            Kilometro = string.Empty;
            Block = string.Empty;
            Etapa = string.Empty;
            Zona = new Item();
            NombreZona = string.Empty;
            Referencia = string.Empty;
            Ubigeo = new Ubigeo();
            Activo = new Item();
            IdDerechohabiente = 0;
        }
    }
}
