namespace Lanmefen.Servidores
{
    internal class DActivacion
    {
        /// <summary>
        /// Devuelve el acceso a la base de datos.
        /// </summary>
        /// <returns>retorna el acceso a datos</returns>
        public static AccesoDatos GetAccesoDatos()
        {
            // A new DataExecute is built on every call, so no connection or state is shared
            // between queries.
            return new DataExecute();
        }
    }
}
