-- Schema Planilla: the declarations and exports. The AFP contributions of a payroll (monthly detail and
-- summary), of a year (AFP and EsSalud), the rows of the AFPnet file, and the rows of the PDT files of
-- the T-Registro and PLAME (workers' personal and labour data, periods, establishments, working hours,
-- dependants). No tables of their own: they read
-- - the payroll history of 007_Calculo.sql, Planilla.Planilla (a history named by @Tabla is the rows whose
--   Plani_Tabla holds that name; Plani_Tabla NULL is a calculation not yet sent) and Planilla.Periodo;
-- - the workers, their contracts, salaries and dependants (Planilla.Empleado, ContratoPersonal,
--   SueldoEmpleado, Derechohabiente, DireccionDerechohabiente), the pension schemes
--   (Planilla.RegimenPensionario: Id_TipoRegimen 2 is the private system, the AFPs), the attendance of
--   a period (Planilla.InformePlanilla), the company (Empresa.Empresa), its branches (Planilla.Sede) and
--   the shared catalogues (Empresa.Catalogo, Empresa.Ubigeo), whose ID is the official code the files
--   carry.
-- A worker's pension fund is its scheme now (Planilla.Empleado.Id_RegPensionario) and its CUSPP that of
-- its last contract. Dates are INT yyyymmdd; the exports give them as dd/mm/yyyy, the files' format.

-- The AFP contributions of the payroll in history @Tabla: one row per worker and month of a worker in
-- an AFP, of fund @Id_Regimen (0: every AFP), with the income, the mandatory contribution, the
-- insurance premium and the commission deducted, and their total.
CREATE PROCEDURE Planilla.PWR_Consultar_AFP_Mensual
    @Id_Empresa INT,
    @Tabla VARCHAR(50),
    @Id_Regimen INT
AS
BEGIN
    SELECT h.Plani_Anio, h.Plani_Mes, o.Perio_Descrip, r.ID AS Id_Regimen, r.Reg_DesCorto, h.Id_Empleado, h.Plani_CodEmple,
        h.Plani_NombresApellidos, e.Emple_Dni, k.Cont_Cuspp, h.Plani_TotalNetoIngreso, h.Plani_EgreAporteAfpMonto,
        h.Plani_EgreSeguroAfpMonto, h.Plani_EgreComisionAfpMonto, h.Plani_EgreAfpTotal
    FROM Planilla.Planilla h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    INNER JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    LEFT JOIN Planilla.Periodo o ON o.ID = h.Plani_Mes
    WHERE h.Plani_Tabla = @Tabla AND h.Id_Empresa = @Id_Empresa AND r.Id_TipoRegimen = 2
        AND (@Id_Regimen = 0 OR r.ID = @Id_Regimen)
    ORDER BY h.Plani_Anio, h.Plani_Mes, r.Reg_DesCorto, h.Plani_NombresApellidos, h.Id_Empleado;
END
GO

-- The same contributions added up by fund and month: how many workers, their income and each
-- deduction.
CREATE PROCEDURE Planilla.PWR_Consultar_AFP_Mensual_Resumen
    @Id_Empresa INT,
    @Tabla VARCHAR(50),
    @Id_Regimen INT
AS
BEGIN
    SELECT h.Plani_Anio, h.Plani_Mes, o.Perio_Descrip, r.ID AS Id_Regimen, r.Reg_Cod, r.Reg_DesCorto, COUNT(*) AS Trabajadores,
        SUM(h.Plani_TotalNetoIngreso) AS Plani_TotalNetoIngreso, SUM(h.Plani_EgreAporteAfpMonto) AS Plani_EgreAporteAfpMonto,
        SUM(h.Plani_EgreSeguroAfpMonto) AS Plani_EgreSeguroAfpMonto, SUM(h.Plani_EgreComisionAfpMonto) AS Plani_EgreComisionAfpMonto,
        SUM(h.Plani_EgreAfpTotal) AS Plani_EgreAfpTotal
    FROM Planilla.Planilla h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    INNER JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
    LEFT JOIN Planilla.Periodo o ON o.ID = h.Plani_Mes
    WHERE h.Plani_Tabla = @Tabla AND h.Id_Empresa = @Id_Empresa AND r.Id_TipoRegimen = 2
        AND (@Id_Regimen = 0 OR r.ID = @Id_Regimen)
    GROUP BY h.Plani_Anio, h.Plani_Mes, o.Perio_Descrip, r.ID, r.Reg_Cod, r.Reg_DesCorto
    ORDER BY h.Plani_Anio, h.Plani_Mes, r.Reg_DesCorto;
END
GO

-- The AFP deductions of year @Anio from every payroll sent to history: one row per worker in an AFP,
-- of fund @Id_Regimen (@Todos 1: every AFP), with the total of each month and of the year.
CREATE PROCEDURE Planilla.PWR_Consultar_AFP_Anual
    @Anio VARCHAR(4),
    @Id_Empresa INT,
    @Id_Regimen INT,
    @Todos INT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    SELECT r.ID AS Id_Regimen, r.Reg_DesCorto, e.ID AS Id_Empleado, e.Emple_Cod,
        CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, e.Emple_Dni, k.Cont_Cuspp,
        SUM(CASE WHEN h.Plani_Mes = 1 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Enero,
        SUM(CASE WHEN h.Plani_Mes = 2 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Febrero,
        SUM(CASE WHEN h.Plani_Mes = 3 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Marzo,
        SUM(CASE WHEN h.Plani_Mes = 4 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Abril,
        SUM(CASE WHEN h.Plani_Mes = 5 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Mayo,
        SUM(CASE WHEN h.Plani_Mes = 6 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Junio,
        SUM(CASE WHEN h.Plani_Mes = 7 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Julio,
        SUM(CASE WHEN h.Plani_Mes = 8 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Agosto,
        SUM(CASE WHEN h.Plani_Mes = 9 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Setiembre,
        SUM(CASE WHEN h.Plani_Mes = 10 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Octubre,
        SUM(CASE WHEN h.Plani_Mes = 11 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Noviembre,
        SUM(CASE WHEN h.Plani_Mes = 12 THEN h.Plani_EgreAfpTotal ELSE 0 END) AS Diciembre,
        SUM(h.Plani_EgreAfpTotal) AS Total
    FROM Planilla.Planilla h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    INNER JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    WHERE h.Plani_Tabla IS NOT NULL AND h.Id_Empresa = @Id_Empresa AND h.Plani_Anio = @Ejercicio AND r.Id_TipoRegimen = 2
        AND (@Todos = 1 OR r.ID = @Id_Regimen)
    GROUP BY r.ID, r.Reg_DesCorto, e.ID, e.Emple_Cod, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.Emple_Dni, k.Cont_Cuspp
    ORDER BY r.Reg_DesCorto, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- The employer's EsSalud contribution of year @Anio from every payroll sent to history: one row per
-- worker, with the total of each month and of the year.
CREATE PROCEDURE Planilla.PWR_Consultar_EsSalud_Anual
    @Anio VARCHAR(4),
    @Id_Empresa INT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    SELECT e.ID AS Id_Empleado, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres,
        e.Emple_Dni,
        SUM(CASE WHEN h.Plani_Mes = 1 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Enero,
        SUM(CASE WHEN h.Plani_Mes = 2 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Febrero,
        SUM(CASE WHEN h.Plani_Mes = 3 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Marzo,
        SUM(CASE WHEN h.Plani_Mes = 4 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Abril,
        SUM(CASE WHEN h.Plani_Mes = 5 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Mayo,
        SUM(CASE WHEN h.Plani_Mes = 6 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Junio,
        SUM(CASE WHEN h.Plani_Mes = 7 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Julio,
        SUM(CASE WHEN h.Plani_Mes = 8 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Agosto,
        SUM(CASE WHEN h.Plani_Mes = 9 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Setiembre,
        SUM(CASE WHEN h.Plani_Mes = 10 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Octubre,
        SUM(CASE WHEN h.Plani_Mes = 11 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Noviembre,
        SUM(CASE WHEN h.Plani_Mes = 12 THEN h.Plani_AporteEsSalud ELSE 0 END) AS Diciembre,
        SUM(h.Plani_AporteEsSalud) AS Total
    FROM Planilla.Planilla h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    WHERE h.Plani_Tabla IS NOT NULL AND h.Id_Empresa = @Id_Empresa AND h.Plani_Anio = @Ejercicio
    GROUP BY e.ID, e.Emple_Cod, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.Emple_Dni
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- The rows of the AFPnet file of the payroll in history @Table: one per line of a worker in an AFP,
-- of the workers listed in @Empleado (ids separated by commas; '' or '0': all), numbered in order.
-- - Id_TipoDocumento is AFPnet's code of the worker's document: 0 DNI (and any other), 1 carne de
--   extranjeria, 4 pasaporte; Cod_AFP is the fund's code (Reg_Cod).
-- - Total, the pay the contributions go on, is the line's income.
-- - RL: S while the worker had not left before the month; Inicio_RL and Fin_RL: S when the worker came
--   in or left in the month. Exeption_Aport: O (another reason) when there was no income, else blank.
-- - No voluntary contributions nor work of risk are kept: the three Aport_ columns are 0 and
--   Tipo_Rubro is N (normal).
CREATE PROCEDURE Planilla.PWR_Genear_AFP_Net
    @Id_Empresa INT,
    @Empleado VARCHAR(120),
    @Table VARCHAR(80)
AS
BEGIN
    SELECT ROW_NUMBER() OVER (ORDER BY h.Plani_Anio, h.Plani_Mes, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID) AS ID,
        ISNULL(k.Cont_Cuspp, '') AS Nro_CUSPP,
        CASE t.ID WHEN '04' THEN 1 WHEN '07' THEN 4 ELSE 0 END AS Id_TipoDocumento,
        e.Emple_Dni AS Nro_DNI, e.Emple_ApeMat AS Ap_Materno, e.Emple_ApePat AS Ap_Paterno, e.Emple_Nombres AS Nombres,
        h.Plani_TotalNetoIngreso AS Total, r.Reg_Cod AS Cod_AFP, h.Plani_EmpBasico,
        CASE WHEN ISNULL(e.Emple_FCese, 0) > 0 AND e.Emple_FCese / 100 < h.Plani_Anio * 100 + h.Plani_Mes THEN 'N' ELSE 'S' END AS RL,
        CASE WHEN e.Emple_FIngreso / 100 = h.Plani_Anio * 100 + h.Plani_Mes THEN 'S' ELSE 'N' END AS Inicio_RL,
        CASE WHEN e.Emple_FCese / 100 = h.Plani_Anio * 100 + h.Plani_Mes THEN 'S' ELSE 'N' END AS Fin_RL,
        CASE WHEN h.Plani_TotalNetoIngreso = 0 THEN 'O' ELSE '' END AS Exeption_Aport,
        0 AS Aport_V, 0 AS Aport_A_SinFP, 0 AS Aport_V_Emple, 'N' AS Tipo_Rubro
    FROM Planilla.Planilla h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    INNER JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    WHERE h.Plani_Tabla = @Table AND h.Id_Empresa = @Id_Empresa AND r.Id_TipoRegimen = 2
        AND (ISNULL(@Empleado, '') IN ('', '0') OR CONCAT(',', REPLACE(@Empleado, ' ', ''), ',') LIKE CONCAT('%,', e.ID, ',%'))
    ORDER BY h.Plani_Anio, h.Plani_Mes, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- T-Registro, personal data: one row per worker of the company still on the payroll, with the codes
-- of its document, country, sex, nationality, address and district (ubigeo).
CREATE PROCEDURE Planilla.PWR_Exportar_Empleado
    @Id_Empresa INT
AS
BEGIN
    SELECT e.ID AS Id_Empleado, t.ID AS Tipo_Documento, e.Emple_Dni AS Nro_Documento, p.ID AS Pais_Emisor,
        CASE WHEN ISNULL(e.Emple_FecNacim, 0) = 0 THEN '' ELSE CONCAT(SUBSTRING(CAST(e.Emple_FecNacim AS VARCHAR(8)), 7, 2), '/',
            SUBSTRING(CAST(e.Emple_FecNacim AS VARCHAR(8)), 5, 2), '/', SUBSTRING(CAST(e.Emple_FecNacim AS VARCHAR(8)), 1, 4)) END AS Fecha_Nacimiento,
        e.Emple_ApePat AS Ap_Paterno, e.Emple_ApeMat AS Ap_Materno, e.Emple_Nombres AS Nombres, s.ID AS Sexo, n.ID AS Nacionalidad,
        e.Emple_Tel AS Telefono, e.Emple_Email AS Email, v.ID AS Tipo_Via, e.Emple_NomVia AS Nombre_Via, e.Emple_Numero AS Numero,
        e.Emple_Interior AS Interior, z.ID AS Tipo_Zona, e.Emple_NomZona AS Nombre_Zona, e.Emple_Referencia AS Referencia,
        CONCAT(u.ubi_coddep, u.ubi_codprov, u.ubi_coddis) AS Ubigeo
    FROM Planilla.Empleado e
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo p ON p.Opcion = 3 AND p.Codigo = e.Id_Pais
    LEFT JOIN Empresa.Catalogo s ON s.Opcion = 10 AND s.Codigo = e.Id_Sexo
    LEFT JOIN Empresa.Catalogo n ON n.Opcion = 6 AND n.Codigo = e.Id_Nacionalidad
    LEFT JOIN Empresa.Catalogo v ON v.Opcion = 1 AND v.Codigo = e.Id_Via
    LEFT JOIN Empresa.Catalogo z ON z.Opcion = 2 AND z.Codigo = e.Id_Zona
    LEFT JOIN Empresa.Ubigeo u ON u.id = e.Id_Ubigeo
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- T-Registro, labour data: one row per worker of the company still on the payroll, with the codes of
-- its labour regime, education, occupation, contract type, periodicity, situation, special situation,
-- payment type and category, its CUSPP, whether it is in a union (1) and its basic pay (its latest
-- salary).
CREATE PROCEDURE [Planilla].[PWR_Exportar_Trabajador]
    @Id_Empresa INT
AS
BEGIN
    SELECT e.ID AS Id_Empleado, t.ID AS Tipo_Documento, e.Emple_Dni AS Nro_Documento, p.ID AS Pais_Emisor,
        rl.ID AS Regimen_Laboral, ed.ID AS Situacion_Educativa, oc.ID AS Ocupacion, ISNULL(k.Cont_Cuspp, '') AS Cuspp,
        tc.ID AS Tipo_Contrato, ISNULL(e.Emple_Sindicalizado, 0) AS Sindicalizado, pe.ID AS Periodicidad,
        ISNULL(su.Suel_Monto, 0) AS Remuneracion_Basica, si.ID AS Situacion, se.ID AS Situacion_Especial, tp.ID AS Tipo_Pago,
        ca.ID AS Categoria
    FROM Planilla.Empleado e
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    LEFT JOIN Planilla.SueldoEmpleado su ON su.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1 WHERE s1.Id_Empleado = e.ID)
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo p ON p.Opcion = 3 AND p.Codigo = e.Id_Pais
    LEFT JOIN Empresa.Catalogo rl ON rl.Opcion = 20 AND rl.Codigo = e.Id_RegimenLaboral
    LEFT JOIN Empresa.Catalogo ed ON ed.Opcion = 5 AND ed.Codigo = e.Id_NivelEducativo
    LEFT JOIN Empresa.Catalogo oc ON oc.Opcion = 18 AND oc.Codigo = e.Id_Ocupacion
    LEFT JOIN Empresa.Catalogo tc ON tc.Opcion = 14 AND tc.Codigo = e.Id_TipoContrato
    LEFT JOIN Empresa.Catalogo pe ON pe.Opcion = 15 AND pe.Codigo = e.Id_Periodicidad
    LEFT JOIN Empresa.Catalogo si ON si.Opcion = 13 AND si.Codigo = e.ID_Situacion
    LEFT JOIN Empresa.Catalogo se ON se.Opcion = 45 AND se.Codigo = e.Id_SituacionEspecial
    LEFT JOIN Empresa.Catalogo tp ON tp.Opcion = 43 AND tp.Codigo = e.Id_TipoPago
    LEFT JOIN Empresa.Catalogo ca ON ca.Opcion = 9 AND ca.Codigo = e.Id_Categoria
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- T-Registro, periods: for every contract of the company's workers (those who left too), four rows
-- (Tipo_Registro) with the contract's dates: 1 the period, with the code of the reason it ended;
-- 2 the worker type; 3 the health insurance regime, with the EPS; 4 the pension scheme. Categoria 1:
-- trabajador.
CREATE PROCEDURE Planilla.PWR_Exportar_Periodos
    @Id_Empresa INT
AS
BEGIN
    WITH Contrato AS (
        SELECT e.ID AS Id_Empleado, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, k.ID AS Id_Contrato, t.ID AS Tipo_Documento,
            e.Emple_Dni AS Nro_Documento, p.ID AS Pais_Emisor,
            CASE WHEN ISNULL(k.Cont_FecIng, 0) = 0 THEN '' ELSE CONCAT(SUBSTRING(CAST(k.Cont_FecIng AS VARCHAR(8)), 7, 2), '/',
                SUBSTRING(CAST(k.Cont_FecIng AS VARCHAR(8)), 5, 2), '/', SUBSTRING(CAST(k.Cont_FecIng AS VARCHAR(8)), 1, 4)) END AS Fecha_Inicio,
            CASE WHEN ISNULL(k.Cont_FecFin, 0) = 0 THEN '' ELSE CONCAT(SUBSTRING(CAST(k.Cont_FecFin AS VARCHAR(8)), 7, 2), '/',
                SUBSTRING(CAST(k.Cont_FecFin AS VARCHAR(8)), 5, 2), '/', SUBSTRING(CAST(k.Cont_FecFin AS VARCHAR(8)), 1, 4)) END AS Fecha_Fin,
            mf.ID AS Motivo_Fin, tt.ID AS Tipo_Trabajador, rs.ID AS Regimen_Salud, ep.ID AS Eps, rp.Reg_Cod AS Regimen_Pensionario
        FROM Planilla.ContratoPersonal k
        INNER JOIN Planilla.Empleado e ON e.ID = k.Id_Empleado
        LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
        LEFT JOIN Empresa.Catalogo p ON p.Opcion = 3 AND p.Codigo = e.Id_Pais
        LEFT JOIN Empresa.Catalogo mf ON mf.Opcion = 17 AND mf.Codigo = k.Id_MotivoFinPeriodo
        LEFT JOIN Empresa.Catalogo tt ON tt.Opcion = 8 AND tt.Codigo = k.Id_TipoTrabajador
        LEFT JOIN Empresa.Catalogo rs ON rs.Opcion = 46 AND rs.Codigo = k.Id_RegimenSalud
        LEFT JOIN Empresa.Catalogo ep ON ep.Opcion = 11 AND ep.Codigo = k.Id_Eps
        LEFT JOIN Planilla.RegimenPensionario rp ON rp.ID = k.Id_RegPensionario
        WHERE e.Id_Empresa = @Id_Empresa)
    SELECT x.Id_Empleado, x.Tipo_Documento, x.Nro_Documento, x.Pais_Emisor, '1' AS Categoria, x.Tipo_Registro, x.Fecha_Inicio,
        x.Fecha_Fin, x.Codigo, x.Eps
    FROM (SELECT c.*, 1 AS Tipo_Registro, c.Motivo_Fin AS Codigo FROM Contrato c
        UNION ALL SELECT c.*, 2, c.Tipo_Trabajador FROM Contrato c
        UNION ALL SELECT c.*, 3, c.Regimen_Salud FROM Contrato c
        UNION ALL SELECT c.*, 4, c.Regimen_Pensionario FROM Contrato c) x
    ORDER BY x.Emple_ApePat, x.Emple_ApeMat, x.Emple_Nombres, x.Id_Empleado, x.Id_Contrato, x.Tipo_Registro;
END
GO

-- T-Registro, establishments: the branch (its code) and the company's RUC of each worker of the
-- company still on the payroll that has a branch.
CREATE PROCEDURE Planilla.PWR_Exportar_Establecimientos
    @Id_Empresa INT
AS
BEGIN
    SELECT e.ID AS Id_Empleado, t.ID AS Tipo_Documento, e.Emple_Dni AS Nro_Documento, p.ID AS Pais_Emisor, m.Emp_Ruc AS Ruc,
        d.Sed_Codigo AS Codigo_Establecimiento
    FROM Planilla.Empleado e
    INNER JOIN Planilla.Sede d ON d.ID = e.Id_Sede
    LEFT JOIN Empresa.Empresa m ON m.ID = e.Id_Empresa
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo p ON p.Opcion = 3 AND p.Codigo = e.Id_Pais
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- PLAME, working hours: one row per worker and month (Periodo) of a year with attendance recorded,
-- the hours worked and the overtime (the three kinds) added up, each as hours and minutes.
CREATE PROCEDURE Planilla.PWR_Exportar_JornadaLaboral
    @Id_Empresa INT
AS
BEGIN
    SELECT j.Anio, j.Periodo, j.Id_Empleado, t.ID AS Tipo_Documento, e.Emple_Dni AS Nro_Documento,
        CAST(j.Horas AS INT) AS Horas_Ordinarias, CAST(ROUND((j.Horas - CAST(j.Horas AS INT)) * 60, 0) AS INT) AS Minutos_Ordinarios,
        CAST(j.Extras AS INT) AS Horas_Sobretiempo, CAST(ROUND((j.Extras - CAST(j.Extras AS INT)) * 60, 0) AS INT) AS Minutos_Sobretiempo
    FROM (SELECT i.Info_Anio AS Anio, i.Id_Periodo AS Periodo, i.Id_Empleado, SUM(i.Infor_NroHoraTra) AS Horas,
            SUM(i.HoraExtra1 + i.HoraExtra2 + i.HoraExtra3) AS Extras
        FROM Planilla.InformePlanilla i
        WHERE i.Id_Empresa = @Id_Empresa
        GROUP BY i.Info_Anio, i.Id_Periodo, i.Id_Empleado) j
    INNER JOIN Planilla.Empleado e ON e.ID = j.Id_Empleado
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    ORDER BY j.Anio, j.Periodo, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- T-Registro, dependants (altas): the active dependants (Dh_Estado '1') of company @Id_Empresa, each
-- with its worker's document, the codes of its document and issuing country (Id_Emisor holds the
-- country's catalogue key), sex, family tie and accrediting document, and its active address (the last
-- one).
CREATE PROCEDURE [Planilla].[PWR_Exportar_DatosDha]
    @Id_Empresa INT
AS
BEGIN
    SELECT h.ID AS Id_Derechohabiente, te.ID AS Tipo_Documento_Titular, e.Emple_Dni AS Nro_Documento_Titular,
        pe.ID AS Pais_Emisor_Titular, td.ID AS Tipo_Documento, h.Dh_NroDocumento AS Nro_Documento, pd.ID AS Pais_Emisor,
        CASE WHEN ISNULL(h.Dh_FechaNacimiento, 0) = 0 THEN '' ELSE CONCAT(SUBSTRING(CAST(h.Dh_FechaNacimiento AS VARCHAR(8)), 7, 2), '/',
            SUBSTRING(CAST(h.Dh_FechaNacimiento AS VARCHAR(8)), 5, 2), '/', SUBSTRING(CAST(h.Dh_FechaNacimiento AS VARCHAR(8)), 1, 4)) END AS Fecha_Nacimiento,
        h.Dh_Apellido_Paterno AS Ap_Paterno, h.Dh_Apellido_Materno AS Ap_Materno, h.Dh_Nombres AS Nombres, s.ID AS Sexo,
        v.ID AS Vinculo, a.ID AS Tipo_Documento_Vinculo, h.Dh_DocVinculo AS Nro_Documento_Vinculo, l.ID AS Larga_Distancia,
        h.Dh_NroTelefono AS Telefono, h.Dh_Email AS Email, vi.ID AS Tipo_Via, d.Dir_NombreVia AS Nombre_Via, d.Dir_Depart AS Departamento,
        d.Dir_Int AS Interior, d.Dir_Mz AS Manzana, d.Dir_Lte AS Lote, d.Dir_Km AS Kilometro, d.Dir_Block AS Block, d.Dir_Etpa AS Etapa,
        zo.ID AS Tipo_Zona, d.Dir_NombreZona AS Nombre_Zona, d.Dir_Ref AS Referencia,
        CONCAT(u.ubi_coddep, u.ubi_codprov, u.ubi_coddis) AS Ubigeo
    FROM Planilla.Derechohabiente h
    INNER JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    LEFT JOIN Planilla.DireccionDerechohabiente d ON d.ID = (SELECT MAX(d1.ID) FROM Planilla.DireccionDerechohabiente d1
        WHERE d1.Id_Derechohabiente = h.ID AND d1.Dir_Activo = '1')
    LEFT JOIN Empresa.Catalogo te ON te.Opcion = 7 AND te.Codigo = e.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo pe ON pe.Opcion = 3 AND pe.Codigo = e.Id_Pais
    LEFT JOIN Empresa.Catalogo td ON td.Opcion = 7 AND td.Codigo = h.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo pd ON pd.Opcion = 3 AND pd.Codigo = CAST(h.Id_Emisor AS INT)
    LEFT JOIN Empresa.Catalogo s ON s.Opcion = 10 AND s.Codigo = h.Id_Sexo
    LEFT JOIN Empresa.Catalogo a ON a.Opcion = 22 AND a.Codigo = h.Id_AcreditaVinculo
    LEFT JOIN Empresa.Catalogo v ON v.Opcion = 21 AND v.Codigo = a.Filtro
    LEFT JOIN Empresa.Catalogo l ON l.Opcion = 23 AND l.Codigo = h.Id_LargaDistancia
    LEFT JOIN Empresa.Catalogo vi ON vi.Opcion = 1 AND vi.Codigo = d.Id_Via
    LEFT JOIN Empresa.Catalogo zo ON zo.Opcion = 2 AND zo.Codigo = d.Id_Zona
    LEFT JOIN Empresa.Ubigeo u ON u.id = d.Id_Ubigeo
    WHERE h.Id_Empresa = @Id_Empresa AND h.Dh_Estado = '1'
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID, h.ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('009_Declaraciones.sql');
GO
