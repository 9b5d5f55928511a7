/*
 * Copies the SQL upgrade scripts embedded in the Lanmefen.Query.DBSQL assembly into the upgrade
 * scripts directory, skipping any already recorded as applied. CreateScritps first reads the
 * applied records and makes sure the directory exists. It then empties the directory through
 * Delete_Files and writes each pending resource byte for byte. The directory must be created
 * before Delete_Files runs, because Directory.GetFiles throws on a missing directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Lanmefen.Constantes;
using Lanmefen.Business;
using Lanmefen.Notificaciones;
using Lanmefen.Entities.Sistema;

namespace Lanmefen.Utils
{
    public class Helper
    {
        public static void CreateScritps()
        {
            // The applied list is read before any file work. It may be null, which the filter
            // below handles.
            List<Lanmefen.Entities.Sistema.Upgrate> aplicados = Lanmefen.Business.Upgrate.Consultar();

            if (!Directory.Exists(Globales.DIR_SCRIPTS_UPGRADE)) Directory.CreateDirectory(Globales.DIR_SCRIPTS_UPGRADE);

            string[] nombresRecursos = Assembly.Load("Lanmefen.Query.DBSQL").GetManifestResourceNames();
            // Clearing first leaves the directory holding only the scripts still pending after
            // this run. Pending files from earlier runs are deleted and then rewritten.
            Delete_Files();
            foreach (string sName in nombresRecursos)
            {
                // Only resource names containing "Script" are candidates.
                if (sName.Contains("Script"))
                {
                    // A null list means no script is recorded as applied, so every script resource
                    // is written. Names are compared after the resource prefix is stripped, e.g.
                    // "Lanmefen.Query.DBSQL.Script.X.sql" matches a record named "X.sql".
                    if (aplicados == null || aplicados.Find(p => (p.ScriptName.Equals(sName.Replace("Lanmefen.Query.DBSQL.Script.", "").Trim()))) == null)
                    {


                        using (Stream res = Assembly.Load("Lanmefen.Query.DBSQL").GetManifestResourceStream(sName))
                        {
                            using (BinaryReader sr = new BinaryReader(res))
                            {

                                // OpenOrCreate does not truncate an existing file. The earlier
                                // Delete_Files call means the target normally does not exist yet.
                                using (var fs = new FileStream(Globales.DIR_SCRIPTS_UPGRADE + "\\" + sName.Replace("Lanmefen.Query.DBSQL.Script.", "").Trim(), FileMode.OpenOrCreate))
                                {
                                    using (var bwr = new BinaryWriter(fs))
                                    {
                                        // The whole resource is read in one call, sized by the
                                        // stream's Length.
                                        bwr.Write(sr.ReadBytes((Int32)res.Length));
                                    }
                                }

                            }
                        }

                    }
                }
            }



        }

        /// <summary>
        /// Deletes every file directly in the scripts directory but not its subdirectories. It
        /// throws if the directory is missing.
        /// </summary>
        private static void Delete_Files()
        {

            string[] Files = Directory.GetFiles(Globales.DIR_SCRIPTS_UPGRADE);
            foreach (string pathFile in Files)
            {
                System.IO.File.Delete(pathFile);
            }

        }
    }
}
