/*
 * Reads server rows from ateneaperu.databases, either all of them or only those joined to a
 * customer whose vruc matches, and maps each row to a Servidores entity. Both queries build a text
 * command, run it through the base-class reader helper with one shared row mapper, and return null
 * if anything throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lanmefen.Constantes;

namespace Lanmefen.Servidores
{
    using Lanmefen.Entities.Server;

    internal class DataExecute : AccesoDatos
    {
        public override List<Servidores> Consultar_Servidores()
        {
            List<Servidores> Lista = new List<Servidores>();
            try
            {
                SqlCommand cmd = new SqlCommand();
                //lista de servidores
                SetCommandType(cmd, CommandType.Text, "select vdatabase, vserver, vusername, vpassword, sislocal from ateneaperu.databases");
                TExecuteReaderCmd(cmd, TGenerate_Search_FromReader<Servidores>, ref Lista);
            }
            catch (Exception)
            {
                // Any exception, including one raised while mapping rows, yields null instead of a
                // partial list, so callers must check for null.
                return null;
            }


            return Lista;
        }
        public override List<Servidores> Consultar_Servidores(string RucEmpresa)
        {
            List<Servidores> Lista = new List<Servidores>();
            try
            {
                SqlCommand cmd = new SqlCommand();
                //lista de servidores
                SetCommandType(cmd, CommandType.Text, "select vdatabase, a.vserver, vusername, vpassword, sislocal from ateneaperu.databases a inner join ateneaperu.customer b on a.ID = b.vserver where b.vruc = @vruc");
                // The parameter is a VarChar input of size 12, and a null RucEmpresa is sent as
                // DBNull.
                AddParamToSQLCmd(cmd, "@vruc", SqlDbType.VarChar, 12, ParameterDirection.Input, RucEmpresa);
                TExecuteReaderCmd(cmd, TGenerate_Search_FromReader<Servidores>, ref Lista);
            }
            catch (Exception)
            {
                return null;
            }


            return Lista;
        }
        /// <summary>
        /// Reads the rows one by one and appends one Servidores per record to the caller's list.
        /// </summary>
        private void TGenerate_Search_FromReader<T>(SqlDataReader returnData, ref List<Servidores> vClass)
        {
            while (returnData.Read())
            {
                // The four text columns are each passed through Rijndael.Instatnce.Decrypt.
                // IsLocal is true only when sislocal converts to exactly 1, so 0 or 2 both give
                // false.
                Servidores servidor = new Servidores
                {
                    DataBase = Rijndael.Instatnce.Decrypt(Convert.ToString(returnData["vdatabase"])),
                    Servidor = Rijndael.Instatnce.Decrypt(Convert.ToString(returnData["vserver"])),
                    UserName = Rijndael.Instatnce.Decrypt(Convert.ToString(returnData["vusername"])),
                    Password = Rijndael.Instatnce.Decrypt(Convert.ToString(returnData["vpassword"])),

                    IsLocal = Convert.ToInt32(returnData["sislocal"]) == 1
                };
                vClass.Add(servidor);
            }
        }
    }
}
