/*
 * Single read returning the EPS list as generic Item entries straight from the data layer.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class EPS
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_EPS();
        }
    }
}
