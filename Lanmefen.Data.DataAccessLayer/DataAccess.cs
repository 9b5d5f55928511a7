/*
 * Serves as the shared base for data providers. It resolves the database connection string, and it
 * exposes session context (user, company, system, branch, year, month) read from Globales on every
 * access. It also offers date-string converters, a Rijndael encrypt/decrypt pair whose output
 * carries the IV in front, and lenient parsers that turn unparsable values into zero or false. The
 * rest declares the abstract operations a concrete provider must implement, from security and
 * catalogs through payroll, benefits, attendance and exports. No shared state is held here apart
 * from the Error property.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Lanmefen.Constantes;
using Lanmefen.Entities;
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.Contabilidad;
using Lanmefen.Entities.Declaraciones;
using Lanmefen.Entities.General;
using Lanmefen.Entities.InformePlanilla;
using Lanmefen.Entities.Planilla;
using Lanmefen.Entities.Seguridad;
using Lanmefen.Entities.Sistema;

namespace Lanmefen.Data.DataAccessLayer
{
    /// <summary>
    /// Abstract, so only a subclass that implements every abstract member below can be created; the
    /// helpers and context properties are inherited by it as they stand.
    /// </summary>
    public abstract class DataAccess
    {
        #region [Propiedades]
        /// <summary>
        /// Resolved again on each read, so a change to Globales.IsWebPage or to the config takes
        /// effect on the next access; nothing is cached.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                string strConexion = string.Empty;

                // Desktop mode delegates to SqlHelper; web mode reads the CORPORATE entry from the
                // configuration file.
                if (Globales.IsWebPage == false)
                {
                    strConexion = SqlHelper.Get_ConnectionString();
                }
                else
                {
                    // A missing CORPORATE entry throws before any decryption is tried; when
                    // present, its stored value is passed through Encryption.DecryptStringAES with
                    // a fixed passphrase, so the config must hold the encrypted form, not plain
                    // text.
                    if (ConfigurationManager.ConnectionStrings["CORPORATE"] == null)
                    {
                        throw new NullReferenceException("No se encontró la cadena de conexión de la Base de Datos en el archivo web.config");
                    }
                    else
                        strConexion = Encryption.DecryptStringAES(ConfigurationManager.ConnectionStrings["CORPORATE"].ConnectionString, "<AES_PASSPHRASE>");
                }

                // This check covers both branches, so an empty result from SqlHelper or from the
                // decryption also throws, and the message names app.config even in web mode.
                if (String.IsNullOrEmpty(strConexion))
                {
                    throw new NullReferenceException("No se encontró la cadena de conexión de la Base de Datos en el archivo app.config");
                }
                return strConexion;
            }
        }

        /// <summary>
        /// Converted with ToString on each read, so it reflects whatever Globales.gUsuario holds at
        /// call time.
        /// </summary>
        protected string Usuario
        { get { return Globales.gUsuario.ToString(); } }
        /// <summary>
        /// Returns the same constant text on every call and does not consult Globales or the
        /// machine.
        /// </summary>
        protected string Ip
        { get { return ("192.168.254.19"); } }
        /// <summary>
        /// EmpresaId, TipoEmpresaId and Anio come back as strings while SistemaId, SucursalId and
        /// PeriodoId stay integers, so callers must convert when mixing them.
        /// </summary>
        public string EmpresaId
        {
            get { return Globales.gEmpresaId.ToString(); }
        }
        public int SistemaId
        {
            get { return Globales.gSistemaId; }
        }
        public string TipoEmpresaId
        {
            get { return Globales.gTipoEmpresa.ToString(); }
        }
        public int SucursalId
        {
            get { return Globales.gSucursal; }
        }
        public string Anio
        {
            get { return Globales.gAnio; }
        }

        /// <summary>
        /// Backed by Globales.gMes, so the period here is the month held in the session globals.
        /// </summary>
        public int PeriodoId
        {
            get { return Globales.gMes; }
        }
        
        /// <summary>
        /// Builds today's date as yyyyMMdd text from the local clock.
        /// </summary>
        protected string FechaHoy
        {
            get
            {
                // The invariant culture's "d" pattern is MM/dd/yyyy, so offset 6 holds the
                // four-digit year, offset 3 the day and offset 0 the month; the variable named dia
                // therefore receives the month and mes receives the day.
                string anio = DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo).Substring(6, 4);
                string mes = DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo).Substring(3, 2);
                string dia = DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo).Substring(0, 2);

                // With the pieces above this concatenates year, month, day, giving eight digits
                // such as yyyyMMdd with no separators.
                return anio + dia + mes;
            }
        }
        /// <summary>
        /// Expects text shaped like dd/MM/yyyy and rearranges it to yyyyMMdd by position; the
        /// separators are never checked, only their offsets.
        /// </summary>
        public string Fecha_YYYYMMDD(string fecha)
        {
            string sFecha = "0";
            try
            {
                // Characters 6–9, then 3–4, then 0–1 are joined, so "dd/MM/yyyy" becomes
                // "yyyyMMdd"; input of nine or fewer characters makes Substring throw.
                sFecha = fecha.Substring(6, 4) + fecha.Substring(3, 2) + fecha.Substring(0, 2);
            }
            catch
            {
                // Any failure, including null input, yields the string "0" rather than an
                // exception, so callers must treat "0" as the invalid-date marker.
                sFecha = "0";
            }
            return sFecha;
        }
        /// <summary>
        /// Static counterpart of Fecha_YYYYMMDD that pads first instead of catching errors.
        /// </summary>
        public static string ReverseFecha(string s)
        {
            // Left-padding to ten characters repairs a date with a one-digit day, e.g. "d/MM/yyyy"
            // (nine chars) becomes "0d/MM/yyyy" before slicing. Null input throws here because
            // PadLeft is called on it.
            s = s.PadLeft(10, '0');
            // After padding the length is at least ten, so this branch is taken for any non-null
            // input.
            if (s.Length > 8)
            {                
                string anio = s.Substring(6, 4);
                string mes = s.Substring(3, 2);
                string dia = s.Substring(0, 2);
                return anio + mes + dia;
            }
            else
                return s;
        }
        /// <summary>
        /// Inverse of ReverseFecha: turns yyyyMMdd text back into dd/MM/yyyy.
        /// </summary>
        public static string RevokeReverse(string s)
        {
            string sFecha;
            // An empty string is returned unchanged; null is not handled and throws on the Length
            // access.
            if (s.Length > 0)
            {
                try
                {
                    // Reads the day at offset 6, the month at 4 and the year at 0, so "yyyyMMdd"
                    // becomes "dd/MM/yyyy".
                    string sDia = s.Substring(6, 2);
                    string sMes = s.Substring(4, 2);
                    string sAnio = s.Substring(0, 4);
                    sFecha = sDia + "/" + sMes + "/" + sAnio;
                }
                catch
                {
                    // Input of one to seven characters fails the slicing and comes back as an
                    // empty string, not as the original text.
                    sFecha = "";
                }
            }
            else
            {
                return s;
            }
            return sFecha;
        }
        /// <summary>
        /// Encrypts UTF-8 text with Rijndael, using the library defaults of CBC mode and PKCS7
        /// padding. It returns the IV followed by the ciphertext, which is the layout Decrypt
        /// expects.
        /// </summary>
        public Byte[] Encrypt(String pstrTextToEncrypt, Byte[] bytKey)
        {

            Rijndael objRijndael = Rijndael.Create();
            Byte[] bytEncrypted = null;
            Byte[] bytResult = null;
            try
            {
                // bytKey must be a legal Rijndael key size (16, 24 or 32 bytes); otherwise the
                // setter throws, the catch swallows it, and the method returns null.
                objRijndael.Key = bytKey;
                // A fresh random IV is made per call, so the same text and key give different
                // output each time; that is why the IV is stored with the result.
                objRijndael.GenerateIV();
                Byte[] bytSource = Encoding.UTF8.GetBytes(pstrTextToEncrypt);
                bytEncrypted = objRijndael.CreateEncryptor().TransformFinalBlock(bytSource, 0, bytSource.Length);
                // With the default 128-bit block the IV is 16 bytes; a 5-byte plaintext pads to
                // one 16-byte block, so the result is 32 bytes.
                bytResult = new Byte[objRijndael.IV.Length + bytEncrypted.Length];

                objRijndael.IV.CopyTo(bytResult, 0);
                bytEncrypted.CopyTo(bytResult, objRijndael.IV.Length);
            }
            catch { }
            finally
            {
                // Clear runs on success and on failure, wiping the key and IV held by the
                // algorithm object; the returned array is a separate buffer.
                objRijndael.Clear();
            }
            return bytResult;
        }
        /// <summary>
        /// Splits the input into the leading IV and the trailing ciphertext, then decrypts with
        /// pbytKey. The key must be the one given to Encrypt.
        /// </summary>
        public String Decrypt(Byte[] pbytTextToDecrypt, Byte[] pbytKey)
        {
            Rijndael objRijndael = Rijndael.Create();
            // The IV size comes from a freshly created Rijndael instance, so it must match the
            // block size Encrypt used (16 bytes by default).
            Byte[] bytIV = new Byte[objRijndael.IV.Length];
            // Sized before the try block, so a null input, or one shorter than the IV, throws to
            // the caller instead of returning an empty string.
            Byte[] bytEncrypted = new Byte[pbytTextToDecrypt.Length - objRijndael.IV.Length];
            String strText = String.Empty;
            try
            {

                objRijndael.Key = pbytKey;

                // Bytes 0–15 become the IV and the rest the ciphertext, mirroring the layout
                // written by Encrypt.
                Array.Copy(pbytTextToDecrypt, bytIV, bytIV.Length);
                Array.Copy(pbytTextToDecrypt, bytIV.Length, bytEncrypted, 0, bytEncrypted.Length);

                objRijndael.IV = bytIV;
                // A wrong key or corrupted data usually fails the padding check here. The catch
                // then leaves strText empty, so an empty result cannot be told apart from an
                // encrypted empty string.
                Byte[] bytOut = objRijndael.CreateDecryptor().TransformFinalBlock(bytEncrypted, 0, bytEncrypted.Length);
                strText = Encoding.UTF8.GetString(bytOut);
            }
            catch { }
            finally
            {
                objRijndael.Clear();
            }
            return strText;
        }

        /// <summary>
        /// These converters never throw: Convert.ToString turns null and DBNull into an empty
        /// string, TryParse fails on it, and the type's default (0 or false) is returned.
        /// </summary>
        public static int ToNullInt32(object o)
        {
            Int32 i = 0;
            // Text such as "12.5" or "abc" does not parse as Int32 and gives 0, so a zero result
            // can mean either a real zero or bad input.
            Int32.TryParse(Convert.ToString(o), out i);
            return i;
        }
        public static short ToNullInt16(object o)
        {
            Int16 i = 0;
            Int16.TryParse(Convert.ToString(o), out i);
            // Values outside the Int16 range, for example "40000", fail to parse and return 0
            // rather than being truncated.
            return i;
        }
        public static Boolean ToNullBoolean(object o)
        {
            Boolean i = false;
            // Only "True" or "False" text parses (case-insensitive); "1" or "0" from a bit column
            // read as a number yields false.
            Boolean.TryParse(Convert.ToString(o), out i);
            return i;
        }
        public static Decimal ToNullDecimal(object o)
        {
            decimal d = new Decimal();
            // Parsing uses the current culture, so the decimal separator expected depends on the
            // thread's culture settings; the double converter below behaves the same way.
            Decimal.TryParse(Convert.ToString(o), out d);
            return d;
        }
        public static double ToNullDouble(object o)
        {
            double dbl = 0;
            Double.TryParse(Convert.ToString(o), out dbl);
            return dbl;
        }
        #endregion
        /// <summary>
        /// Settable by any caller or subclass; nothing in this class writes or clears it.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// From here on every member is abstract, and each concrete provider must supply the
        /// storage work for these security, catalog, payroll and attendance operations.
        /// </summary>
        public abstract int Insertar_Rol(Rol obj);

        public abstract bool Modificar_Rol(Rol obj);

        public abstract bool Eliminar_Rol(string Codigo);

        public abstract List<Rol> Consultar_Rol();

        public abstract List<Rol> Consultar_Rol(string ID);

        public abstract List<Periodos> Consultar_Periodos();

        /// <summary>
        /// The parameters EmpresaId, Usuario and SistemaId share names with the context properties
        /// above. Inside an implementation they hide those properties, so the session values must
        /// be read through this or base.
        /// </summary>
        public abstract Respuesta ValidarAcceso(string EmpresaId, string Usuario, string Password, int SistemaId);

        public abstract List<Item> Consultar_Usuario_Sucursal(string EmpresaId, string Usuario);

        public abstract Usuario Consultar_Usuario(string EmpresaId, string Usuario);

        public abstract List<Seguridad> Consultar_Paginas_Usuario(int SistemaId, int Id_Usuario);

        public abstract List<Usuario> Consultar_Usuarios();

        public abstract List<Usuario> Consultar_Usuarios_Perfil(int iPerfilId);

        public abstract List<Perfil> Consultar_Perfil(int iUsuarioId);

        public abstract int Insertar_Usuario(Usuario obj);

        public abstract int Modificar_Usuario(Usuario obj);

        public abstract int Eliminar_Usuario(int Id);

        public abstract int Insertar_Permiso(int Id_Rol, int Id_Pagina, int Aplicar);

        public abstract int Insertar_Permiso_Usuario(int Id_Usuario, int Id_Formulario, int Aplicar);

        public abstract int Eliminar_Permiso(int Id_Rol);

        public abstract int Eliminar_Permiso_Usuario(int Id_Usuario);

        public abstract List<Seguridad> Consultar_Permiso(int Id_Rol);

        public abstract List<Permiso> Consultar_Permiso_Usuario(int Id_Formulario, int Id_Usuario);

        public abstract int Copiar_Permisos(int Id_UsuarioCopy, int Id_UsuarioPaste);

        /// <summary>
        /// Returned as a raw DataTable rather than an entity list, so callers read columns by name.
        /// </summary>
        public abstract DataTable Consultar_Fecha_Hora_Sistema();

        public abstract List<CentroCosto> Consultar_CentroCosto(CentroCosto oCentroCosto);
        
        public abstract int Insertar_CentroCosto(CentroCosto oCentroCosto);
        
        public abstract int Actualizar_CentroCosto(CentroCosto oCentroCosto);

        public abstract int Eliminar_CentroCosto(CentroCosto oCentroCosto);

        public abstract List<Item> Consultar_Moneda();

        public abstract List<Item> Consultar_SituacionEspecial();

        /// <summary>
        /// Four overloads share this name: by currency, by currency and date string, by filter
        /// entity, and by the Campo/valor/tipo triple that returns Item lists.
        /// </summary>
        public abstract TipoCambio Consultar_TipoCambio(Moneda obj);

        public abstract TipoCambio Consultar_TipoCambio(Moneda obj, string Fecha);

        public abstract List<TipoCambio> Consultar_TipoCambio(TipoCambio oTipoCambio);

        public abstract List<Item> Consultar_TipoCambio(string Campo, string valor, int tipo);

        public abstract int Insertar_TipoCambio(TipoCambio oTipoCambio);
        
        public abstract int Modificar_TipoCambio(TipoCambio oTipoCambio);
        
        public abstract int Eliminar_TipoCambio(int id);

        public abstract List<Semana> Consultar_DiaSemana(int Anio, int id_Periodo);

        public abstract int Crear_DiaSemana(int Anio);

        public abstract Ubigeo Consultar_Ubigeo(string ID);

        public abstract Ubigeo Consultar_Ubigeo_Concatenado(string ID);

        public abstract List<Ubigeo> Consultar_Ubigeo();

        public abstract List<Item> Consultar_Anios();

        public abstract List<Item> Consultar_TipoVia();

        public abstract List<Item> Consultar_Motivo_Fin_Periodo();

        public abstract List<Item> Consultar_RegimenLaboral(int iTipoEmpresa);

        public abstract List<Item> Consultar_ViculoFamiliar();

        public abstract List<Item> Consultar_AcreditaViculoFamiliar(int IdVinculoFamiliar);

        public abstract List<LargaDistancia> Consultar_LargaDistancia();

        public abstract List<Item> Consultar_MotivoBaja();

        public abstract List<Item> Consultar_Reg_Aseguramiento();

        public abstract List<Item> Consultar_RegimenLaboral();

        public abstract List<Item> Consultar_Ocupacion();

        public abstract List<Item> Consultar_FinPeriodo();

        public abstract List<Item> Consultar_TipoZona();

        public abstract List<Item> Consultar_TipoAdelanto();

        public abstract List<Item> Consultar_Pais();

        public abstract List<Item> Consultar_EstadoCivil();

        public abstract List<Item> Consultar_NivelEducativo();

        public abstract List<Item> Consultar_Nacionalidad();

        public abstract List<Item> Consultar_TipoDocumento();

        public abstract List<Item> Consultar_TipoTrabajador();

        public abstract List<Item> Consultar_CategoriaOcupacional();

        public abstract List<Item> Consultar_Sexo();

        public abstract List<Item> Consultar_TipoRegimen();

        public abstract int Insertar_RegimenPensionario(RegimenPensionario oRegimenPensionario);

        public abstract int Actualizar_RegimenPensionario(RegimenPensionario oRegimenPensionario);

        public abstract List<Item> Consultar_PerciboIngreso();

        public abstract List<Item> Consultar_PerciboDescuento();

        public abstract List<Item> Consultar_PerciboTributo();

        public abstract List<Item> Consultar_PerciboAll();

        public abstract List<Item> Consultar_Afiliado_EPS();

        public abstract List<Item> Consultar_Situacion_EPS(int codigo);

        public abstract List<Item> Consultar_Turno();

        public abstract int Mantenimiento_Turno(Item oTurno, int iOpcion);

        public abstract List<Item> Consultar_TipoPago();

        public abstract List<Item> Consultar_TipoContrato();

        public abstract List<Item> Consultar_Periodicidad();

        public abstract int Actualizar_Configuracion(Configuracion oConfiguration);

        public abstract List<Configuracion> Consultar_Configuracion();

        /// <summary>
        /// NroRuc defaults to an empty string, so callers may filter by company alone.
        /// </summary>
        public abstract List<Entidad> Consultar_Entidad(int EmpresaId, string NroRuc = "");

        public abstract int Modificar_Entidad(Entidad oEntidad);

        /// <summary>
        /// Takes only a company id; table creation and removal are keyed per company.
        /// </summary>
        public abstract int Crear_Tablas(int Id_Empresa);

        public abstract int Eliminar_Tablas(int Id_Empresa);

        public abstract List<Attachments> Consultar_Attachments(long iAttachmentId);

        public abstract List<AttachmentTypes> Consultar_AttachmentTypes(int iAttachmentTypeId);

        public abstract int Maintenance_Attachments(Attachments oAttachments, int iOption);

        public abstract List<Upgrate> Consultar_Upgrate();

        public abstract List<Sucursal> Consultar_Sede(Sucursal oSucursal);

        /// <summary>
        /// The Campo/valor/tipo overload here and on Departamento and Cargo returns generic Item
        /// lists, alongside the entity-returning overload taking the filter object.
        /// </summary>
        public abstract List<Item> Consultar_Sede(string Campo, string valor, int tipo);

        public abstract int Insertar_Sede(Sucursal oSucursal);

        public abstract int Actualizar_Sede(Sucursal oSucursal);

        public abstract int Eliminar_Sede(Sucursal oSucursal);

        public abstract List<Departamento> Consultar_Departamento(Departamento oDepartamento);

        public abstract List<Item> Consultar_Departamento(string Campo, string valor, int tipo);

        public abstract int Insertar_Departamento(Departamento oDepartamento);

        public abstract int Actualizar_Departamento(Departamento oDepartamento);

        public abstract int Eliminar_Departamento(Departamento oDepartamento);

        public abstract List<Cargo> Consultar_Cargo(Cargo oCargo);

        public abstract List<Item> Consultar_Cargo(string Campo, string valor, int tipo);

        public abstract int Insertar_Cargo(Cargo oCargo);

        public abstract int Actualizar_Cargo(Cargo oCargo);

        public abstract int Eliminar_Cargo(Cargo oCargo);

        public abstract List<Percibo> Consultar_Percibo(Percibo oPercibo);

        public abstract List<Percibo> Consultar_Percibo_By_Id(int iPerciboid);

        public abstract List<Percibo> Consultar_Percibo(int Tipo);

        public abstract List<Percibo> Consultar_PerciboComision(int Tipo);

        public abstract int Insertar_Percibo(Percibo oPercibo);

        public abstract int Actualizar_Percibo(Percibo oPercibo);

        public abstract int Eliminar_Percibo(Percibo oPercibo);

        public abstract int Activar_Percibo(int id);

        public abstract int Inactivar_Percibo(int id);

        public abstract List<RegimenPensionario> Consultar_RegimenPensionario();

        public abstract List<RegimenPensionario> Consultar_RegimenPensionario(RegimenPensionario oRegimenPensionario);

        public abstract List<Comision> Consultar_Comision(Comision oComision);

        public abstract List<Comision> Consultar_Comision_By_ID(Comision oComision);

        public abstract int Insertar_Comision(Comision oComision);

        public abstract int Actualizar_Comision(Comision oComision);

        public abstract int Eliminar_Comision(Comision oComision);

        public abstract List<Banco> Consultar_Banco();

        public abstract List<Item> Consultar_EPS();

        public abstract int Insertar_Empleado(Empleado oEmpleado);

        public abstract int Actualizar_Empleado(Empleado oEmpleado);

        public abstract int Actualizar_Foto_Empleado(Empleado oEmpleado);

        public abstract int Eliminar_Empleado(Empleado oEmpleado);

        public abstract int Validar_Codigo(string campo);

        public abstract int Validar_DNI(string campo);

        public abstract List<Empleado> Consultar_Empleado(Empleado oEmpleado);

        public abstract List<Empleado> Consultar_Empleado_Cesado(Empleado oEmpleado);

        public abstract List<Empleado> Consultar_Empleado(int IdEmpleado);

        public abstract int Insertar_SueldoEmpleado(SueldoEmpleado oSueldoEmpleado);

        public abstract int Insertar_ContratoEmpleado(ContratoPersonal oContratoPersonal);

        public abstract List<SueldoEmpleado> Consultar_SueldoEmpleado(int IdEmpleado);

        public abstract List<ContratoPersonal> Consultar_ContratoPersonal(int IdEmpleado);

        public abstract int Actualizar_Haber_Basico(int Id_Empleado);

        public abstract int Consultar_ID_Empleado(string s_DNI, int mId_Empresa);

        public abstract int Cesar_Empleado(Cesados oCesados);

        public abstract int Activar_Empleado(Empleado oEmpleado);

        public abstract List<Cesados> Consultar_Cesados(int Id_Empleado);

        public abstract int Eliminar_Cesado(int Id_Empleado);

        public abstract List<Concepto> Consultar_Concepto_Periodo(int Id_Empleado, int Id_Periodo);

        public abstract int Insertar_Concepto(Concepto oConcepto);

        public abstract int Eliminar_Concepto(Concepto oConcepto);

        public abstract List<Concepto> Consultar_Concepto(int IdSede, int IdPercibo);

        public abstract List<Concepto> Consultar_Concepto_Percibo(int IdPercibo);

        public abstract List<ControlAsistencia> Consultar_Asistencia(ControlAsistencia oControlAsistencia);

        public abstract List<ControlAsistencia> Consultar_Asistencia(int Id_Periodo, int Anio, int Id_Categoria, int IdPeriodicidad, string FechaInicio, string FechaFin,  int iNroSemana);

        public abstract int Insertar_ControlAsistencia(ControlAsistencia oControlAsistencia);

        public abstract int Actualizar_ControlAsistencia(ControlAsistencia oControlAsistencia);

        public abstract int Insertar_Derechohabiente(Derechohabiente oDerechohabiente);

        public abstract int Actualizar_Derechohabiente(Derechohabiente oDerechohabiente);

        public abstract int Eliminar_Derechohabiente(Derechohabiente oDerechohabiente);

        public abstract int Estado_Derechohabiente(Derechohabiente oDerechohabiente);

        public abstract List<Derechohabiente> Consultar_Derechohabiente(int Id_Empleado);

        public abstract List<Derechohabiente> ConsultarDerechohabiente(int Id_DerechoHabiente);

        public abstract int Insertar_DireccionDerechohabiente(DireccionDerechohabiente oDireccionDerechohabiente);

        public abstract List<DireccionDerechohabiente> Consultar_DireccionDerechohabiente(int IdDerechohabiente);

        public abstract List<Adelantos> Consultar_Quincenas(int Id_Periodo, int Anio, int Id_Categoria);

        public abstract int Insertar_Adelantos(Adelantos oAdelantos);

        public abstract int Actualizar_Adelantos(Adelantos oAdelantos);

        /// <summary>
        /// Dates travel as strings here, so their format is set by the caller and is not checked at
        /// this level; the obrero variant below has an identical parameter list.
        /// </summary>
        public abstract int Insertar_Planilla(int i_sede, string s_FechaProceso, int i_periodo, string s_anio,
            int i_semana, string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, int Id_Empleado, int Id_TipoTrabajador);

        public abstract int Insertar_Planilla_Obrero(int i_sede, string s_FechaProceso, int i_periodo, string s_anio,
            int i_semana, string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, int Id_Empleado, int Id_TipoTrabajador);

        public abstract List<RegistroPlanilla> Consultar_Proceso_Planilla(string s_maquina, string s_anio, int i_mes);

        /// <summary>
        /// Reports its outcome twice: a string result plus an error code written back through the
        /// ref Id_Error argument, which the caller must initialise.
        /// </summary>
        public abstract string Envia_Planilla_Historico(string NombreTabla, string Tipo, string Anio, int Periodo , ref int Id_Error);

        /// <summary>
        /// Same ref Id_Error convention as Envia_Planilla_Historico, with extra scoping by
        /// calculation type, branch and employee.
        /// </summary>
        public abstract string Recalcula_Planilla(string NombreTabla, string Tipo, string Anio, int Periodo, int i_TipoCalculo, int i_sede, int Id_Empleado, ref int Id_Error);

        public abstract DataTable Reporte_Planilla(string NombreTabla, int i_Periodo, string s_Periodicidad, string s_Titulo, 
            int i_sede, string s_TipoTrabajador);

        public abstract DataTable Boleta_Trabajador(string s_tabla, string s_Empleado, int i_Tipo, int i_Periodo);

        public abstract DataTable Boleta_Trabajador_II(string s_tabla, string s_Empleado, int i_Tipo, int i_Periodo);

        public abstract int Actualizar_Contratos(int Id_Empleado);

        public abstract List<ContratoPersonal> Consultar_Contratos_Vencidos(string s_Fecha);

        public abstract DataTable Consultar_Contratos_Vencidos_2(string s_Fecha);

        public abstract int Eliminar_Contratos(int Id_Empleado);

        public abstract int Eliminar_Sueldo(int Id_Empleado);

        public abstract int Insertar_Prestamo(Prestamo oPrestamo);

        public abstract int Actualizar_Prestamo(Prestamo oPrestamo);

        public abstract int Eliminar_Prestamo(Prestamo oPrestamo);

        public abstract List<Prestamo> Consultar_Prestamo();

        public abstract List<DetallePrestamo> Consultar_Detalle_Prestamo(int id_Prestamo);

        public abstract DataTable Reporte_Prestamo(int Id_Prestamo);

        public abstract List<QuintaCategoria> Proyectar_Quinta_Categoria(int i_Anio, int i_Todos, int i_TipoTrabajador, int i_Sede, int i_Tipo);

        public abstract List<Item> Verificar_Tabla(string s_Tabla);

        public abstract List<Retenciones> Consultar_Retenciones(int i_Tipo_Empleado, int i_Anio);

        public abstract int Actualizar_Retenciones(Retenciones oRetenciones);

        public abstract List<CalcularGratificacion> Calcular_Gratificacion(int i_sede, string s_FechaProceso, int i_periodo, 
            string s_anio, int i_semana, string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, 
            int Id_Empleado, int Id_TipoTrabajador);

        /// <summary>
        /// Unlike Calcular_Gratificacion it takes no start and end dates, but adds the basic pay
        /// d_Basico.
        /// </summary>
        public abstract int Insertar_Gratificacion(int i_sede, string s_FechaProceso, int i_periodo, 
            string s_anio, int i_semana, string s_fechapago, int i_TipoCalculo, 
            int Id_Empleado, int Id_TipoTrabajador, decimal d_Basico);

        public abstract List<RegistroPlanilla> Consultar_Proceso_Gratificacion(string s_maquina, string s_anio, int i_mes);

        public abstract List<CTS> Consultar_Proceso_CTS(string s_Periodo, int i_Semana, string s_Fecha, 
            string s_FIni, string s_FFin, int i_TipoTrabajador, decimal d_Cambio);

        /// <summary>
        /// Verificar_CTS, Insertar_CTS and Anular_CTS share the period and category key.
        /// </summary>
        public abstract int Verificar_CTS(string s_Periodo, int Id_Categoria);

        public abstract int Insertar_CTS(CTS oCTS);

        public abstract int Anular_CTS(string s_Periodo, int Id_Categoria);

        public abstract List<Item> Verificar_Tiempo_Servicios(string Fecha_Ini, string Fecha_Fin);

        public abstract List<CTS> Consultar_Periodo_CTS(int i_Tipo_Trabajador);

        public abstract List<CTS> Consultar_Periodo_CTS(string s_Periodo, string s_Fecha, int i_Tipo_Trabajador);

        public abstract DataTable Consultar_Periodo_CTS(string s_Periodo, string s_Fecha, int i_Tipo_Trabajador, int Tipo);

        /// <summary>
        /// Besides the list, the average salary is returned through the ref Sueldo_Promedio
        /// argument.
        /// </summary>
        public abstract List<Liquidacion> Consultar_Liquidacion(int Id_Empleado, string Fecha_Ingreso, string Fecha_Fin, int Falta, ref decimal Sueldo_Promedio);

        public abstract DataTable Consultar_AFP_Mensual(string s_tabla, int i_Regimen);

        public abstract DataTable Consultar_AFP_Mensual_Resumen(string s_tabla, int i_Regimen);

        public abstract DataTable Consultar_AFP_Anual(string s_Anio, int Id_Regimen, int i_Todos);

        public abstract DataTable Consultar_EsSalud_Anual(string s_Anio);

        public abstract DataTable Reporte_Tardanzas(string Fecha_Ini, string Fecha_Fin,
            string s_Empleados);

        public abstract int Insertar_Vacaciones(Vacaciones oVacaciones);

        public abstract int Eliminar_Vacaciones(Vacaciones oVacaciones);

        public abstract int Delete_Vacaciones(Vacaciones oVacaciones);

        public abstract int Actualizar_Vacaciones(Vacaciones oVacaciones);

        public abstract List<Item> Muestra_Vacaciones();

        public abstract List<Vacaciones> Consultar_Vacaciones(int id_Periodo, int Anio);
        #region "Exportar"

        /// <summary>
        /// Export queries take no filters except the company id for dependant registrations, so any
        /// other scoping must come from the implementation.
        /// </summary>
        public abstract DataTable Exporta_Empleado();

        public abstract DataTable Exporta_Trabajador();

        public abstract DataTable Exporta_Periodos();

        public abstract DataTable Exporta_Establecimiento();

        public abstract DataTable Exporta_JornadaLaboral();

        public abstract DataTable Exporta_Derechohabientes_Altas(int iEmpresa);

        #endregion

        #region "Mantenimientos Asistencia"

        /// <summary>
        /// Attendance upkeep: clocks, clock files with their temporary rows, schedule types with
        /// their hours, and non-working days.
        /// </summary>
        public abstract int Insertar_Reloj(Reloj oReloj);

        public abstract int Actualizar_Reloj(Reloj oReloj);

        public abstract int Eliminar_Reloj(Reloj oReloj);

        public abstract List<Reloj> Consultar_Reloj();

        public abstract int Insertar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj);

        public abstract int Actualizar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj);

        public abstract int Eliminar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj);

        public abstract List<Archivo_Reloj> Consultar_Archivo_Reloj();

        public abstract int Eliminar_Archivo_Temporal(int Id_Archivo);

        public abstract int Insertar_Temporal_Reloj(Temporal_Reloj oTemporal_Reloj);

        public abstract int Insertar_TipoHorario(TipoHorario oTipoHorario);

        public abstract int Actualizar_TipoHorario(TipoHorario oTipoHorario);

        public abstract int Eliminar_TipoHorario(TipoHorario oTipoHorario);

        public abstract List<TipoHorario> Consultar_TipoHorario();

        public abstract List<Horarios_Laborales> Consultar_Horarios_Laborales(int Id_Tipo_Horario);

        public abstract int Insertar_Horarios(Horarios_Laborales oHorarios_Laborales);

        public abstract int Insertar_Dia(Dias_No_Laborables oDia);

        public abstract int Actualizar_Dia(Dias_No_Laborables oDia);

        public abstract int Eliminar_Dia(Dias_No_Laborables oDia);

        public abstract List<Dias_No_Laborables> Consultar_Dias_No_Labirables();

        /// <summary>
        /// Entry and exit punches return text rather than a count, unlike the other attendance
        /// inserts.
        /// </summary>
        public abstract string Ingreso_Tempral_Reloj(Temporal_Reloj oTemporal_Reloj);

        public abstract string Salida_Tempral_Reloj(Temporal_Reloj oTemporal_Reloj);
        #endregion

        /// <summary>
        /// s_Empleados and Tabla are plain strings, so the employee selection and source table are
        /// passed as text.
        /// </summary>
        public abstract List<AFPNet> Generar_AFP_NET(string s_Empleados, string Tabla);

        /// <summary>
        /// The iOpcion argument selects the maintenance action, the same pattern as
        /// Mantenimiento_Turno and Maintenance_Attachments.
        /// </summary>
        public abstract int Mantenimiento_Bonificacion(Bonificacion oBonificacion, int iOpcion);

        public abstract int Mantenimiento_Bonificacion_Detalle(Bonificacion_Detalle oBonificacion_Detalle);

        public abstract List<Beneficios> Consultar_Beneficios();

        public abstract List<Bonificacion_Detalle> Consultar_Detalle_Bonificacion(Bonificacion_Detalle oBonificacion_Detalle);

        #region "Marcaciones"

        /// <summary>
        /// Punch records are read by numeric year and month, while other members carry the year as
        /// a string.
        /// </summary>
        public abstract List<Marcaciones> Consultar_Marcaciones(int iAnio, int iMes);
        #endregion
    }
}
