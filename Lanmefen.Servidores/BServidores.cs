/*
 * Public entry point that forwards both server queries, unfiltered or filtered by RucEmpresa, to a
 * new data-access object obtained from DActivacion on each call.
 */
using System.Collections.Generic;

namespace Lanmefen.Servidores
{
    using Lanmefen.Entities.Server;

    public class BServidores
    {
        public static List<Servidores> getServidor()
        {
            return DActivacion.GetAccesoDatos().Consultar_Servidores();
        }
        public static List<Servidores> getServidor(string RucEmpresa)
        {
            return DActivacion.GetAccesoDatos().Consultar_Servidores(RucEmpresa);
        }
    }
}
