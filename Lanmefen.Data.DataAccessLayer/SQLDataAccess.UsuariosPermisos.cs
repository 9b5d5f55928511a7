/*
 * Holds the user and permission operations of SQLDataAccess, and each one follows the same
 * pattern. It builds a SqlCommand with typed parameters through AddParamToSQLCmd, names a stored
 * procedure with SetCommandType, then runs it. Write methods return the int the procedure leaves
 * in an InputOutput @ReturnValue, or 0 with Error set when anything throws. Read methods hand a
 * reader callback to TExecuteReaderCmd, which fills a list passed by ref; they return that list,
 * or null with Error set. Login and password travel encrypted as Base64 of Encrypt, using a
 * 32-byte key derived from Globales.PASSWORD_ENCRYPTION, and the user reader reverses that with
 * Decrypt. ValidarAcceso uses this read path to check credentials in memory, then stores the
 * matched user in Globales.
 */
using Lanmefen.Entities.Sistema;
using Lanmefen.Entities.Seguridad;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using Lanmefen.Constantes;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        public override int Insertar_Permiso_Usuario(int Id_Usuario, int Id_Formulario, int Aplicar)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Usuario);
                AddParamToSQLCmd(cmd, "@Id_Formulario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Formulario);
                AddParamToSQLCmd(cmd, "@Aplicar", SqlDbType.Int, 0, ParameterDirection.Input, Aplicar);
                // The parameter is seeded with 0 and read back after execution, so a procedure
                // that never assigns it also yields 0.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Insertar_Permiso_Usuario);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Insertar_Permiso_Usuario:" + oError.Message;
            }
            return nRows;
        }

        /// <summary>
        /// The parameters come in form-then-user order, the reverse of Insertar_Permiso_Usuario. A
        /// query with no matching rows returns an empty list, not null.
        /// </summary>
        public override List<Permiso> Consultar_Permiso_Usuario(int Id_Formulario, int Id_Usuario)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Formulario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Formulario);
                AddParamToSQLCmd(cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Usuario);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Permiso_Usuario);
                List<Permiso> vListPermiso = new List<Permiso>();
                // The callback appends one Permiso per row to vListPermiso, which is passed by
                // ref.
                TExecuteReaderCmd<Permiso>(cmd, TGenerate_Consultar_Permiso_Usuario_FromReader<Permiso>, ref vListPermiso);
                return vListPermiso;
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Consultar_Permiso:" + oError.Message;
                return null;
            }
        }
        /// <summary>
        /// The type parameter T is not used; the list is always List&lt;Permiso&gt;.
        /// Convert.ToString turns a DBNull Btn_Descripcion into an empty string, while
        /// Convert.ToBoolean throws on a DBNull Activo.
        /// </summary>
        void TGenerate_Consultar_Permiso_Usuario_FromReader<T>(SqlDataReader returnData, ref List<Permiso> vClass)
        {
            while (returnData.Read())
            {
                Permiso objPermiso = new Permiso
                {
                    ID = ToNullInt32(returnData["ID"]),
                    Descripcion = Convert.ToString(returnData["Btn_Descripcion"]),
                    Activo = Convert.ToBoolean(returnData["Activo"])
                };
                vClass.Add(objPermiso);
            }
        }
        /// <summary>
        /// The permission is tied to a role and page, and also to the company in the instance's
        /// EmpresaId, not one passed by the caller.
        /// </summary>
        public override int Insertar_Permiso(int Id_Rol, int Id_Pagina, int Aplicar)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Rol", SqlDbType.Int, 0, ParameterDirection.Input, Id_Rol);
                AddParamToSQLCmd(cmd, "@Id_Pagina", SqlDbType.Int, 0, ParameterDirection.Input, Id_Pagina);
                AddParamToSQLCmd(cmd, "@Aplicar", SqlDbType.Int, 0, ParameterDirection.Input, Aplicar);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Sistema_Permisos_Insertar);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Insertar_Permiso:" + oError.Message;
            }
            return nRows;
        }

        /// <summary>
        /// Only the user id is sent, so the procedure receives no form or company to narrow what it
        /// removes.
        /// </summary>
        public override int Eliminar_Permiso_Usuario(int Id_Usuario)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Usuario);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Sistema_Permisos_Usuario_Eliminar);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Eliminar_Permiso_Usuario:" + oError.Message;
            }
            return nRows;
        }

        public override int Eliminar_Permiso(int Id_Rol)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Rol", SqlDbType.Int, 0, ParameterDirection.Input, Id_Rol);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Sistema_Permisos_Eliminar);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Eliminar_Permiso:" + oError.Message;
            }
            return nRows;
        }

        /// <summary>
        /// Filters by the instance's EmpresaId and SistemaId. It reuses the same row reader as
        /// Consultar_Paginas_Usuario, so PWR_Consultar_Permisos and PWR_Consultar_Seguridad must
        /// return the columns that reader expects.
        /// </summary>
        public override List<Seguridad> Consultar_Permiso(int Id_Rol)
        {
            try
            {
                List<Seguridad> vListMenu = new List<Seguridad>();
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Rol", SqlDbType.Int, 0, ParameterDirection.Input, Id_Rol);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Sistema", SqlDbType.Int, 0, ParameterDirection.Input, SistemaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Permisos);
                TExecuteReaderCmd<Seguridad>(cmd, TGenerate_Consultar_Usuario_Paginas_Web_FromReader<Seguridad>, ref vListMenu);
                return vListMenu;
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Consultar_Permiso:" + oError.Message;
                return null;
            }
        }

        /// <summary>
        /// Each credential is stored twice: Usr_Login/Usr_Clave as Base64 of Encrypt, and
        /// Usr_LoginMobil/Usr_ClaveMobil through SqlHelper.EncryptKey.
        /// TGenerate_Consultar_UsuarioAcceso_FromReader decodes only the first pair. If its
        /// encoding or key changes here without matching the reader, reads and ValidarAcceso fail
        /// for every user.
        /// </summary>
        public override int Insertar_Usuario(Usuario obj)
        {
            int nRows = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Usr_Nombre", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Nombre);
                // The key is derived again for every value. The same password with a null salt
                // gives the same 32 bytes each time, which is what lets Decrypt in the reader undo
                // this.
                AddParamToSQLCmd(cmd, "@Usr_Login", SqlDbType.VarChar, 300, ParameterDirection.Input,  Convert.ToBase64String(Encrypt(obj.MailLogin, new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32))));
                AddParamToSQLCmd(cmd, "@Usr_Clave", SqlDbType.VarChar, 300, ParameterDirection.Input,  Convert.ToBase64String(Encrypt(obj.MailPassword, new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32))));
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // The area is always sent as NULL, whatever the Usuario holds.
                AddParamToSQLCmd(cmd, "@Id_Area", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                AddParamToSQLCmd(cmd, "@Id_Rol", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Rol);
                // Zero is treated as "none" for Id_Personal, Id_Pais and Id_Ubigeo. For example,
                // Id_Pais = 0 is stored as NULL rather than as country 0.
                if (obj.Id_Personal == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Personal", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Personal", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Personal);
                }
                AddParamToSQLCmd(cmd, "@Usr_LoginMobil", SqlDbType.VarChar, 300, ParameterDirection.Input, SqlHelper.EncryptKey(obj.MailLogin));
                AddParamToSQLCmd(cmd, "@Usr_ClaveMobil", SqlDbType.VarChar, 300, ParameterDirection.Input, SqlHelper.EncryptKey(obj.MailPassword));
                AddParamToSQLCmd(cmd, "@Usr_Nombre2", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Nombre2);
                AddParamToSQLCmd(cmd, "@Usr_Apellido", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Apellido);
                AddParamToSQLCmd(cmd, "@Usr_Apellido2", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Apellido2);
                AddParamToSQLCmd(cmd, "@Usr_Latitud", SqlDbType.Float, 0, ParameterDirection.Input, obj.Latitud);
                AddParamToSQLCmd(cmd, "@Usr_Longitud", SqlDbType.Float, 0, ParameterDirection.Input, obj.Longitud);
                if (obj.Id_Pais == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Pais", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Pais", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Pais);
                }
                if (obj.Id_Ubigeo == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Ubigeo);
                }
                AddParamToSQLCmd(cmd, "@Usr_Token", SqlDbType.VarChar, 300, ParameterDirection.Input, obj.token);
                // Tipo_Movil is sent as SmallInt, so it must fit in the range -32768 to 32767.
                AddParamToSQLCmd(cmd, "@Usr_Type", SqlDbType.SmallInt, 0, ParameterDirection.Input, obj.Tipo_Movil);
                AddParamToSQLCmd(cmd, "@Usr_Costo", SqlDbType.Int, 0, ParameterDirection.Input, obj.Costo);
                AddParamToSQLCmd(cmd, "@Id_Perfil", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Perfil);
                // Unlike Modificar_Usuario, the insert sends no @Usr_Estado and no
                // @Id_Lista_Precio.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Insertar_Usuario);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Insertar_Entidad:" + oError.Message;
            }
            return nRows;
        }

        public override int Modificar_Usuario(Usuario obj)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, obj.ID);
                AddParamToSQLCmd(cmd, "@Usr_Nombre", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Nombre);
                AddParamToSQLCmd(cmd, "@Usr_Login", SqlDbType.VarChar, 300, ParameterDirection.Input,  Convert.ToBase64String(Encrypt(obj.MailLogin, new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32))));
                AddParamToSQLCmd(cmd, "@Usr_Clave", SqlDbType.VarChar, 300, ParameterDirection.Input,  Convert.ToBase64String(Encrypt(obj.MailPassword, new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32))));
                AddParamToSQLCmd(cmd, "@Usr_Estado", SqlDbType.Int, 0, ParameterDirection.Input, obj.Estado);
                AddParamToSQLCmd(cmd, "@Id_Area", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                AddParamToSQLCmd(cmd, "@Id_Rol", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Rol);
                if(obj.Id_Personal == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Personal", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Personal", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Personal);
                }
                AddParamToSQLCmd(cmd, "@Usr_LoginMobil", SqlDbType.VarChar, 300, ParameterDirection.Input, SqlHelper.EncryptKey(obj.MailLogin));
                AddParamToSQLCmd(cmd, "@Usr_ClaveMobil", SqlDbType.VarChar, 300, ParameterDirection.Input, SqlHelper.EncryptKey(obj.MailPassword));
                AddParamToSQLCmd(cmd, "@Usr_Nombre2", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Nombre2);
                AddParamToSQLCmd(cmd, "@Usr_Apellido", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Apellido);
                AddParamToSQLCmd(cmd, "@Usr_Apellido2", SqlDbType.VarChar, 80, ParameterDirection.Input, obj.Apellido2);
                AddParamToSQLCmd(cmd, "@Usr_Latitud", SqlDbType.Float, 0, ParameterDirection.Input, obj.Latitud);
                AddParamToSQLCmd(cmd, "@Usr_Longitud", SqlDbType.Float, 0, ParameterDirection.Input, obj.Longitud);
                if (obj.Id_Pais == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Pais", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Pais", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Pais);
                }
                if (obj.Id_Ubigeo == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Ubigeo);
                }
                AddParamToSQLCmd(cmd, "@Usr_Token", SqlDbType.VarChar, 300, ParameterDirection.Input, obj.token);
                AddParamToSQLCmd(cmd, "@Usr_Type", SqlDbType.SmallInt, 0, ParameterDirection.Input, obj.Tipo_Movil);
                AddParamToSQLCmd(cmd, "@Usr_Costo", SqlDbType.Int, 0, ParameterDirection.Input, obj.Costo);
                // As with the other optional ids, a price list of 0 goes as NULL.
                if(obj.Id_Lista_Precios == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Lista_Precio", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Lista_Precio", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Lista_Precios);
                }
                AddParamToSQLCmd(cmd, "@Id_Perfil", SqlDbType.Int, 0, ParameterDirection.Input, obj.Id_Perfil);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Actualizar_Usuario);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Modificar_Usuario:" + oError.Message;
            }
            return nRows;
        }

        public override int Eliminar_Usuario(int Id)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, Id);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Eliminar_Usuario);
                ExecuteNonQuery(cmd);
                nRows = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Eliminar_Usuario:" + oError.Message;
            }
            return nRows;
        }

        /// <summary>
        /// Uses the same procedure as Consultar_Usuarios, with the caller's profile instead of 0.
        /// On failure, Error gets only the exception message, without the method prefix the other
        /// methods add.
        /// </summary>
        public override List<Usuario> Consultar_Usuarios_Perfil(int iPerfilId)
        {
            try
            {
                List<Usuario> vListUsuario = new List<Usuario>();
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Perfil", SqlDbType.Int, 0, ParameterDirection.Input, iPerfilId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Usuario);
                TExecuteReaderCmd<Usuario>(cmd, TGenerate_Consultar_UsuarioAcceso_FromReader<Usuario>, ref vListUsuario);
                return vListUsuario;
            }
            catch (Exception oError)
            {

                Error = oError.Message;
                return null;
            }
        }

        public override List<Usuario> Consultar_Usuarios()
        {
            try
            {
                List<Usuario> vListUsuario = new List<Usuario>();
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // Passes 0 as @Id_Perfil. This is the list ValidarAcceso searches, so which users
                // the procedure returns for 0 decides who can log in.
                AddParamToSQLCmd(cmd, "@Id_Perfil", SqlDbType.Int, 0, ParameterDirection.Input, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Usuario);
                TExecuteReaderCmd<Usuario>(cmd, TGenerate_Consultar_UsuarioAcceso_FromReader<Usuario>, ref vListUsuario);
                return vListUsuario;
            }
            catch (Exception oError)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Consultar_Usuarios:" + oError.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists the profiles linked to one user. It returns an empty list when there are none and
        /// null on failure, with only the raw message in Error.
        /// </summary>
        public override List<Perfil> Consultar_Perfil(int iUsuarioId)
        {
            try
            {
                List<Perfil> vListPerfil = new List<Perfil>();
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, iUsuarioId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Perfil);
                TExecuteReaderCmd<Perfil>(cmd, TGenerate_Consultar_Perfil_FromReader<Perfil>, ref vListPerfil);
                return vListPerfil;
            }
            catch (Exception oError)
            {

                Error = oError.Message;
                return null;
            }
        }

        /// <summary>
        /// Maps each row to a Perfil with just ID and Per_Descripcion; the unused T follows the
        /// other readers' signature.
        /// </summary>
        public void TGenerate_Consultar_Perfil_FromReader<T>(SqlDataReader returnData, ref List<Perfil> vClass)
        {
            while (returnData.Read())
            {
                Perfil obj = new Perfil()
                {
                    ID = ToNullInt32(returnData["ID"]),
                    Per_Descripcion = Convert.ToString(returnData["Per_Descripcion"]),
                };
                vClass.Add(obj);
            }
        }

        /// <summary>
        /// Each row's Usr_Login and Usr_Clave are Base64-decoded and decrypted.
        /// Convert.FromBase64String throws on any text that is not valid Base64, so one bad row
        /// fails the whole read. The still-encrypted strings are kept in MailLogin_Encrypt and
        /// MailPassword_Encrypt, which ValidarAcceso copies into Globales.
        /// </summary>
        public void TGenerate_Consultar_UsuarioAcceso_FromReader<T>(SqlDataReader returnData, ref List<Usuario> vClass)
        {
            while (returnData.Read())
            {
                Usuario obj = new Usuario()
                {
                    MailLogin = Decrypt(Convert.FromBase64String(returnData["Usr_Login"].ToString()), new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32)),
                    MailPassword = Decrypt(Convert.FromBase64String(returnData["Usr_Clave"].ToString()), new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32)),
                    ID = ToNullInt32(returnData["ID"]),
                    Id_Rol = ToNullInt32(returnData["Id_Rol"]),
                    Nombre2 = Convert.ToString(returnData["Usr_Nombre2"]),
                    Estado = Convert.ToString(returnData["Usr_Estado"]),
                    Nombre = Convert.ToString(returnData["Usr_Nombre"]),
                    MailLogin_Encrypt = Convert.ToString(returnData["Usr_Login"]),
                    MailPassword_Encrypt = Convert.ToString(returnData["Usr_Clave"]),
                    Id_Personal = ToNullInt32(returnData["Id_Personal"]),
                    Apellido = Convert.ToString(returnData["Usr_Apellido"]),
                    Apellido2 = Convert.ToString(returnData["Usr_Apellido2"]),
                    Id_Pais = ToNullInt32(returnData["Id_Pais"]),
                    Id_Ubigeo = ToNullInt32(returnData["Id_Ubigeo"]),
                    Id_Attachment = ToNullInt32(returnData["Id_Attachment"]),
                    Imagen = Convert.ToString(returnData["FileName"]),
                    Name_Rol = Convert.ToString(returnData["Rol_Descripcion"])
                };
                vClass.Add(obj);
            }
        }

        /// <summary>
        /// Returns a Respuesta whose Estado and Descripcion are set to "ERROR" only on failure.
        /// Success is signalled by Usuario and Seguridad being filled instead. The company used for
        /// the lookup is the instance's EmpresaId, read inside Consultar_Usuarios.
        /// </summary>
        public override Respuesta ValidarAcceso(string EmpresaId, string Usuario, string Password, int SistemaId)
        {
            Respuesta Resp = new Respuesta();
            List<Usuario> lUserTemp = Consultar_Usuarios();
            string Mensaje = "ERROR";
            if (lUserTemp == null)
            {
                Resp.Estado = "ERROR";
                Resp.Descripcion = Mensaje;
            }
            else
            {
                Usuario UserAux = lUserTemp.Find(p => p.MailLogin.ToLower() == Usuario.ToLower() && string.Equals(p.MailPassword, Password, StringComparison.Ordinal));
                if (UserAux != null)
                {
                    Mensaje = "OK";
                }
                if (Mensaje != "OK")
                {
                    Resp.Estado = "ERROR";
                    Resp.Descripcion = Mensaje;
                }
                else
                {
                    // These are static values shared by the whole program, and they stay set after
                    // this call returns.
                    Globales.User_ENCRYPTION = UserAux.MailLogin_Encrypt;
                    Globales.Clave_ENCRYPTION = UserAux.MailPassword_Encrypt;
                    Globales.Id_Usuario = UserAux.ID;
                    // Consultar_Paginas_Usuario has no try/catch, so an error there escapes
                    // ValidarAcceso after Globales has already been set.
                    Resp.Seguridad = Consultar_Paginas_Usuario(SistemaId, UserAux.ID);
                    Resp.Usuario = UserAux;
                }
            }
            return Resp;
        }

        /// <summary>
        /// Has no try/catch, so database errors reach the caller. It returns the first row's user,
        /// or null when the procedure returns nothing.
        /// </summary>
        public override Usuario Consultar_Usuario(string EmpresaId, string Usuario)
        {
            List<Usuario> usuarios = new List<Usuario>();
            SqlCommand cmd = new SqlCommand();
            SetCommandType(cmd, CommandType.StoredProcedure, sp_usuario_consultar);
            AddParamToSQLCmd(cmd, "@user", SqlDbType.VarChar, 15, ParameterDirection.Input, Usuario);
            AddParamToSQLCmd(cmd, "@empresa", SqlDbType.VarChar, 15, ParameterDirection.Input, EmpresaId);
            TExecuteReaderCmd<Usuario>(cmd, TGenerate_Consultar_Usuario_FromReader<Usuario>, ref usuarios);
            return usuarios.Count > 0 ? usuarios[0] : null;
        }

        /// <summary>
        /// Takes usr_maillogin and usr_mailpass as stored, without the Base64 decoding and Decrypt
        /// step of the access reader.
        /// </summary>
        public void TGenerate_Consultar_Usuario_FromReader<T>(SqlDataReader returnData, ref List<Usuario> vClass)
        {
            while (returnData.Read())
            {
                Usuario obj = new Usuario()
                {
                    MailLogin = (Convert.ToString(returnData["usr_maillogin"])),
                    MailPassword = (Convert.ToString(returnData["usr_mailpass"])),
                };
                vClass.Add(obj);
            }
        }

        /// <summary>
        /// Like Consultar_Usuario, this has no try/catch: failures propagate to the caller rather
        /// than setting Error.
        /// </summary>
        public override List<Seguridad> Consultar_Paginas_Usuario(int SistemaId, int Id_Usuario)
        {
            List<Seguridad> vListMenu = new List<Seguridad>();
            SqlCommand cmd = new SqlCommand();
            SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Seguridad);
            AddParamToSQLCmd(cmd, "@Id_Sistema", SqlDbType.Int, 0, ParameterDirection.Input, SistemaId);
            AddParamToSQLCmd(cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Usuario);
            AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
            TExecuteReaderCmd<Seguridad>(cmd, TGenerate_Consultar_Usuario_Paginas_Web_FromReader<Seguridad>, ref vListMenu);
            return vListMenu;
        }
    }
}
