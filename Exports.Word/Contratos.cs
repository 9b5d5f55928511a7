/*
 * Declares a class with an empty constructor and private static object fields, each holding a
 * string equal to its own field name.
 */
using Lanmefen.Utils;

using Word = Microsoft.Office.Interop.Word;
using Lanmefen.Entities.Configuracion;

namespace Exports.Word
{
    public class Contratos
    {
        public Contratos()
        {

        }

        private static object Empresa = "Empresa";
        private static object Direccion = "Direccion";
        private static object DNI = "DNI";
        private static object Domicilio = "Domicilio";
        private static object Representate = "Representate";
        private static object Ruc = "Ruc";
        private static object Tiempo = "Tiempo";
        private static object Monto = "Monto";
        private static object Empleado = "Empleado";

        /// <summary>
        /// These two strings carry a _Representante suffix, which sets them apart from the plain
        /// DNI and Domicilio above.
        /// </summary>
        private static object DNI_Representante = "DNI_Representante";
        private static object Domicilio_Representante = "Domicilio_Representante";
    }
}
