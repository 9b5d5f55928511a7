/*
 * Reads and writes ubigeo location records, lookup catalogs, banks, cargo records and comision
 * rows through SQL Server stored procedures. Every method builds a new SqlCommand, adds typed
 * parameters with AddParamToSQLCmd and names the procedure with SetCommandType. Queries then run
 * through TExecuteReaderCmd, handing it a private reader method that turns each row into an entity
 * and appends it to a list passed by ref. Writes run ExecuteNonQuery and read the @ReturnValue
 * output parameter. Exceptions are caught inside each method: a prefixed message goes into the
 * shared Error member, queries return null and writes return 0, while the shared EmpresaId and
 * TipoEmpresaId values are sent with cargo and comision calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;

namespace Lanmefen.Data.DataAccessLayer
{
  internal partial class SQLDataAccess : DataAccess
  {
    /// <summary>
    /// Looks up one ubigeo by its concatenated code string and returns only the first row the
    /// procedure yields. With no rows, indexing the empty list throws, the catch puts the message
    /// in Error and the method returns null, so callers must test for null rather than expect an
    /// exception.
    /// </summary>
    public override Ubigeo Consultar_Ubigeo_Concatenado(string ID)
    {
      try
      {
        SqlCommand cmd = new SqlCommand();
        
        SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Ubigeo);
        AddParamToSQLCmd(cmd, "@Concatenado", SqlDbType.VarChar, 10, ParameterDirection.Input, ID);
        
        List<Ubigeo> UbigeoArray = new List<Ubigeo>();
        // TExecuteReaderCmd receives the reader method as a delegate plus the list by ref; the
        // delegate appends one Ubigeo per row, so the list's length equals the row count.
        TExecuteReaderCmd<Ubigeo>(cmd, TGenerate_Obtener_Ubigeo_Con_Consultar_FromReader<Ubigeo>, ref UbigeoArray);
        return UbigeoArray[0];
      }
      catch (Exception ex)
      {
        Error = "Ventas.DUbigeo.Consultar_Ubigeo:" + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Maps the column set returned by PWR_Consultar_Ubigeo, whose names use the id_ prefix form.
    /// DistritoID is the text of the same id column that fills ID, so for id 42 the result has ID
    /// 42 and DistritoID "42". A column name missing from the result makes the SqlDataReader
    /// indexer throw IndexOutOfRangeException.
    /// </summary>
    private void TGenerate_Obtener_Ubigeo_Con_Consultar_FromReader<T>(SqlDataReader returnData, ref List<Ubigeo> vClass)
    {
      while (returnData.Read())
      {
        //Instanciar clase.
        Ubigeo o_Ubigeo = new Ubigeo()
        {
          ID = ToNullInt32(returnData["id"]),
          DepartamentoID = (returnData["id_departamento"]).ToString(),
          Departamento = (returnData["departamento"]).ToString(),
          ProvinciaID = (returnData["id_provincia"]).ToString(),
          Provincia = (returnData["provincia"]).ToString(),
          DistritoID = (returnData["id"]).ToString(),
          Distrito = (returnData["distrito"]).ToString()
        };

        vClass.Add(o_Ubigeo);
      }
    }

    /// <summary>
    /// Same single-record pattern as Consultar_Ubigeo_Concatenado, but keyed by an ID sent as an
    /// Int parameter to PR_UBIGEO_CONSULTAR and read with the ubi_-prefixed mapping; an empty
    /// result likewise ends in null with Error set.
    /// </summary>
    public override Ubigeo Consultar_Ubigeo(string ID)
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        SetCommandType(cmd, CommandType.StoredProcedure, PR_UBIGEO_CONSULTAR);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 4, ParameterDirection.Input, ID);

        List<Ubigeo> UbigeoArray = new List<Ubigeo>();
        TExecuteReaderCmd<Ubigeo>(cmd, TGenerate_Obtener_Ubigeo_Consultar_FromReader<Ubigeo>, ref UbigeoArray);
        return UbigeoArray[0];
      }
      catch (Exception ex)
      {
        Error = "Ventas.DUbigeo.Consultar_Ubigeo:" + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Reads separate code and name columns for department, province and district. ToString on a
    /// DBNull column yields an empty string, so a missing name arrives as "" rather than null.
    /// </summary>
    private void TGenerate_Obtener_Ubigeo_Consultar_FromReader<T>(SqlDataReader returnData, ref List<Ubigeo> vClass)
    {
      while (returnData.Read())
      {
        //Instanciar clase.
        Ubigeo o_Ubigeo = new Ubigeo() 
        {
          ID = ToNullInt32(returnData["id"]),
          DepartamentoID = (returnData["ubi_coddep"]).ToString(),
          Departamento = (returnData["ubi_departamento"]).ToString(),
          ProvinciaID = (returnData["ubi_codprov"]).ToString(),
          Provincia = (returnData["ubi_provincia"]).ToString(),
          DistritoID = (returnData["ubi_coddis"]).ToString(),
          Distrito = (returnData["ubi_distrito"]).ToString()
        };
        
        vClass.Add(o_Ubigeo);
      }
    }

    /// <summary>
    /// Returns every row from PR_UBIGEO_LISTAR, with no parameters. Unlike the single-record
    /// lookups, an empty result gives an empty list, so here null means only that the call threw.
    /// </summary>
    public override List<Ubigeo> Consultar_Ubigeo()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        SetCommandType(cmd, CommandType.StoredProcedure, PR_UBIGEO_LISTAR);

        List<Ubigeo> UbigeoArray = new List<Ubigeo>();
        TExecuteReaderCmd<Ubigeo>(cmd, TGenerate_Obtener_Ubigeo_Listar_FromReader<Ubigeo>, ref UbigeoArray);
        return UbigeoArray;
      }
      catch (Exception ex)
      {
        Error = "Ventas.DUbigeo.Consultar_Ubigeo:" + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// The three code fields come from separate columns, while the single ubi_descripcion column
    /// fills Departamento, Provincia and Distrito alike, so each row carries one description in all
    /// three name fields.
    /// </summary>
    private void TGenerate_Obtener_Ubigeo_Listar_FromReader<T>(SqlDataReader returnData, ref List<Ubigeo> vClass)
    {
      while (returnData.Read())
      {
        //Instanciar clase.
        Ubigeo o_Ubigeo = new Ubigeo()
        {
          ID = ToNullInt32(returnData["id"]),
          DepartamentoID = (returnData["ubi_coddep"]).ToString(),
          Departamento = (returnData["ubi_descripcion"]).ToString(),
          ProvinciaID = (returnData["ubi_codprov"]).ToString(),
          Provincia = (returnData["ubi_descripcion"]).ToString(),
          DistritoID = (returnData["ubi_coddis"]).ToString(),
          Distrito = (returnData["ubi_descripcion"]).ToString()
        };

        vClass.Add(o_Ubigeo);
      }
    }

    public override List<Item> Consultar_TipoVia()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();
        
        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 1);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
        
        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DVia.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }
    /// <summary>
    /// Sends option 17, the same value Consultar_FinPeriodo sends, so both methods receive the same
    /// result from sp_ConsultarTablas.
    /// </summary>
    public override List<Item> Consultar_Motivo_Fin_Periodo()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 17);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);

        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DVia.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }
    public override List<Item> Consultar_RegimenLaboral()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 19);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);

        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DVia.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }
    public override List<Item> Consultar_Ocupacion()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 18);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);

        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Ocupacion:" + ex.Message;
        return null;
      }
    }

    public override List<Item> Consultar_TipoZona()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();
        
        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 2);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
        
        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DZona.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }
    public override List<Item> Consultar_TipoAdelanto()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();
        
        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 26);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);

        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DZona.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }
    /// <summary>
    /// Option 17 again, matching Consultar_Motivo_Fin_Periodo.
    /// </summary>
    public override List<Item> Consultar_FinPeriodo()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 17);

        SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
        
        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DZona.Consultar_TipoVia:" + ex.Message;
        return null;
      }
    }

    public override List<Banco> Consultar_Banco()
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, 0);
        SetCommandType(cmd, CommandType.StoredProcedure, pwr_Consultar_Banco);

        List<Banco> vClass = new List<Banco>();
        TExecuteReaderCmd<Banco>(cmd, TGenerate_Consultar_Banco_FromReader<Banco>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Lanmefen.Data.DMoneda.Consultar_Moneda:" + ex.Message;
        return null;
      }
    }
    /// <summary>
    /// Convert.ToString turns a DBNull column into an empty string, so a bank without a name, code,
    /// state or Sunat code gets "" in that field.
    /// </summary>
    private void TGenerate_Consultar_Banco_FromReader<T>(SqlDataReader returnData, ref List<Banco> vClass)
    {
      while (returnData.Read())
      {
        //Instanciar clase.
        Banco o_Banco = new Banco()
        {
          ID = ToNullInt32(returnData["ID"]),
          Descripcion = Convert.ToString(returnData["Ban_cNombre"]),
          Codigo = Convert.ToString(returnData["Ban_cCodigo"]),
          IEstado = Convert.ToString(returnData["Ban_cEstado"]),
          Codigo_Sunat = Convert.ToString(returnData["Ban_cCodSunat"])
        };
        vClass.Add(o_Banco);
      }
    }

    /// <summary>
    /// Searches cargo records for EmpresaId, sending the description, ID and code of oCargo as
    /// filters. oCargo must not be null, since its properties are read before the call; a null
    /// argument throws, and the catch returns null with Error set.
    /// </summary>
    public override List<Cargo> Consultar_Cargo(Cargo oCargo)
    {
      try
      {
        SqlCommand cmd = new SqlCommand();
        
        AddParamToSQLCmd(cmd, "@IdEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
        AddParamToSQLCmd(cmd, "@Dep_des", SqlDbType.VarChar, 150, ParameterDirection.Input, oCargo.Descripcion);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCargo.ID);
        // The code parameter is sized 5 and the description 150, matching the widths the procedure
        // declares for these filters.
        AddParamToSQLCmd(cmd, "@Car_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oCargo.Codigo);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_Cargo);
        
        List<Cargo> vClass = new List<Cargo>();
        TExecuteReaderCmd<Cargo>(cmd, TGenerate_Consultar_Cargo_FromReader<Cargo>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DCargo.Consultar_Cargo:" + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Generic filter: Campo names the field, valor its value and tipo a numeric mode, all passed
    /// with EmpresaId to Cargo_Filtrar. Rows become Item entries through
    /// TGenerate_Filtrar_FromReader instead of full Cargo objects.
    /// </summary>
    public override List<Item> Consultar_Cargo(string Campo, string valor, int tipo)
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@campo", SqlDbType.VarChar, 100, ParameterDirection.Input, Campo);
        AddParamToSQLCmd(cmd, "@valor", SqlDbType.VarChar, 100, ParameterDirection.Input, valor);
        AddParamToSQLCmd(cmd, "@tipo", SqlDbType.Int, 4, ParameterDirection.Input, tipo);
        AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);

        SetCommandType(cmd, CommandType.StoredProcedure, Cargo_Filtrar);

        List<Item> vClass = new List<Item>();
        TExecuteReaderCmd<Item>(cmd, TGenerate_Filtrar_FromReader<Item>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DCargo.Consultar_Cargo:" + ex.Message;
        return null;
      }
    }

    public override int Insertar_Cargo(Cargo oCargo)
    {
      int iReturnValue = 0;
      
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCargo.ID);
        AddParamToSQLCmd(cmd, "@Car_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oCargo.Codigo);
        AddParamToSQLCmd(cmd, "@Car_Descrip", SqlDbType.VarChar, 100, ParameterDirection.Input, oCargo.Descripcion);
        AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
        // Declared as Output, so after ExecuteNonQuery the parameter holds the value the procedure
        // assigned; the 0 passed here is only the initial value.
        AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_MantCargo);

        ExecuteNonQuery(cmd);

        // Read only after the command has run, because the output value is filled in during
        // execution.
        iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DCargo.Insertar_Cargo:" + ex.Message;
      }

      return iReturnValue;
    }

    public override int Actualizar_Cargo(Cargo oCargo)
    {
      int iReturnValue = 0;
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCargo.ID);
        AddParamToSQLCmd(cmd, "@Car_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oCargo.Codigo);
        AddParamToSQLCmd(cmd, "@Car_Descrip", SqlDbType.VarChar, 100, ParameterDirection.Input, oCargo.Descripcion);
        AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
        AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_MantCargo);

        ExecuteNonQuery(cmd);

        iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DCargo.Actualizar_Cargo:" + ex.Message;
      }

      return iReturnValue;
    }

    public override int Eliminar_Cargo(Cargo oCargo)
    {
      int iReturnValue = 0;
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCargo.ID);
        AddParamToSQLCmd(cmd, "@Car_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oCargo.Codigo);
        AddParamToSQLCmd(cmd, "@Car_Descrip", SqlDbType.VarChar, 100, ParameterDirection.Input, oCargo.Descripcion);
        AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
        AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_MantCargo);

        ExecuteNonQuery(cmd);

        iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DCargo.Eliminar_Cargo:" + ex.Message;
      }

      return iReturnValue;
    }

    /// <summary>
    /// Collapses rows by ID. Each row is searched for in the list with Find, and only the first row
    /// for an ID creates a Cargo, so later rows with a repeated ID are skipped. For rows (7,"A"),
    /// (7,"B"), (9,"C") the list ends with two items: 7 with "A" and 9 with "C". Find scans the
    /// list each time, so the work grows with rows times distinct IDs.
    /// </summary>
    private void TGenerate_Consultar_Cargo_FromReader<T>(SqlDataReader returnData, ref List<Cargo> vClass)
    {
      Cargo oCargo = null;

      while (returnData.Read())
      {
        oCargo = vClass.Find(p => p.ID == ToNullInt32(returnData["ID"]));

        if (oCargo == null)
        {
          oCargo = new Cargo();
          oCargo.ID = ToNullInt32(returnData["ID"]);
          oCargo.Descripcion = Convert.ToString(returnData["Car_Descrip"]);
          oCargo.Codigo = Convert.ToString(returnData["Car_Cod"]);
          vClass.Add(oCargo);
        }
      }
    }

    /// <summary>
    /// Queries comision rows for the year in Anio, the period code in oComision.Periodo and
    /// TipoEmpresaId. oComision and its Periodo must be non-null, or the catch returns null with
    /// Error set.
    /// </summary>
    public override List<Comision> Consultar_Comision(Comision oComision)
    {
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@Comi_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Anio);
        AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Periodo.Codigo);
        AddParamToSQLCmd(cmd, "@Id_TipoEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_Comision);

        List<Comision> vClass = new List<Comision>();
        TExecuteReaderCmd<Comision>(cmd, TGenerate_Consultar_Comision_FromReader<Comision>, ref vClass);
        return vClass;
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DComision.Consultar_Comision:" + ex.Message;
        return null;
      }
    }

    /// <summary>
    /// Builds one Comision per row without deduplication. A row whose ID is -1 gets a generated ID
    /// from a counter that starts at 100001 and advances on every row, not only on -1 rows, so
    /// generated IDs never repeat within one call. For rows with IDs 5, -1, -1 the results have IDs
    /// 5, 100002 and 100003.
    /// </summary>
    private void TGenerate_Consultar_Comision_FromReader<T>(SqlDataReader returnData, ref List<Comision> vClass)
    {
      Comision oComision = null;
      int number = 100001;

      while (returnData.Read())
      {
        oComision = new Comision();

        if (ToNullInt32(returnData[ "ID" ]) == -1)
        {
          oComision.ID = number;
        }
        else
        {
          oComision.ID = ToNullInt32(returnData[ "ID" ]);
        }

        oComision.Monto = ToNullDecimal(returnData["Comi_Monto"]);
        oComision.Tope = ToNullDecimal(returnData["Comi_Tope"]);
        // Writes into the existing oComision.Regimen instead of assigning a new object, so this
        // requires a freshly constructed Comision to already hold a non-null Regimen.
        oComision.Regimen.ID = ToNullInt32(returnData[ "Id_RegPensionario" ]);
        oComision.Regimen.DesCorto = Convert.ToString(returnData[ "Reg_DesCorto" ]);
        oComision.Flujo = ToNullDecimal(returnData["Comi_Montflu"]);
        oComision.Saldo = ToNullDecimal(returnData["Comi_MontAnu"]);
        oComision.Seguro = ToNullDecimal(returnData["Comi_Seguro"]);
        oComision.Aporte = ToNullDecimal(returnData["Comi_Aporte"]);

        // Advancing here, after the ID has been chosen, ties each generated ID to the row's
        // position in the result.
        number++;

        vClass.Add(oComision);
      }
    }

    public override int Insertar_Comision(Comision oComision)
    {
      int iReturnValue = 0;
      
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oComision.ID);
        // The decimal amounts are sent as SqlDbType.Float, the SQL float type.
        AddParamToSQLCmd(cmd, "@Monto", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Monto);
        AddParamToSQLCmd(cmd, "@Tope", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Tope);
        AddParamToSQLCmd(cmd, "@Id_RegPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Regimen.ID);
        AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Periodo.Codigo); 
        AddParamToSQLCmd(cmd, "@Comi_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Anio);
        AddParamToSQLCmd(cmd, "@Flujo", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Flujo);
        AddParamToSQLCmd(cmd, "@Saldo", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Saldo);
        AddParamToSQLCmd(cmd, "@Seguro", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Seguro);
        AddParamToSQLCmd(cmd, "@Aporte", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Aporte);
        AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_MatComision);

        ExecuteNonQuery(cmd);

        iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DComision.Insertar_Comision:" + ex.Message;
      }

      return iReturnValue;
    }

    public override int Actualizar_Comision(Comision oComision)
    {
      int iReturnValue = 0;
      try
      {
        SqlCommand cmd = new SqlCommand();

        AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
        AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oComision.ID);
        AddParamToSQLCmd(cmd, "@Monto", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Monto);
        AddParamToSQLCmd(cmd, "@Tope", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Tope);
        AddParamToSQLCmd(cmd, "@Id_RegPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Regimen.ID);
        AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Periodo.Codigo);
        AddParamToSQLCmd(cmd, "@Comi_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Anio);
        AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

        SetCommandType(cmd, CommandType.StoredProcedure, PR_MatComision);

        ExecuteNonQuery(cmd);

        iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
      }
      catch (Exception ex)
      {
        Error = "Configuracion.DComision.Actualizar_Comision:" + ex.Message;
      }

      return iReturnValue;
    } 
  }
}
