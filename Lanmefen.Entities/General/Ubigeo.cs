/*
 * Location record with ID strings and names for Departamento, Provincia and Distrito, a
 * Concatenado string, and strings for CentroPoblado, Anexo, Caserio and Comunidad.
 */
namespace Lanmefen.Entities.General
{
    public class Ubigeo
    {
        public int ID { get; set; }
        public string DepartamentoID { get; set; }
        public string Departamento { get; set; }
        public string ProvinciaID { get; set; }
        public string Provincia { get; set; }
        public string DistritoID { get; set; }
        public string Distrito { get; set; }
        public string Concatenado { get; set; }
        public string CentroPoblado { get; set; }
        public string Anexo { get; set; }
        public string Caserio { get; set; }
        public string Comunidad { get; set; }

        /// <summary>
        /// Only ID and the three name strings get defaults; the three ID strings, Concatenado and
        /// the last four strings stay null, so callers must check them for null before calling Trim
        /// or similar.
        /// </summary>
        public Ubigeo()
        {
            this.ID = 0;
            this.Departamento = "";
            this.Provincia = "";
            this.Distrito = "";
        }
    }
}
