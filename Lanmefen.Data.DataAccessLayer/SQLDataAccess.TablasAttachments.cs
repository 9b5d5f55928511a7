/*
 * Reads configuration, week, company, upgrade, catalog and attachment data from SQL Server, and
 * maps each result row onto the matching entity for the payroll data layer. Each query method
 * builds a SqlCommand, adds parameters with AddParamToSQLCmd and names the procedure or text with
 * SetCommandType. It then hands a row-mapping method to TExecuteReaderCmd, which fills a list that
 * is passed by ref. The mapping methods call Read() in a loop and add one entity per row. Write
 * methods run ExecuteNonQuery and then read the @ReturnValue parameter. When a method catches an
 * exception, it stores a message in the shared Error member and returns null for a list or its
 * starting 0 for a number, so callers should check both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lanmefen.Entities;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.Planilla;
using Lanmefen.Entities.Sistema;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {
        #region Sistema

        #region  Configuracion
        /// <summary>
        /// Builds one Configuracion per distinct ID from a configuration result. The Id_ columns
        /// become int? codes, and the Confi_ columns become settings values of int?, decimal?,
        /// double? or bool.
        /// </summary>
        private void TGenerate_Consultar_Configuracion_FromReader<T>(SqlDataReader returnData, ref List<Configuracion> vClass)
        {
            // Find reassigns this variable on every row, so a previous row's object is never
            // written to again.
            Configuracion oConfiguracion = null;
            while (returnData.Read())
            {
                // Rows are matched to an existing entry by ID. When a match is found, the row is
                // skipped, so each ID is in the list once.
                oConfiguracion = vClass.Find(p => p.ID == ToNullInt32(returnData["ID"]));

                // Only an unseen ID builds a new object. With two rows of ID 7, the first row's
                // values are kept and none of the second row's columns are read.
                if (oConfiguracion == null)
                {
                    oConfiguracion = new Configuracion();

                    oConfiguracion.Afectos = ToNullInt32(returnData["Id_OtrosAfectos"]);
                    oConfiguracion.AFP = ToNullInt32(returnData["Id_AFP"]);
                    oConfiguracion.Artistas = ToNullInt32(returnData["Id_Artistas"]);
                    oConfiguracion.AseguraPension = ToNullInt32(returnData["Id_AseguraTuPension"]);
                    // Convert.ToBoolean throws InvalidCastException on DBNull, so a NULL in
                    // Confi_AutoGenPersonal or Confi_Calcular5Ta ends the read with an exception
                    // that this method does not catch.
                    oConfiguracion.AutogeneraPersonal = Convert.ToBoolean(returnData["Confi_AutoGenPersonal"]);
                    oConfiguracion.BonoEspecial = ToNullInt32(returnData["Id_BonificacionEspecial"]);
                    oConfiguracion.BonoNocturno = ToNullInt32(returnData["Id_BonoHoraNocturno"]);
                    oConfiguracion.BonoRendimiento = ToNullInt32(returnData["Id_BonoRendimiento"]);
                    oConfiguracion.CalcularCategoria5 = Convert.ToBoolean (returnData["Confi_Calcular5Ta"]);
                    oConfiguracion.Categoria5 = ToNullInt32(returnData["Id_Renta5ta"]);
                    oConfiguracion.CuotaSindical = ToNullInt32(returnData["Id_CuotaSindical"]);
                    oConfiguracion.DiaMEs = ToNullInt32(returnData["Confi_DiaMes"]);
                    oConfiguracion.DiaSemana = ToNullInt32(returnData["Confi_DiaSemana"]);
                    oConfiguracion.Dominical = ToNullInt32(returnData["Id_Dominical"]);
                    oConfiguracion.DsctoNoDeducible = ToNullInt32(returnData["Id_DsctoNoDeducibles"]);
                    oConfiguracion.EPS = ToNullInt32(returnData["Id_EPS"]);
                    oConfiguracion.EsSalud = ToNullInt32(returnData["Id_EsSalud"]);
                    oConfiguracion.EsSaludVida = ToNullInt32(returnData["Id_EsSaludVida"]);
                    // Estable holds the Id_TipoContrato code, not a true/false value.
                    oConfiguracion.Estable = ToNullInt32(returnData["Id_TipoContrato"]);
                    oConfiguracion.Familiar = ToNullInt32(returnData["Id_AsigFamiliar"]);
                    oConfiguracion.Gratificacion = ToNullInt32(returnData["Id_Gratificacion"]);
                    oConfiguracion.Gratificacion1 = ToNullInt32(returnData["Id_MesGratificacion1"]);
                    oConfiguracion.Gratificacion2 = ToNullInt32(returnData["Id_MesGratificacion2"]);
                    // The three overtime codes are assigned out of order: HoraSimple, HoraDoble
                    // and HoraTriple come from Id_HoraExtra1, Id_HoraExtra2 and Id_HoraExtra3.
                    oConfiguracion.HoraDoble = ToNullInt32(returnData["Id_HoraExtra2"]);
                    oConfiguracion.HoraMes = ToNullInt32(returnData["Confi_HoraMes"]);
                    oConfiguracion.HoraSimple = ToNullInt32(returnData["Id_HoraExtra1"]);
                    oConfiguracion.HorasLey = ToNullInt32(returnData["Confi_HorasLey"]);
                    oConfiguracion.HoraTriple = ToNullInt32(returnData["Id_HoraExtra3"]);
                    // ID comes from the same column the Find lookup compares, so a later row with
                    // this ID matches this object.
                    oConfiguracion.ID = ToNullInt32(returnData["ID"]);
                    oConfiguracion.IES = ToNullInt32(returnData["Id_IES"]);
                    oConfiguracion.Inafectos = ToNullInt32(returnData["Id_OtrosInafectos"]);
                    oConfiguracion.Inasistencia = ToNullInt32(returnData["Id_Inasistencia"]);
                    oConfiguracion.Judicial = ToNullInt32(returnData["Id_DesJudicial"]);
                    oConfiguracion.Ley25981 = ToNullInt32(returnData["Id_Ley25981"]);
                    oConfiguracion.Ley26272 = ToNullInt32(returnData["Id_Ley26272"]);
                    oConfiguracion.Ley26504 = ToNullInt32(returnData["Id_Ley26504"]);
                    oConfiguracion.Ley29351 = ToNullInt32(returnData["Id_Ley29351"]);
                    // The column name is read exactly as spelled here. The SqlDataReader indexer
                    // throws IndexOutOfRangeException when the result has no column of that name,
                    // so it must match what the procedure returns.
                    oConfiguracion.MesEscolaridad = ToNullInt32(returnData["Id_MesEscolatidad"]);
                    oConfiguracion.MesLaborable = ToNullInt32(returnData["Confi_DiaMesLaborable"]);
                    oConfiguracion.MontoBasico = ToNullDecimal(returnData["Confi_MontoBasico"]);
                    oConfiguracion.Movilidad = ToNullInt32(returnData["Id_Movilidad"]);
                    oConfiguracion.MovilidadSupeditada = ToNullInt32(returnData["Id_MovilidadSupeditada"]);
                    oConfiguracion.OtrosDescuentos = ToNullInt32(returnData["Id_OtrosDescuentos"]);
                    // This is the only percentage kept as a double.
                    oConfiguracion.PorcentajeEPS = ToNullDouble(returnData["Confi_PorcEPS"]);
                    oConfiguracion.Quiebre = ToNullInt32(returnData["Id_QuiebreCaja"]);
                    oConfiguracion.Refrigerio = ToNullInt32(returnData["Id_Refrigerio"]);
                    oConfiguracion.Escolaridad = ToNullInt32(returnData["Id_Escolaridad"]);
                    oConfiguracion.Reintegro = ToNullInt32(returnData["Id_Reintegro"]);
                    oConfiguracion.Remuneracion = ToNullInt32(returnData["Id_Remuneracion"]);
                    oConfiguracion.SCTR = ToNullInt32(returnData["Id_CSTR"]);
                    oConfiguracion.SeguroAgrario = ToNullInt32(returnData["Id_SeguroAgrario"]);
                    oConfiguracion.SIS = ToNullInt32(returnData["Id_SIS"]);
                    oConfiguracion.SNP = ToNullInt32(returnData["Id_SNP"]);
                    oConfiguracion.Subsidio = ToNullInt32(returnData["Id_Subsidio"]);
                    oConfiguracion.Tardanza = ToNullInt32(returnData["Id_Tardanza"]);
                    oConfiguracion.Utilidad = ToNullInt32(returnData["Id_Utilidad"]);
                    oConfiguracion.Vacaciones = ToNullInt32(returnData["Id_Vacaciones"]);
                    oConfiguracion.AFPComision = ToNullInt32(returnData["Id_AfpComision"]);
                    oConfiguracion.AFPSeguro = ToNullInt32(returnData["Id_AfpSeguro"]);
                    // PorcetajeQuincena is filled from the Confi_MontoQuincena column as a
                    // decimal.
                    oConfiguracion.PorcetajeQuincena = ToNullDecimal(returnData["Confi_MontoQuincena"]);
                    oConfiguracion.Moneda_Nacional = ToNullInt32(returnData["Id_MonedaN"]);
                    oConfiguracion.Moneda_Extranjera = ToNullInt32(returnData["Id_MonedaE"]);
                    oConfiguracion.Feriados = ToNullInt32(returnData["Id_FeriDes"]);
                    // Subsidio_II is filled from the Id_IncapacidadLaboral column.
                    oConfiguracion.Subsidio_II = ToNullInt32(returnData["Id_IncapacidadLaboral"]);
                    // The Add call sits inside the null branch, so the list grows by exactly one
                    // entry per distinct ID.
                    vClass.Add(oConfiguracion);
                }
            }

        }

        #endregion
        #endregion
        #region Semana

        /// <summary>
        /// Returns the week rows of one year and period from the Consultar_Semanas procedure,
        /// mapped by TGenerate_Consultar_Semana_FromReader. A procedure that yields no rows gives
        /// an empty list. Any exception gives null, with the message in Error.
        /// </summary>
        public override List<Semana> Consultar_DiaSemana(int Anio, int id_Periodo)
        {
        try
        {
            SqlCommand cmd = new SqlCommand();

            // Both inputs are 4-byte Int parameters. Because the command is a stored procedure,
            // they bind by name, so the order they are added in does not matter to SQL Server.
            AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 4,
                ParameterDirection.Input, id_Periodo);

            AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Int, 4,
                ParameterDirection.Input, Anio);


            SetCommandType(cmd, CommandType.StoredProcedure, Consultar_Semanas);
            List<Semana> olisSemana = new List<Semana>();
            // The list is created here and passed by ref, so the rows that the mapping callback
            // appends end up in the list this method returns.
            TExecuteReaderCmd<Semana>(cmd, TGenerate_Consultar_Semana_FromReader<Semana>, ref olisSemana);
            return olisSemana;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_DiaSemana:" + ex.Message;
            return null;
        }
        }

        /// <summary>
        /// Adds one Semana per row. Both dates are turned into text with ToString before
        /// RevokeReverse, so a NULL date arrives there as an empty string. The start date is read
        /// from the Fecha_Ini column.
        /// </summary>
        public void TGenerate_Consultar_Semana_FromReader<T>(SqlDataReader returnData, ref List<Semana> vClass)
        {
            while (returnData.Read())
            {
                Semana oSemana = new Semana
                {
                    ID = ToNullInt32(returnData["ID"]),
                    Anio = ToNullInt32(returnData["Anio"]),
                    Fecha_Fin = RevokeReverse(returnData["Fecha_Fin"].ToString()),                 
                    Fecha_Inicio = RevokeReverse(returnData["Fecha_Ini"].ToString()),
                };
                vClass.Add(oSemana);
            }
        }

        public override int Crear_DiaSemana(int Anio)
        {
        int iResultado = 0;
        try
        {
            SqlCommand cmd = new SqlCommand();
     

            AddParamToSQLCmd(cmd, "@anio", SqlDbType.Int, 0,
                ParameterDirection.Input, Anio);

            // Because this is an Output parameter, its starting 0 is not sent to the procedure.
            // The value is only available once the call has finished.
            AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4,
               ParameterDirection.Output, 0);


            SetCommandType(cmd, CommandType.StoredProcedure, PR_DIASEMANA_CREAR);
          
            ExecuteNonQuery(cmd);

            // This is read after ExecuteNonQuery because output parameters are filled only when
            // the procedure completes.
            iResultado = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
          
          
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.SQLDataAccesLayer.Crear_DiaSemana:" + ex.Message;
        }
        // This returns 0 both when the procedure writes 0 and when an exception was caught, so
        // only Error tells the two apart.
        return iResultado;
        }

        #endregion

       

        #region Entidad
        /// <summary>
        /// Maps company rows into Entidad, including a nested Ubigeo for the location. Text columns
        /// go through Convert.ToString, which turns NULL into an empty string rather than null.
        /// Anio and Mes are kept as strings.
        /// </summary>
        private void TGenerate_Consultar_Entidad_FromReader<T>(SqlDataReader returnData, ref List<Entidad> vClass)
        {
            while (returnData.Read())
            {
                Entidad oEntity = new Entidad
                {
                    ID = ToNullInt32(returnData["ID"]),
                     NombreLargo = Convert.ToString(returnData["Emp_Nombre"]),
                     NombreCorto = Convert.ToString(returnData["Emp_NombreCorto"]),
                     Codigo = Convert.ToString(returnData["Emp_Codigo"]),
                     Anio = Convert.ToString(returnData["Emp_Anio"]),
                     Mes = Convert.ToString(returnData["Emp_Mes"]),
                     Ruc = Convert.ToString(returnData["Emp_Ruc"]),
                     Direccion  = Convert.ToString(returnData["Emp_Direccion"]),
                     Ubigeo = new Ubigeo{  DepartamentoID = Convert.ToString(returnData["id_departamento"]),
                                    ProvinciaID = Convert.ToString(returnData["id_provincia"]),
                                    DistritoID = Convert.ToString(returnData["Id_Ubigeo"]),
                                    ID = ToNullInt32(returnData["Id_Ubigeo"]),
                                    Departamento = Convert.ToString(returnData["Emp_vDepartamento"]),
                                    Provincia = Convert.ToString(returnData["Emp_vProvincia"]),
                                    Distrito = Convert.ToString(returnData["Emp_vDistrito"]),
                                    Concatenado = Convert.ToString(returnData["Emp_vUbigeo"]),
                     },                                  
                     Emp_Telefono = Convert.ToString(returnData["Emp_Telefono"]),
                     Resolucion = Convert.ToString(returnData["Emp_Resolucion"]),
                     CorreoElectronico = Convert.ToString(returnData["Emp_Email"]),
                     sWeSite = Convert.ToString(returnData["Emp_WebSite"]),
                     Id_Pais = ToNullInt32(returnData["Id_Pais"]),
                     Id_Attachment =  ToNullInt32(returnData["Id_Attachment"]),
                     Id_TipoEmpresa = ToNullInt32(returnData["Id_TipoEmpresa"]),
                };
                vClass.Add(oEntity);
            }
        }
        #endregion
        #region Opciones
        /// <summary>
        /// Runs a plain text query with no parameters over Sistemas.Upgrade. Only the Id and
        /// ScriptName columns are mapped, and any other columns returned by the * are ignored.
        /// </summary>
        public override List<Upgrate> Consultar_Upgrate()
        {
        try
        {
        SqlCommand cmd = new SqlCommand();
    
        SetCommandType(cmd, CommandType.Text, "Select * from Sistemas.Upgrade");
   
                List<Upgrate> lUpgrate = new List<Upgrate>();
            TExecuteReaderCmd<Upgrate>(cmd,
                TGenerate_Consultar_Upgrate_FromReader<Upgrate>, ref lUpgrate);
            return lUpgrate;
        }
        catch (Exception ex)
        {
            // Unlike the other methods, Error receives only the exception message, with no
            // method-name prefix.
            Error = ex.Message;
            return null;
        }
        }

        /// <summary>
        /// Adds one Upgrate per row, with the script name taken as text.
        /// </summary>
        private void TGenerate_Consultar_Upgrate_FromReader<T>(SqlDataReader returnData, ref List<Upgrate> vClass)
        {

            while (returnData.Read())
            {
                Upgrate oEntity = new Upgrate
                {
                    Id = ToNullInt32(returnData["Id"]),
                    ScriptName = Convert.ToString(returnData["ScriptName"]),
                };
                vClass.Add(oEntity);
            }
        }

        #endregion
        #region Item
        #region EstadoCivil

        public override List<Item> Consultar_EstadoCivil()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
       
            AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                ParameterDirection.Input, 4);

            SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);
            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.DEstadoCivil.Consultar_EstadoCivil:" + ex.Message;
            return null;
        }
        }

        #endregion
        #region Moneda

        /// <summary>
        /// The currency list uses its own procedure, PWR_Consultar_Moneda, and its own mapping
        /// method, because its columns differ from the shared catalog layout.
        /// </summary>
        public override List<Item> Consultar_Moneda()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
         
            SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Moneda);
            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_Moneda_FromReader<Item>, ref oListItem);

            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Consultar_Moneda:" + ex.Message;
            return null;
        }

        }

        /// <summary>
        /// ID fills both Codigo as an int and Tipo as text. For example, an ID of 2 gives Codigo 2
        /// and Tipo "2". Nombre receives mon_descripcion and Descripcion receives mon_simbolo.
        /// </summary>
        public void TGenerate_Consultar_Item_Moneda_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            while (returnData.Read())
            {
                Item oEntity = new Item
                {
                    Codigo = ToNullInt32(returnData["ID"]),
                    Nombre = returnData["mon_descripcion"].ToString(),
                    Tipo = returnData["ID"].ToString(),
                    Descripcion = returnData["mon_simbolo"].ToString(),

                };
                vClass.Add(oEntity);
            }
        }
        #endregion
        #region SituacionEspecial  
        public override List<Item> Consultar_SituacionEspecial()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
              
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                    ParameterDirection.Input, 45);

                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> oListItem = new List<Item>();
                TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

                return oListItem;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DNacionalidad.Consultar_Nacionalidad:" + ex.Message;
                return null;
            }
        }
        #endregion
        #region Nacionalidad

        public override List<Item> Consultar_Nacionalidad()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
        
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                    ParameterDirection.Input, 6);

                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> oListItem = new List<Item>();
                TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

                return oListItem;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DNacionalidad.Consultar_Nacionalidad:" + ex.Message;
                return null;
            }
        }
        #endregion
        #region NivelEducativo

        public override List<Item> Consultar_NivelEducativo()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
        
            AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                ParameterDirection.Input, 5);

            SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);

            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);
            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.DNivelEducattivo.Consultar_NivelEducativo:" + ex.Message;
            return null;
        }
        }
        #endregion
        #region Pais
        public override List<Item> Consultar_Pais()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
           
            AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                ParameterDirection.Input, 3);

            SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.DPais.Consultar_Pais:" + ex.Message;
            return null;
        }
        }
        #endregion
        #endregion

        public override List<Attachments> Consultar_Attachments(long iAttachmentId)
        {
        try
        {
            SqlCommand cmd = new SqlCommand();

            AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0,
                ParameterDirection.Input, iAttachmentId);

            SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Attachment);
            List<Attachments> oListAttachments = new List<Attachments>();
            TExecuteReaderCmd<Attachments>(cmd, TGenerate_Consultar_Attachments_FromReader<Attachments>, ref oListAttachments);

            return oListAttachments;
        }
        catch (Exception ex)
        {
            Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Consultar_Catalogo:" + ex.Message;
            return null;
        }
        }

        public override List<AttachmentTypes> Consultar_AttachmentTypes(int iAttachmentTypeId)
        {
        try
        {
            SqlCommand cmd = new SqlCommand();

            AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0,
                ParameterDirection.Input, iAttachmentTypeId);

            SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_AttachmentTypes);
            List<AttachmentTypes> oListAttachmentTypes = new List<AttachmentTypes>();
            TExecuteReaderCmd<AttachmentTypes>(cmd, TGenerate_Consultar_AttachmentTypes_FromReader<AttachmentTypes>, ref oListAttachmentTypes);

            return oListAttachmentTypes;
        }
        catch (Exception ex)
        {
            Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Consultar_Catalogo:" + ex.Message;
            return null;
        }
        }

        /// <summary>
        /// Maps each row to an AttachmentTypes, holding the allowed extensions, image size limits
        /// and maximum megabytes. IsImage and IsMandatory go through Convert.ToBoolean, so a NULL
        /// in either column throws.
        /// </summary>
        private void TGenerate_Consultar_AttachmentTypes_FromReader<T>(SqlDataReader returnData, ref List<AttachmentTypes> vClass)
        {
            while (returnData.Read())
            {
                AttachmentTypes oAttachmentTypes = new AttachmentTypes
                {
                    ID = ToNullInt32(returnData["ID"]),
                    AllowedFilesExtension = Convert.ToString(returnData["AllowedFilesExtension"]),
                    Name = Convert.ToString(returnData["Name"]),
                    ImageMaxHeight = ToNullInt32(returnData["ImageMaxHeight"]),
                    ImageMaxWidth = ToNullInt32(returnData["ImageMaxWidth"]),
                    IsImage = Convert.ToBoolean(returnData["IsImage"]),
                    IsMandatory = Convert.ToBoolean(returnData["IsMandatory"]),
                    MaxSizeInMegabytes = ToNullInt32(returnData["MaxSizeInMegabytes"]),

                };
                vClass.Add(oAttachmentTypes);
            }

        }
        /// <summary>
        /// Maps each row to an Attachments. The FilePath column supplies the raw file content
        /// rather than a path string.
        /// </summary>
        private void TGenerate_Consultar_Attachments_FromReader<T>(SqlDataReader returnData, ref List<Attachments> vClass)
        {
            while (returnData.Read())
            {
                Attachments oAttachments = new Attachments
                {
                    ID = ToNullInt32(returnData["ID"]),
                    FileName = Convert.ToString(returnData["FileName"]),
                    Extention = Convert.ToString(returnData["Extention"]),

                    FilePath = returnData["FilePath"].ToString() !=string.Empty  ? (byte[])returnData["FilePath"] : null,
                    ContentType = Convert.ToString(returnData["ContentType"]),
                    ItemOrder = ToNullInt32(returnData["ItemOrder"]),
                    AttachmentTypeId = ToNullInt32(returnData["AttachmentTypeId"]),
                };
                vClass.Add(oAttachments);
            }

        }

        public override int Maintenance_Attachments(Attachments oAttachments, int iOption)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0,
                    ParameterDirection.Input, iOption);

                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0,
                    ParameterDirection.Input, oAttachments.ID);

                AddParamToSQLCmd(cmd, "@FileName", SqlDbType.VarChar, 80,
                    ParameterDirection.Input, oAttachments.FileName);

                AddParamToSQLCmd(cmd, "@Extention", SqlDbType.VarChar, 5,
                   ParameterDirection.Input, oAttachments.Extention);

                // Condicional en caso de null en FilePath
                if (oAttachments.FilePath != null)
                {
                    AddParamToSQLCmd(cmd, "@FilePath", SqlDbType.VarBinary, 0,
                       ParameterDirection.Input, oAttachments.FilePath);
                }
                else
                {
                    // DBNull.Value is sent here because SqlClient leaves out a parameter whose
                    // Value is null, and the procedure would then report @FilePath as missing.
                    // DBNull makes it an explicit SQL NULL instead.
                    AddParamToSQLCmd(cmd, "@FilePath", SqlDbType.VarBinary, 0,
                       ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmd, "@ContentType", SqlDbType.VarChar, 50,
                   ParameterDirection.Input, oAttachments.ContentType);

                AddParamToSQLCmd(cmd, "@ItemOrder", SqlDbType.Int, 0,
                  ParameterDirection.Input, oAttachments.ItemOrder);

                AddParamToSQLCmd(cmd, "@AttachmentTypeId", SqlDbType.Int, 0,
                  ParameterDirection.Input, oAttachments.AttachmentTypeId);

                // Because this parameter is InputOutput, the procedure receives 0 as its starting
                // value and can overwrite it. The result is read after the call.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4,
                    ParameterDirection.InputOutput, 0);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Manteniminto_Attachment);
                ExecuteNonQuery(cmd);

                // The result is read only after ExecuteNonQuery, once the procedure has set the
                // output value.
                iRetorno = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Eliminar_Catalogo_Almacen_Id:" + ex.Message;
            }

            return iRetorno;

        }

        #region Periodicidad
        public override List<Item> Consultar_Periodicidad()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
               
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                    ParameterDirection.Input, 15);

                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> oListItem = new List<Item>();
                TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

                return oListItem;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DPais.Consultar_Pais:" + ex.Message;
                return null;
            }
        }
        #endregion
        #region  MotivoBaja
        public override List<Item> Consultar_MotivoBaja()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
          
            AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                ParameterDirection.Input, 24);

            SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);
            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_MotivoBaja:" + ex.Message;
            return null;
        }
        }
        #endregion

        public override List<Item> Consultar_Reg_Aseguramiento()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
          
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                    ParameterDirection.Input, 46);

                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> oListItem = new List<Item>();
                TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

                return oListItem;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_MotivoBaja:" + ex.Message;
                return null;
            }
        }


        #region Sexo
        public override List<Item> Consultar_Sexo()
        {
        try
        {
            SqlCommand cmd = new SqlCommand();
           
            AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4,
                ParameterDirection.Input, 10);

            SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
            List<Item> oListItem = new List<Item>();
            TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref oListItem);

            return oListItem;
        }
        catch (Exception ex)
        {
            Error = "Lanmefen.Data.DPais.Consultar_Pais:" + ex.Message;
            return null;
        }
        }
        #endregion
    }
}
