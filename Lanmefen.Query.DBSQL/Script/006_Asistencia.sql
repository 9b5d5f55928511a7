-- Schema Asistencia: the time clocks of each company, the clock files loaded from them and their
-- punches (temporary rows), the schedule types with their working hours, and the non-working days.
-- Schema Planilla: the workers' clock-in and clock-out records, the attendance summary of a payroll
-- period (InformePlanilla) and the fortnight advances.
-- Dates are yyyymmdd, stored as INT. The Mant procedures switch on @Opcion: 1 insert, 2 update,
-- 3 delete; @ReturnValue gives the row's id, or 0 when there was no such row.
-- The workers (Planilla.Empleado), their salaries (Planilla.SueldoEmpleado) and branches
-- (Planilla.Sede) come from other scripts; a worker's salary is the latest one recorded.

-- Time clocks of a company. Codigo is the id with three digits.
CREATE TABLE Asistencia.Reloj (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Reloj_Nombre VARCHAR(80) NOT NULL,
    Reloj_Ruta VARCHAR(120) NULL,
    Id_Empresa INT NOT NULL
);
GO

CREATE PROCEDURE Asistencia.PWR_Mant_Relojes
    @Opcion INT,
    @ID INT,
    @Id_Empresa INT,
    @Reloj_Nombre VARCHAR(80),
    @Reloj_Ruta VARCHAR(120),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Asistencia.Reloj (Reloj_Nombre, Reloj_Ruta, Id_Empresa) VALUES (@Reloj_Nombre, @Reloj_Ruta, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Asistencia.Reloj SET Reloj_Nombre = @Reloj_Nombre, Reloj_Ruta = @Reloj_Ruta WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Asistencia.Reloj WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Asistencia.PWR_Consultar_Relojes
    @Id_Empresa INT
AS
BEGIN
    SELECT Reloj_Nombre, Reloj_Ruta, CASE WHEN ID < 10 THEN CONCAT('00', ID) WHEN ID < 100 THEN CONCAT('0', ID) ELSE CONCAT('', ID) END AS Codigo, ID
    FROM Asistencia.Reloj WHERE Id_Empresa = @Id_Empresa ORDER BY ID;
END
GO

-- Schedule types of a company; their working hours are the rows of Asistencia.Horarios.
CREATE TABLE Asistencia.TipoHorario (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Tip_Descripcion VARCHAR(120) NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

-- Deleting a type deletes its working hours.
CREATE PROCEDURE Asistencia.PWR_Mant_TipoHorario
    @Opcion INT,
    @ID INT,
    @Id_Empresa INT,
    @Tip_Descripcion VARCHAR(120),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Asistencia.TipoHorario (Tip_Descripcion, Id_Empresa) VALUES (@Tip_Descripcion, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Asistencia.TipoHorario SET Tip_Descripcion = @Tip_Descripcion WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3 AND EXISTS (SELECT 1 FROM Asistencia.TipoHorario WHERE ID = @ID AND Id_Empresa = @Id_Empresa)
    BEGIN
        DELETE FROM Asistencia.Horarios WHERE Id_Tipo_Horario = @ID;
        DELETE FROM Asistencia.TipoHorario WHERE ID = @ID;
        SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Asistencia.PWR_Consultar_TipoHorario
    @Id_Empresa INT
AS
BEGIN
    SELECT Tip_Descripcion, CASE WHEN ID < 10 THEN CONCAT('00', ID) WHEN ID < 100 THEN CONCAT('0', ID) ELSE CONCAT('', ID) END AS Codigo, ID
    FROM Asistencia.TipoHorario WHERE Id_Empresa = @Id_Empresa ORDER BY ID;
END
GO

-- The working hours of one day of a schedule type. Hor_Orden is the day of the week, 1 Monday to
-- 7 Sunday. Times are HH:MM; a worker who clocks in after Hor_Tardanza (or after Hor_Entrada when
-- there is none) is late.
CREATE TABLE Asistencia.Horarios (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Tipo_Horario INT NOT NULL,
    Hor_Dia VARCHAR(20) NOT NULL,
    Hor_Orden INT NOT NULL,
    Hor_Entrada VARCHAR(7) NULL,
    Hor_Salida VARCHAR(7) NULL,
    Hor_Entrada_R VARCHAR(7) NULL,
    Hor_Salida_R VARCHAR(7) NULL,
    Hor_Tardanza VARCHAR(7) NULL,
    Hor_Falta VARCHAR(7) NULL
);
GO

-- @Id 0 adds the day's hours, otherwise changes the row @Id; the row count reaches the caller.
CREATE PROCEDURE Asistencia.PWR_Insertar_Horarios
    @Id INT,
    @Dia VARCHAR(20),
    @Orden INT,
    @Entrada VARCHAR(7),
    @Salida VARCHAR(7),
    @Entrada_R VARCHAR(7),
    @Salida_R VARCHAR(7),
    @Id_Tipo_Horario INT,
    @Hor_Tardanza VARCHAR(7),
    @Hor_Falta VARCHAR(7)
AS
BEGIN
    IF @Id = 0
        INSERT INTO Asistencia.Horarios (Id_Tipo_Horario, Hor_Dia, Hor_Orden, Hor_Entrada, Hor_Salida, Hor_Entrada_R, Hor_Salida_R, Hor_Tardanza, Hor_Falta)
        VALUES (@Id_Tipo_Horario, @Dia, @Orden, @Entrada, @Salida, @Entrada_R, @Salida_R, @Hor_Tardanza, @Hor_Falta);
    ELSE
        UPDATE Asistencia.Horarios SET Hor_Dia = @Dia, Hor_Orden = @Orden, Hor_Entrada = @Entrada, Hor_Salida = @Salida,
            Hor_Entrada_R = @Entrada_R, Hor_Salida_R = @Salida_R, Hor_Tardanza = @Hor_Tardanza, Hor_Falta = @Hor_Falta
        WHERE ID = @Id;
END
GO

CREATE PROCEDURE Asistencia.PWR_Consultar_Horarios
    @Id_Tipo_Horario INT
AS
BEGIN
    SELECT Hor_Dia, Hor_Entrada, Hor_Entrada_R, Hor_Salida, Hor_Salida_R, Hor_Orden, ID, Hor_Tardanza, Hor_Falta
    FROM Asistencia.Horarios WHERE Id_Tipo_Horario = @Id_Tipo_Horario ORDER BY Hor_Orden, ID;
END
GO

-- Non-working days of a company.
CREATE TABLE Asistencia.Dias_No_Laborables (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Dia_Descripcion VARCHAR(120) NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

CREATE PROCEDURE Asistencia.PWR_Mant_Dias_No_Laborables
    @Opcion INT,
    @ID INT,
    @Id_Empresa INT,
    @Tip_Descripcion VARCHAR(120),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Asistencia.Dias_No_Laborables (Dia_Descripcion, Id_Empresa) VALUES (@Tip_Descripcion, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Asistencia.Dias_No_Laborables SET Dia_Descripcion = @Tip_Descripcion WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Asistencia.Dias_No_Laborables WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Asistencia.PWR_Consultar_Dias_No_Laborables
    @Id_Empresa INT
AS
BEGIN
    SELECT CASE WHEN ID < 10 THEN CONCAT('00', ID) WHEN ID < 100 THEN CONCAT('0', ID) ELSE CONCAT('', ID) END AS Codigo, ID, Dia_Descripcion
    FROM Asistencia.Dias_No_Laborables WHERE Id_Empresa = @Id_Empresa ORDER BY ID;
END
GO

-- Files loaded from a time clock, with the dates they cover and the day they were processed.
CREATE TABLE Asistencia.Archivo_Reloj (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Reloj INT NOT NULL,
    Id_Usuario INT NULL,
    Arc_FechaInicial INT NULL,
    Arc_FechaFinal INT NULL,
    Arc_FechaProceso INT NULL
);
GO

CREATE PROCEDURE Asistencia.PWR_Mant_Archivos_Reloj
    @Opcion INT,
    @ID INT,
    @Id_Reloj INT,
    @Id_Usuario INT,
    @Arc_Fecha_Inicial VARCHAR(10),
    @Arc_FechaFinal VARCHAR(10),
    @Arc_Fecha_Proceso VARCHAR(10),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Asistencia.Archivo_Reloj (Id_Reloj, Id_Usuario, Arc_FechaInicial, Arc_FechaFinal, Arc_FechaProceso)
        VALUES (@Id_Reloj, @Id_Usuario, CAST(@Arc_Fecha_Inicial AS INT), CAST(@Arc_FechaFinal AS INT), CAST(@Arc_Fecha_Proceso AS INT));
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Asistencia.Archivo_Reloj SET Id_Reloj = @Id_Reloj, Id_Usuario = @Id_Usuario, Arc_FechaInicial = CAST(@Arc_Fecha_Inicial AS INT),
            Arc_FechaFinal = CAST(@Arc_FechaFinal AS INT), Arc_FechaProceso = CAST(@Arc_Fecha_Proceso AS INT)
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Asistencia.Archivo_Reloj WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- The files of the company's clocks.
CREATE PROCEDURE Asistencia.PWR_Consultar_Archivos_Reloj
    @Id_Empresa INT
AS
BEGIN
    SELECT CASE WHEN a.ID < 10 THEN CONCAT('00', a.ID) WHEN a.ID < 100 THEN CONCAT('0', a.ID) ELSE CONCAT('', a.ID) END AS Codigo,
        a.ID, a.Arc_FechaInicial, a.Arc_FechaFinal, a.Id_Reloj, r.Reloj_Nombre
    FROM Asistencia.Archivo_Reloj a INNER JOIN Asistencia.Reloj r ON r.ID = a.Id_Reloj
    WHERE r.Id_Empresa = @Id_Empresa
    ORDER BY a.ID;
END
GO

-- The punches read from a clock file (Id_Archivo_Reloj, sent as @Id_Reloj) while it is loaded.
CREATE TABLE Asistencia.Temporal_Reloj (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Archivo_Reloj INT NOT NULL,
    Id_Usuario INT NULL,
    TMP_Numero_Doc INT NULL,
    TMP_Fecha_Mar INT NULL,
    TMP_Hora_Mar VARCHAR(10) NULL,
    TMP_Tipo_Reg INT NULL,
    TMP_Estado INT NULL,
    TMP_Des_Estado VARCHAR(110) NULL,
    TMP_Orden INT NULL,
    TMP_Observacion VARCHAR(110) NULL,
    Id_Empleado INT NULL
);
GO

CREATE PROCEDURE Asistencia.PWR_Mant_Temporal_Reloj
    @Id_Reloj INT,
    @Id_Usuario INT,
    @TMP_Numero_Doc INT,
    @TMP_Fecha_Mar INT,
    @TMP_Hora_Mar VARCHAR(10),
    @TMP_Tipo_Reg INT,
    @TMP_Estado INT,
    @TMP_Des_Estado VARCHAR(110),
    @TMP_Orden INT,
    @TMP_Observacion VARCHAR(110),
    @Id_Empleado INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Asistencia.Temporal_Reloj (Id_Archivo_Reloj, Id_Usuario, TMP_Numero_Doc, TMP_Fecha_Mar, TMP_Hora_Mar, TMP_Tipo_Reg,
        TMP_Estado, TMP_Des_Estado, TMP_Orden, TMP_Observacion, Id_Empleado)
    VALUES (@Id_Reloj, @Id_Usuario, @TMP_Numero_Doc, @TMP_Fecha_Mar, @TMP_Hora_Mar, @TMP_Tipo_Reg,
        @TMP_Estado, @TMP_Des_Estado, @TMP_Orden, @TMP_Observacion, @Id_Empleado);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

-- Removes the punches of one file; the row count reaches the caller.
CREATE PROCEDURE Asistencia.PWR_Eliminar_Archivo_Temporal
    @Id_Archivo_Temporal INT
AS
BEGIN
    DELETE FROM Asistencia.Temporal_Reloj WHERE Id_Archivo_Reloj = @Id_Archivo_Temporal;
END
GO

-- A worker's clock-in and clock-out of one day (Mar_Fecha), with the month and year the caller
-- counts it in.
CREATE TABLE Planilla.Marcacion (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empresa INT NOT NULL,
    Id_Empleado INT NOT NULL,
    Mar_Fecha INT NOT NULL,
    Mar_Mes INT NOT NULL,
    Mar_Anio INT NOT NULL,
    Mar_HoraIngreso VARCHAR(10) NOT NULL,
    Mar_HoraSalida VARCHAR(10) NULL,
    Id_Archivo_Reloj INT NULL,
    Id_Usuario INT NULL
);
GO

-- One clock-in a day: a second one is refused. @Mensaje tells which.
CREATE PROCEDURE Planilla.PWR_Ingreso_Hora_Trabajador
    @Id_Empresa INT,
    @Id_Empleado INT,
    @Fecha INT,
    @Hora VARCHAR(10),
    @Mes INT,
    @Anio VARCHAR(4),
    @Id_Reloj INT,
    @Id_Usuario INT,
    @Mensaje VARCHAR(500) OUTPUT
AS
BEGIN
    IF EXISTS (SELECT 1 FROM Planilla.Marcacion WHERE Id_Empresa = @Id_Empresa AND Id_Empleado = @Id_Empleado AND Mar_Fecha = @Fecha)
        SET @Mensaje = 'EL TRABAJADOR YA TIENE UN INGRESO EN ESA FECHA';
    ELSE
    BEGIN
        INSERT INTO Planilla.Marcacion (Id_Empresa, Id_Empleado, Mar_Fecha, Mar_Mes, Mar_Anio, Mar_HoraIngreso, Id_Archivo_Reloj, Id_Usuario)
        VALUES (@Id_Empresa, @Id_Empleado, @Fecha, @Mes, CAST(@Anio AS INT), @Hora, @Id_Reloj, @Id_Usuario);
        SET @Mensaje = CONCAT('INGRESO REGISTRADO A LAS ', @Hora);
    END
END
GO

-- The clock-out goes on that day's clock-in, once. @Mensaje tells what was done.
CREATE PROCEDURE Planilla.PWR_Salida_Hora_Trabajador
    @Id_Empresa INT,
    @Id_Empleado INT,
    @Fecha INT,
    @Hora VARCHAR(10),
    @Mes INT,
    @Anio VARCHAR(4),
    @Id_Reloj INT,
    @Id_Usuario INT,
    @Mensaje VARCHAR(500) OUTPUT
AS
BEGIN
    DECLARE @Id INT = 0;
    DECLARE @Salida VARCHAR(10);
    SELECT @Id = ID, @Salida = Mar_HoraSalida FROM Planilla.Marcacion
    WHERE Id_Empresa = @Id_Empresa AND Id_Empleado = @Id_Empleado AND Mar_Fecha = @Fecha;
    IF @Id = 0
        SET @Mensaje = 'EL TRABAJADOR NO TIENE UN INGRESO EN ESA FECHA';
    ELSE IF @Salida IS NOT NULL
        SET @Mensaje = 'EL TRABAJADOR YA TIENE UNA SALIDA EN ESA FECHA';
    ELSE
    BEGIN
        UPDATE Planilla.Marcacion SET Mar_HoraSalida = @Hora WHERE ID = @Id;
        SET @Mensaje = CONCAT('SALIDA REGISTRADA A LAS ', @Hora);
    END
END
GO

-- Days with a clock-in of each worker (by document number) in one month.
CREATE PROCEDURE Planilla.PWR_USP_Importar_Marcaciones
    @asis_iAnio INT,
    @asis_iMes INT
AS
BEGIN
    SELECT e.Emple_Dni AS empl_vDocumento, m.Mar_Anio AS asis_iAnio, m.Mar_Mes AS asis_iMes, COUNT(DISTINCT m.Mar_Fecha) AS asis_iDias
    FROM Planilla.Marcacion m INNER JOIN Planilla.Empleado e ON e.ID = m.Id_Empleado
    WHERE m.Mar_Anio = @asis_iAnio AND m.Mar_Mes = @asis_iMes
    GROUP BY e.ID, e.Emple_Dni, m.Mar_Anio, m.Mar_Mes
    ORDER BY e.Emple_Dni;
END
GO

-- The late clock-ins of the company's workers between two dates, against the hours of their
-- schedule type for that day of the week. @Empleados lists worker ids separated by commas; empty
-- means every worker. The day of the week comes from the date's day number (1 Monday to 7 Sunday).
CREATE PROCEDURE Asistencia.PWR_Reporte_Tardanza
    @Fecha_Ini INT,
    @Fecha_Fin INT,
    @Empleados VARCHAR(MAX),
    @Id_Empresa INT
AS
BEGIN
    WITH Fechas AS (
        SELECT m.Id_Empleado, m.Mar_Fecha, m.Mar_HoraIngreso, m.Mar_Fecha / 10000 AS A, (m.Mar_Fecha / 100) % 100 AS M, m.Mar_Fecha % 100 AS D
        FROM Planilla.Marcacion m
        WHERE m.Id_Empresa = @Id_Empresa AND m.Mar_Fecha BETWEEN @Fecha_Ini AND @Fecha_Fin
    ), Dias AS (
        SELECT f.Id_Empleado, f.Mar_Fecha, f.Mar_HoraIngreso,
            (f.D + (153 * (f.M + 12 * ((14 - f.M) / 12) - 3) + 2) / 5 + 365 * (f.A + 4800 - (14 - f.M) / 12)
             + (f.A + 4800 - (14 - f.M) / 12) / 4 - (f.A + 4800 - (14 - f.M) / 12) / 100 + (f.A + 4800 - (14 - f.M) / 12) / 400 - 32045) % 7 + 1 AS Dia
        FROM Fechas f
    ), Minutos AS (
        SELECT d.Id_Empleado, d.Mar_Fecha, d.Mar_HoraIngreso, h.Hor_Entrada,
            CAST(SUBSTRING(d.Mar_HoraIngreso, 1, 2) AS INT) * 60 + CAST(SUBSTRING(d.Mar_HoraIngreso, 4, 2) AS INT) AS Ingreso,
            CAST(SUBSTRING(h.Hor_Entrada, 1, 2) AS INT) * 60 + CAST(SUBSTRING(h.Hor_Entrada, 4, 2) AS INT) AS Entrada,
            CAST(SUBSTRING(ISNULL(NULLIF(h.Hor_Tardanza, ''), h.Hor_Entrada), 1, 2) AS INT) * 60
             + CAST(SUBSTRING(ISNULL(NULLIF(h.Hor_Tardanza, ''), h.Hor_Entrada), 4, 2) AS INT) AS Tolerancia
        FROM Dias d
        INNER JOIN Planilla.Empleado e ON e.ID = d.Id_Empleado
        INNER JOIN Asistencia.Horarios h ON h.Id_Tipo_Horario = e.Id_TipoHorario AND h.Hor_Orden = d.Dia
    )
    SELECT e.ID AS Id_Empleado, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre,
        CONCAT(SUBSTRING(CAST(x.Mar_Fecha AS VARCHAR(8)), 7, 2), '/', SUBSTRING(CAST(x.Mar_Fecha AS VARCHAR(8)), 5, 2), '/',
            SUBSTRING(CAST(x.Mar_Fecha AS VARCHAR(8)), 1, 4)) AS Fecha,
        x.Hor_Entrada, x.Mar_HoraIngreso AS Hora_Ingreso, x.Ingreso - x.Entrada AS Minutos_Tardanza
    FROM Minutos x INNER JOIN Planilla.Empleado e ON e.ID = x.Id_Empleado
    WHERE x.Ingreso > x.Tolerancia
      AND (ISNULL(@Empleados, '') = '' OR CONCAT(',', REPLACE(@Empleados, ' ', ''), ',') LIKE CONCAT('%,', e.ID, ',%'))
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, x.Mar_Fecha;
END
GO

-- Attendance of a worker in one payroll period: the period (Id_Periodo, Info_Anio), its
-- periodicity and week (0 outside weekly payrolls), days, hours, lateness and overtime.
CREATE TABLE Planilla.InformePlanilla (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empresa INT NOT NULL,
    Id_Empleado INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Id_Periodicidad INT NOT NULL,
    Info_Anio INT NOT NULL,
    Info_NroSemana INT NOT NULL,
    Info_FRegistro INT NULL,
    Info_FIni INT NULL,
    Info_FFin INT NULL,
    Info_DiasLab DECIMAL(6,2) NOT NULL,
    Info_diasTra DECIMAL(6,2) NOT NULL,
    Info_DiasFalta DECIMAL(6,2) NOT NULL,
    Info_MinuTar INT NOT NULL,
    Info_Hors_Per INT NOT NULL,
    Infor_NroHoraTra DECIMAL(8,2) NOT NULL,
    Info_ImporteHoraTra DECIMAL(12,2) NOT NULL,
    HoraExtra1 DECIMAL(8,2) NOT NULL,
    HoraExtra2 DECIMAL(8,2) NOT NULL,
    HoraExtra3 DECIMAL(8,2) NOT NULL
);
GO

-- The update changes the row @Id of the company; both options take the worker's id in @Id_Empleado.
CREATE PROCEDURE Planilla.PWR_InformePlanilla_Mant
    @Opcion INT,
    @Id INT,
    @Info_FRegistro VARCHAR(8),
    @Info_FIni VARCHAR(8),
    @Info_FFin VARCHAR(8),
    @Info_diasTra FLOAT,
    @Info_MinuTar INT,
    @Info_Hors_Per INT,
    @Info_Anio VARCHAR(4),
    @Info_NroSemana INT,
    @Infor_NroHoraTra FLOAT,
    @Info_ImporteHoraTra FLOAT,
    @Info_DiasFalta FLOAT,
    @Id_Empleado VARCHAR(15),
    @Id_Periodo INT,
    @Id_Periodicidad INT,
    @HoraExtra_1 FLOAT,
    @HoraExtra_2 FLOAT,
    @HoraExtra_3 FLOAT,
    @Id_Empresa INT,
    @Info_DiasLab FLOAT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.InformePlanilla (Id_Empresa, Id_Empleado, Id_Periodo, Id_Periodicidad, Info_Anio, Info_NroSemana, Info_FRegistro,
            Info_FIni, Info_FFin, Info_DiasLab, Info_diasTra, Info_DiasFalta, Info_MinuTar, Info_Hors_Per, Infor_NroHoraTra,
            Info_ImporteHoraTra, HoraExtra1, HoraExtra2, HoraExtra3)
        VALUES (@Id_Empresa, CAST(@Id_Empleado AS INT), @Id_Periodo, @Id_Periodicidad, CAST(@Info_Anio AS INT), @Info_NroSemana,
            CAST(@Info_FRegistro AS INT), CAST(@Info_FIni AS INT), CAST(@Info_FFin AS INT), @Info_DiasLab, @Info_diasTra, @Info_DiasFalta,
            @Info_MinuTar, @Info_Hors_Per, @Infor_NroHoraTra, @Info_ImporteHoraTra, @HoraExtra_1, @HoraExtra_2, @HoraExtra_3);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.InformePlanilla SET Id_Empleado = CAST(@Id_Empleado AS INT), Id_Periodo = @Id_Periodo, Id_Periodicidad = @Id_Periodicidad, Info_Anio = CAST(@Info_Anio AS INT),
            Info_NroSemana = @Info_NroSemana, Info_FRegistro = CAST(@Info_FRegistro AS INT), Info_FIni = CAST(@Info_FIni AS INT),
            Info_FFin = CAST(@Info_FFin AS INT), Info_DiasLab = @Info_DiasLab, Info_diasTra = @Info_diasTra, Info_DiasFalta = @Info_DiasFalta,
            Info_MinuTar = @Info_MinuTar, Info_Hors_Per = @Info_Hors_Per, Infor_NroHoraTra = @Infor_NroHoraTra,
            Info_ImporteHoraTra = @Info_ImporteHoraTra, HoraExtra1 = @HoraExtra_1, HoraExtra2 = @HoraExtra_2, HoraExtra3 = @HoraExtra_3
        WHERE ID = @Id AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @Id;
    END
END
GO

-- The company's workers of a category (0: all) and periodicity (0: all) employed at some time
-- between the dates, each with its attendance of the period: ID 0 and Estado 0 when it has none
-- yet, else the row's ID and Estado 1.
CREATE PROCEDURE Planilla.PWR_ConstrolAsistencia
    @Id_Empresa INT = 0,
    @Id_Periodo INT = 0,
    @Anio INT = 0,
    @Id_Categoria INT = 0,
    @Id_Periodicidad INT = 0,
    @FechaInicio VARCHAR(8) = '',
    @FechaFin VARCHAR(8) = '',
    @NroSemana INT = 0
AS
BEGIN
    DECLARE @Inicio INT = CAST(@FechaInicio AS INT);
    DECLARE @Fin INT = CAST(@FechaFin AS INT);
    SELECT ISNULL(s.Suel_Monto, 0) AS Suel_Monto, ISNULL(i.ID, 0) AS ID, e.ID AS Id_Empleado, e.Emple_Cod,
        CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre,
        ISNULL(i.Info_DiasLab, 0) AS Info_DiasLab, ISNULL(i.Info_diasTra, 0) AS Info_diasTra, ISNULL(i.Info_DiasFalta, 0) AS Info_DiasFalta,
        ISNULL(i.Info_Hors_Per, 0) AS Info_Hors_Per, ISNULL(i.Info_MinuTar, 0) AS Info_MinuTar,
        ISNULL(i.Info_ImporteHoraTra, 0) AS Info_ImporteHoraTra, ISNULL(i.Infor_NroHoraTra, 0) AS Infor_NroHoraTra,
        CASE WHEN i.ID IS NULL THEN 0 ELSE 1 END AS Estado,
        ISNULL(i.HoraExtra1, 0) AS HoraExtra1, ISNULL(i.HoraExtra2, 0) AS HoraExtra2, ISNULL(i.HoraExtra3, 0) AS HoraExtra3,
        ISNULL(i.Info_NroSemana, @NroSemana) AS Info_NroSemana
    FROM Planilla.Empleado e
    LEFT JOIN Planilla.SueldoEmpleado s ON s.ID = (SELECT MAX(x.ID) FROM Planilla.SueldoEmpleado x WHERE x.Id_Empleado = e.ID)
    LEFT JOIN Planilla.InformePlanilla i ON i.Id_Empleado = e.ID AND i.Id_Empresa = e.Id_Empresa AND i.Id_Periodo = @Id_Periodo
        AND i.Info_Anio = @Anio AND (@Id_Periodicidad = 0 OR i.Id_Periodicidad = @Id_Periodicidad) AND i.Info_NroSemana = @NroSemana
    WHERE e.Id_Empresa = @Id_Empresa
      AND (@Id_Categoria = 0 OR e.Id_Categoria = @Id_Categoria)
      AND (@Id_Periodicidad = 0 OR e.Id_Periodicidad = @Id_Periodicidad)
      AND ISNULL(e.Emple_FIngreso, 0) <= @Fin
      AND (ISNULL(e.Emple_FCese, 0) = 0 OR e.Emple_FCese >= @Inicio)
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- Advances paid to a worker in one month (Id_Periodo) of a year, by type (catalogue 26 of
-- Empresa.sp_ConsultarTablas: 1 fortnight advance).
CREATE TABLE Planilla.AdelantoQuincena (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empleado INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Adel_Anio INT NOT NULL,
    Id_TipoAdelanto INT NOT NULL,
    Adel_Monto DECIMAL(12,2) NOT NULL,
    Adel_Fecha INT NULL,
    Adel_Descrip VARCHAR(150) NULL
);
GO

-- The data layer sends the worker's id both in @Id and in @Id_Empleado, so the update changes the
-- worker's advance of that type, month and year, and returns the worker's id.
CREATE PROCEDURE Planilla.PWR_AdelantoQuincena_Mat
    @Opcion INT,
    @Id INT,
    @Adel_Monto FLOAT,
    @Adel_Año VARCHAR(4),
    @Adel_Fecha VARCHAR(8),
    @Adel_Descrip VARCHAR(150),
    @Id_Empleado INT,
    @Id_TipoAdelanto INT,
    @Id_Periodo INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.AdelantoQuincena (Id_Empleado, Id_Periodo, Adel_Anio, Id_TipoAdelanto, Adel_Monto, Adel_Fecha, Adel_Descrip)
        VALUES (@Id_Empleado, @Id_Periodo, CAST(@Adel_Año AS INT), @Id_TipoAdelanto, @Adel_Monto, CAST(@Adel_Fecha AS INT), @Adel_Descrip);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.AdelantoQuincena SET Adel_Monto = @Adel_Monto, Adel_Fecha = CAST(@Adel_Fecha AS INT), Adel_Descrip = @Adel_Descrip
        WHERE Id_Empleado = @Id_Empleado AND Id_Periodo = @Id_Periodo AND Adel_Anio = CAST(@Adel_Año AS INT) AND Id_TipoAdelanto = @Id_TipoAdelanto;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @Id;
    END
END
GO

-- The company's active workers of a category (0: all) with their advance of type @Id_Tipo in the
-- month: ID is the worker's id; Estado 1 when the advance is recorded, else 0 with amount 0.
CREATE PROCEDURE Planilla.PWR_ConstrolAdelantos
    @Id_Empresa INT,
    @Id_Periodo INT,
    @Anio INT,
    @Id_Tipo INT,
    @Id_Categoria INT
AS
BEGIN
    SELECT e.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre,
        ISNULL(s.Suel_Monto, 0) AS Suel_Monto, ISNULL(d.Sed_Descripcion, '') AS Sed_Descripcion,
        ISNULL(a.Adel_Monto, 0) AS Adel_Monto, a.Adel_Fecha, CASE WHEN a.ID IS NULL THEN 0 ELSE 1 END AS Estado
    FROM Planilla.Empleado e
    LEFT JOIN Planilla.SueldoEmpleado s ON s.ID = (SELECT MAX(x.ID) FROM Planilla.SueldoEmpleado x WHERE x.Id_Empleado = e.ID)
    LEFT JOIN Planilla.Sede d ON d.ID = e.Id_Sede
    LEFT JOIN Planilla.AdelantoQuincena a ON a.Id_Empleado = e.ID AND a.Id_Periodo = @Id_Periodo AND a.Adel_Anio = @Anio
        AND a.Id_TipoAdelanto = @Id_Tipo
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0 AND (@Id_Categoria = 0 OR e.Id_Categoria = @Id_Categoria)
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('006_Asistencia.sql');
GO
