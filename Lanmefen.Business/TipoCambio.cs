/*
 * Forwards exchange-rate inserts, updates, deletes and lookups to the data layer and turns a list
 * of rates into a JSON array string. The lookups differ in what they return: one rate for a
 * currency, optionally for a date; a list matching a TipoCambio; or Item pairs for a field, value
 * and type search.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    public class TipoCambio
    {
        public static int Insertar(Lanmefen.Entities.General.TipoCambio oTipoCambio)
        {
            return DataAccessHelper.GetDataAccess().Insertar_TipoCambio(oTipoCambio);
        }
        public static int Modificar(Lanmefen.Entities.General.TipoCambio oTipoCambio)
        {
            return DataAccessHelper.GetDataAccess().Modificar_TipoCambio(oTipoCambio);
        }
        public static int Eliminar(int id)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_TipoCambio(id);
        }
        /// <summary>
        /// Both single-rate overloads take a Moneda; the second also passes the date string through
        /// unchanged.
        /// </summary>
        public static Lanmefen.Entities.General.TipoCambio Consultar(Moneda obj)
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoCambio(obj);
        }
        public static Lanmefen.Entities.General.TipoCambio Consultar(Moneda obj, string Fecha)
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoCambio(obj, Fecha);
        }
        public static List<Lanmefen.Entities.General.TipoCambio> Consultar(Lanmefen.Entities.General.TipoCambio oTipoCambio)
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoCambio(oTipoCambio);
        }
        /// <summary>
        /// Returns Item pairs rather than full rates, with all three arguments passed through as
        /// given.
        /// </summary>
        public static List<Item> Consultar(string campo, string valor, int tipo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoCambio(campo, valor, tipo);
        }

        /// <summary>
        /// Builds the JSON by hand, one object per rate: two items give
        /// [{"ID":1,"COMPRA":3.5},{"ID":2,"COMPRA":3.6}].
        /// </summary>
        public static string JSON_TipoCambio(List<Lanmefen.Entities.General.TipoCambio> lstTipoCambio)
        {
            StringBuilder strJSON = new StringBuilder("");
            int count = 0;
            // An empty list gives "[]".
            strJSON.Append("[");
            foreach (Lanmefen.Entities.General.TipoCambio obj in lstTipoCambio)
            {
                count++;
                // Each object carries only ID and Compra; any other fields of the rate are left
                // out.
                strJSON.Append("{\"ID\"").Append(":" + obj.ID.ToString() + ",");
                strJSON.Append("\"COMPRA\"").Append(":" + obj.Compra.ToString() + "}");
                // A comma follows every item but the last, found by comparing the running count
                // with the list size, so no trailing comma appears; with one item, count equals
                // Count at once and no comma is written.
                if (count != lstTipoCambio.Count)
                {
                    strJSON.Append(",");
                }
            }
            strJSON.Append("]");
            return strJSON.ToString();
        }
    }
}
