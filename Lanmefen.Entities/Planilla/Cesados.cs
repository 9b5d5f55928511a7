/*
 * Cesados record with string FIngreso, FCese and Motivo plus an int Id_Empleado. Strings start
 * empty and ids at zero, and the dates are neither parsed nor ordered here.
 */
namespace Lanmefen.Entities.Planilla
{
    public class Cesados
    {
        public int              ID                      { get; set; }
        public string           FIngreso                { get; set; }
        public string           FCese                   { get; set; }
        public int              Id_Empleado             { get; set; }
        public string           Motivo { get; set; }

        public Cesados() {
            ID = 0;
            FIngreso = string.Empty;
            FCese = string.Empty;
            Id_Empleado = 0;
            Motivo = string.Empty;
        }
    }
}
