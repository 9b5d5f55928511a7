/*
 * Plain record with ID, description, a Ruta string and a code; each string starts empty, and
 * Empleado and Archivo_Reloj each build one of these in their constructors.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class Reloj
    {
        public int ID { get; set; }
        public string Descripcion { get; set; }
        public string Ruta { get; set; }
        public string Codigo { get; set; }

        public Reloj()
        {
            this.ID = 0;
            this.Descripcion = string.Empty;
            this.Ruta = string.Empty;
            this.Codigo = string.Empty;
        }
    }
}
