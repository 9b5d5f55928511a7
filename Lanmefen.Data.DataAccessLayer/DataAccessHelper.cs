

/*
 * Supplies callers with a data access object backed by SQLDataAccess.
 */
namespace Lanmefen.Data.DataAccessLayer
{
    public class DataAccessHelper
    {
        /// <summary>
        /// Each call returns a new instance, so nothing is cached or shared between callers.
        /// </summary>
        public static DataAccess GetDataAccess()
        {
            return new SQLDataAccess();
        }
    }
}
