/*
 * Exposes the bank list as a single static read that returns the Consultar_Banco result as is.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Banco
    {
        public static List<Lanmefen.Entities.Configuracion.Banco> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Banco();
        }
    }
}
