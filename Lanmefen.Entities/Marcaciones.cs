/*
 * Groups five int values, empl_vDocumento and the asis_ counters for Anio, Mes, Dias and Feriados,
 * all zero on a new instance.
 */
namespace Lanmefen.Entities
{
    public class Marcaciones
    {
        public int empl_vDocumento { get; set; }
        public int asis_iAnio { get; set; }
        public int asis_iMes { get; set; }
        public int asis_iDias { get; set; }
        public int asis_iFeriados { get; set; }

        public Marcaciones() {
            asis_iFeriados = 0;
            empl_vDocumento = 0;
            asis_iAnio = 0;
            asis_iMes = 0;
            asis_iDias = 0;
        }
    }
}
