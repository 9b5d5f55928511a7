
/*
 * Declares an empty class whose constructor does nothing.
 */
namespace Exports.Word
{
    public class Cartas
    {
        public Cartas()
        {

        }
    }
}
