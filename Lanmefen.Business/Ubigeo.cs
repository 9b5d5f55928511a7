/*
 * Builds department, province and district choices from one flat Ubigeo list, read in full from
 * the data layer on every call and filtered in memory. A row's codes set its level: "00" for both
 * province and district marks a department, "00" for district only marks a province. Two more
 * methods fetch a single row by ID.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.General;
using System.Collections.Generic;
using System.Linq;

namespace Lanmefen.Business
{
    public class Ubigeo
    {
        /// <summary>
        /// Each Item keeps the row's ID as Codigo, which Consultar_Provincia later matches after
        /// turning the ID into a string.
        /// </summary>
        public static List<Item> Consultar_Departamento()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Ubigeo().Where(m => m.ProvinciaID == "00" && m.DistritoID == "00").Select(m => new Item { Codigo = m.ID, Nombre = m.Departamento }).ToList();
        }

        public static List<Item> Consultar_Provincia(string CodigoDepartamento)
        {
            List<Lanmefen.Entities.General.Ubigeo> lstUbigeo = DataAccessHelper.GetDataAccess().Consultar_Ubigeo();
            // If no row matches, oDepartamento is null and the Where below throws.
            Lanmefen.Entities.General.Ubigeo oDepartamento = lstUbigeo.Find(p => p.ID.ToString() == CodigoDepartamento);

            // For example, a department row with DepartamentoID "15" yields the rows with
            // DepartamentoID "15", a ProvinciaID such as "01" and DistritoID "00", but not the
            // district rows below them.
            return lstUbigeo.Where(m => m.DepartamentoID == oDepartamento.DepartamentoID && m.ProvinciaID != "00" && m.DistritoID == "00").Select(m => new Item { Codigo = m.ID, Nombre = m.Provincia }).ToList();
        }

        public static List<Item> Consultar_Distrito(string CodigoProvincia)
        {
            List<Lanmefen.Entities.General.Ubigeo> lstUbigeo = DataAccessHelper.GetDataAccess().Consultar_Ubigeo();
            Lanmefen.Entities.General.Ubigeo oProvincia = lstUbigeo.Find(p => p.ID.ToString() == CodigoProvincia);

            // Districts are the rows with the same department and province and a district other
            // than "00".
            return lstUbigeo.Where(m => m.DepartamentoID == oProvincia.DepartamentoID && m.ProvinciaID == oProvincia.ProvinciaID && m.DistritoID != "00").Select(m => new Item { Codigo = m.ID, Nombre = m.Distrito }).ToList();
        }

        /// <summary>
        /// Consultar and Consultar_Ubigeo each return one row by ID, but through different data
        /// calls.
        /// </summary>
        public static Lanmefen.Entities.General.Ubigeo Consultar(string ID)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Ubigeo(ID);
        }

        public static Lanmefen.Entities.General.Ubigeo Consultar_Ubigeo(string ID)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Ubigeo_Concatenado(ID);
        }
    }
}
