using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    /// <summary>
    /// Sex catalogue as Item pairs.
    /// </summary>
    public class Sexo
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Sexo();
        }
    }
}
