/*
 * Plain record of code, ID and description; Horarios_Laborales refers to it by Id_TipoHorario and
 * Empleado holds an instance.
 */
namespace Lanmefen.Entities.Asistencia
{
    public class TipoHorario
    {
        public string Codigo { get; set; }
        public int ID { get; set; }
        public string Descripcion { get; set; }

        public TipoHorario()
        {
            this.ID = 0;
            this.Codigo = string.Empty;
            this.Descripcion = string.Empty;
        }
    }
}
