/*
 * Plain record that ties an ID, a user ID, a code and three date values kept as strings to a Reloj
 * object; the constructor gives every member a non-null default, including a new empty Reloj.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class Archivo_Reloj
    {
        public int ID { get; set; }
        public Reloj Id_Reloj { get; set; }
        public int Id_Usuario { get; set; }
        public string Fecha_Inicio { get; set; }
        public string Fecha_Fin { get; set; }
        public string Fecha_Proceso { get; set; }
        public string Codigo { get; set; }

        public Archivo_Reloj()
        {
            this.Codigo = string.Empty;
            this.ID = 0;
            this.Id_Reloj = new Reloj();
            this.Id_Usuario = 0;
            this.Fecha_Inicio = string.Empty;
            this.Fecha_Fin = string.Empty;
            this.Fecha_Proceso = string.Empty;
        }
    }
}
