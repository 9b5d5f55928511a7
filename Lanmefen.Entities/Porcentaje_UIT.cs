/*
 * Carries only an int ID, which starts at zero.
 */
namespace Lanmefen.Entities
{
    public class Porcentaje_UIT
    {
        public int ID { get; set; }
    }
}
