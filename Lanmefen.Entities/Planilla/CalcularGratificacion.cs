/*
 * Working record for a Gratificacion calculation: the Empleado it concerns, six decimal values M1
 * to M6, and Basico, Promedio and Total. Nothing here derives one value from another, so Promedio
 * and Total hold only what callers store.
 */
namespace Lanmefen.Entities.Planilla
{
    public class CalcularGratificacion
    {
        public int                  ID                  { get; set; }
        /// <summary>
        /// Configuracion is resolved through Lanmefen.Entities, not to the Sistema.Configuracion
        /// class. The constructor creates an empty Empleado, so Trabajador is not null on a new
        /// instance.
        /// </summary>
        public Configuracion.Empleado Trabajador          { get; set; }
        public decimal              M1                  { get; set; }
        public decimal              M2                  { get; set; }
        public decimal              M3                  { get; set; }
        public decimal              M4                  { get; set; }
        public decimal              M5                  { get; set; }
        public decimal              M6                  { get; set; }
        public decimal              Basico              { get; set; }
        public decimal              Promedio            { get; set; }
        public decimal              Total               { get; set; }

        public CalcularGratificacion()
        {
            ID      = 0;
            Trabajador = new Configuracion.Empleado();
            M1          = decimal.Zero;
            M2          = decimal.Zero;
            M3          = decimal.Zero;
            M4          = decimal.Zero;
            M5          = decimal.Zero;
            M6          = decimal.Zero;
            Basico      = decimal.Zero;
            Promedio    = decimal.Zero;
            Total       = decimal.Zero;
        }
    }
}
