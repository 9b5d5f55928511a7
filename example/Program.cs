/*
 * Fills the shared session in Globales, registers two roles, lists the company's roles and writes
 * the pending upgrade scripts to a folder. The exit code is 1 if a role insert returns no positive
 * id, otherwise 0.
 */
using System;
using System.IO;
using Lanmefen.Constantes;
using Lanmefen.Utils;

namespace Lanmefen.Ejemplo
{
    /// <summary>
    /// Starts the back end as the front end does after the login: the session of the company and
    /// user, two roles, the list of roles and the pending upgrade scripts.
    /// </summary>
    public class Program
    {
        public static int Main()
        {
            #region [Sesion]
            Globales.gEmpresaId = 1;
            Globales.gNombreEmpresa = "EMPRESA EJEMPLO S.A.C.";
            Globales.gUsuario = "ADMIN";
            Globales.gSistemaId = 1;
            Globales.gSucursal = 1;
            // The year is stored as text and the month as an int from 1 to 12.
            Globales.gAnio = DateTime.Today.Year.ToString();
            Globales.gMes = DateTime.Today.Month;
            #endregion

            foreach (string nombre in new[] { "JEFE DE PLANILLAS", "ASISTENTE DE PLANILLAS" })
            {
                int id = Lanmefen.Business.Rol.Insertar(new Lanmefen.Entities.Sistema.Rol { Nombre = nombre });
                // A result of zero or less counts as a failed insert. The loop stops at the first
                // failure, so the second role is never tried if the first fails.
                if (id <= 0)
                {
                    Console.Error.WriteLine("No se pudo registrar el rol " + nombre);
                    return 1;
                }
                Console.WriteLine("Rol registrado: {0} ({1})", nombre, id);
            }

            Console.WriteLine("Roles de {0}:", Lanmefen.Business.Rol.ObtenerEmpresa());
            // The id is right-aligned in 3 characters and the name is left-aligned in 25.
            foreach (Lanmefen.Entities.Sistema.Rol rol in Lanmefen.Business.Rol.Consultar())
                Console.WriteLine("  {0,3}  {1,-25} {2}", rol.ID, rol.Nombre, rol.Activo.Nombre);

            Helper.CreateScritps();
            // This counts every file in the folder, including any that were there before this
            // call.
            Console.WriteLine("Scripts pendientes escritos en {0}: {1}", Globales.DIR_SCRIPTS_UPGRADE, Directory.GetFiles(Globales.DIR_SCRIPTS_UPGRADE).Length);
            return 0;
        }
    }
}
