-- Schema Planilla: the workers of each company, their contracts, salaries and terminations, and their
-- dependants (derechohabientes) with their addresses.
-- Dates travel as INT yyyymmdd. The flags that the data layer sends as BIT are kept as INT 0/1,
-- because it reads them back through ToNullInt32. The catalogue descriptions come from the shared
-- catalogues (Empresa.Catalogo: 7 tipo de documento, 9 categoria, 14 tipo de contrato, 21 vinculo
-- familiar, 22 documento que acredita el vinculo), places from Empresa.Ubigeo, branches from
-- Planilla.Sede, positions and departments from Planilla.Cargo and Planilla.Departamento.

-- A worker. Id_BancoPago is the bank of the pay (@CodBancoRem) and Id_BancoCTS the bank of the CTS
-- (@CodBancoCts). Emple_HaberBasico is the basic pay, recomputed from the stored salaries by
-- PWR_Actualizar_HaberBasico.
CREATE TABLE Planilla.Empleado (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Emple_Cod VARCHAR(10) NULL,
    Emple_Nombres VARCHAR(100) NULL,
    Emple_ApePat VARCHAR(25) NULL,
    Emple_ApeMat VARCHAR(25) NULL,
    Emple_Dir VARCHAR(100) NULL,
    Emple_Cel VARCHAR(10) NULL,
    Emple_Tel VARCHAR(10) NULL,
    Emple_Dni VARCHAR(12) NULL,
    Emple_Email VARCHAR(50) NULL,
    Emple_Obs VARCHAR(255) NULL,
    Emple_FecNacim INT NULL,
    Emple_LibEssalud VARCHAR(10) NULL,
    Emple_CtaCts VARCHAR(10) NULL,
    Id_BancoPago INT NULL,
    Id_BancoCTS INT NULL,
    Emple_NroCta VARCHAR(10) NULL,
    Emple_CuentaContable VARCHAR(10) NULL,
    Emple_FIniVacaciones INT NULL,
    Emple_FFinVacaciones INT NULL,
    Emple_FCese INT NULL,
    Emple_FIngreso INT NULL,
    Emple_NCtarem VARCHAR(15) NULL,
    Id_SituacionEspecial INT NULL,
    Emple_Autogenerado INT NULL,
    Emple_NroTarjeta VARCHAR(15) NULL,
    Emple_AfectSeguroAFP INT NULL,
    Emple_FecIngPensionario INT NULL,
    Emple_SueldoFijo INT NULL,
    Emple_Liquidado INT NULL,
    Id_Cargo INT NULL,
    ID_Situacion INT NULL,
    Id_TipoDocumento INT NULL,
    Id_Via INT NULL,
    Id_Zona INT NULL,
    Id_Ubigeo INT NULL,
    Id_EstadoCivil INT NULL,
    Id_NivelEducativo INT NULL,
    Id_Nacionalidad INT NULL,
    Id_ModalidadFormativa INT NULL,
    Id_Departamento INT NULL,
    Id_Categoria INT NULL,
    Id_Turno INT NULL,
    Id_Sede INT NULL,
    Id_TipoPago INT NULL,
    Id_Empresa INT NOT NULL,
    Id_Ocupacion INT NULL,
    Id_CentroCosto INT NULL,
    Id_Sexo INT NULL,
    Id_Moneda INT NULL,
    Emple_Cesado INT NOT NULL,
    Emple_AfiliadoEPS INT NULL,
    Emple_AfiliaTuPension INT NULL,
    Id_Pais INT NULL,
    Id_Periodicidad INT NULL,
    Id_TipoContrato INT NULL,
    Id_Attachment INT NULL,
    Emple_Comision INT NULL,
    Emple_Reloj INT NULL,
    Id_TipoHorario INT NULL,
    Emple_Refrigerio INT NULL,
    Id_Reloj INT NULL,
    Emple_NomVia VARCHAR(120) NULL,
    Emple_Numero VARCHAR(10) NULL,
    Emple_Interior VARCHAR(10) NULL,
    Emple_NomZona VARCHAR(120) NULL,
    Emple_Referencia VARCHAR(200) NULL,
    Emple_EstadoPlanilla INT NULL,
    Id_RegPensionario INT NULL,
    Id_RegimenAseguramiento INT NULL,
    Id_RegimenLaboral INT NULL,
    Emple_Sindicalizado INT NULL,
    Emple_HaberBasico DECIMAL(12,2) NULL
);
GO

-- The contracts of a worker. Cont_Estado 1: in force on the day PWR_Actualizar_Estado_Contrato runs.
CREATE TABLE Planilla.ContratoPersonal (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Cont_NroContrato INT NULL,
    Cont_FecIng INT NULL,
    Cont_FecFin INT NULL,
    Cont_NroMeses INT NULL,
    Id_Empleado INT NOT NULL,
    Cont_Estado INT NULL,
    Id_MotivoFinPeriodo INT NULL,
    Id_TipoTrabajador INT NULL,
    Id_RegimenSalud INT NULL,
    Id_Eps INT NULL,
    Id_RegPensionario INT NULL,
    Cont_Cuspp VARCHAR(80) NULL
);
GO

-- The salaries of a worker, one row from each raise (Suel_FechaAumento) on.
CREATE TABLE Planilla.SueldoEmpleado (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empleado INT NOT NULL,
    Suel_Monto DECIMAL(12,2) NOT NULL,
    Suel_HorasLey INT NULL,
    Suel_MontoXHora DECIMAL(12,2) NULL,
    Suel_MontoDia DECIMAL(12,2) NULL,
    Suel_FechaAumento INT NULL,
    Suel_Anio VARCHAR(4) NULL,
    Id_Periodo INT NULL,
    Suel_NroSemana INT NULL
);
GO

-- The terminations of a worker: when the worker came in, left, and why.
CREATE TABLE Planilla.Cesados (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Ces_FIngreso INT NULL,
    Ces_FCese INT NULL,
    Ces_Motivo VARCHAR(500) NULL,
    Id_Empleado INT NOT NULL
);
GO

-- A worker's dependants. Dh_Estado holds the Sistemas.Estado code ('1' activo, '0' de baja) and
-- Id_MotivoBaja the reason of the baja (catalogue 24).
CREATE TABLE Planilla.Derechohabiente (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Dh_NroDocumento VARCHAR(15) NULL,
    Dh_Apellido_Paterno VARCHAR(25) NULL,
    Dh_Apellido_Materno VARCHAR(25) NULL,
    Dh_Nombres VARCHAR(30) NULL,
    Dh_FechaNacimiento INT NULL,
    Id_TipoDocumento INT NULL,
    Id_AcreditaVinculo INT NULL,
    Id_Empleado INT NOT NULL,
    Id_Emisor VARCHAR(15) NULL,
    Id_Sexo INT NULL,
    Dh_DocVinculo VARCHAR(15) NULL,
    Dh_NroTelefono VARCHAR(15) NULL,
    Id_LargaDistancia INT NULL,
    Dh_Email VARCHAR(50) NULL,
    Dh_Estado VARCHAR(2) NULL,
    Id_MotivoBaja VARCHAR(5) NULL,
    Id_Empresa INT NOT NULL
);
GO

-- The addresses of a dependant. Id_Ubigeo is the district's Empresa.Ubigeo id.
CREATE TABLE Planilla.DireccionDerechohabiente (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Derechohabiente INT NOT NULL,
    Id_Via INT NULL,
    Dir_NombreVia VARCHAR(80) NULL,
    Dir_Depart VARCHAR(5) NULL,
    Dir_Int VARCHAR(5) NULL,
    Dir_Mz VARCHAR(5) NULL,
    Dir_Lte VARCHAR(5) NULL,
    Dir_Km VARCHAR(5) NULL,
    Dir_Block VARCHAR(5) NULL,
    Dir_Etpa VARCHAR(5) NULL,
    Id_Zona INT NULL,
    Dir_NombreZona VARCHAR(80) NULL,
    Dir_Ref VARCHAR(150) NULL,
    Id_Ubigeo INT NULL,
    Dir_Activo VARCHAR(2) NULL
);
GO

-- @Opcion 1 adds a worker of @Id_Empresa and returns its ID; 2 updates the worker @ID of @Id_Empresa,
-- 3 sets whether the worker @ID has left (Emple_Cesado), 4 deletes it and 5 links its photo
-- (@Id_Attachment): these return @ID, or 0 when there was no such worker. Options 3, 4 and 5 are sent
-- with only the parameters they use.
CREATE PROCEDURE Planilla.PWR_Empleado_Mat
    @Opcion INT,
    @ID INT,
    @Emple_Cod VARCHAR(10) = NULL,
    @Emple_Nombres VARCHAR(100) = NULL,
    @Emple_ApePat VARCHAR(25) = NULL,
    @Emple_ApeMat VARCHAR(25) = NULL,
    @Emple_Dir VARCHAR(100) = NULL,
    @Emple_Cel VARCHAR(10) = NULL,
    @Emple_Tel VARCHAR(10) = NULL,
    @Emple_Dni VARCHAR(12) = NULL,
    @Emple_Email VARCHAR(50) = NULL,
    @Emple_Obs VARCHAR(255) = NULL,
    @Emple_FecNacim INT = NULL,
    @Emple_LibEssalud VARCHAR(10) = NULL,
    @Emple_CtaCts VARCHAR(10) = NULL,
    @CodBancoRem INT = NULL,
    @CodBancoCts INT = NULL,
    @Emple_NroCta VARCHAR(10) = NULL,
    @Emple_CuentaContable VARCHAR(10) = NULL,
    @Emple_FIniVacaciones INT = NULL,
    @Emple_FFinVacaciones INT = NULL,
    @Emple_FCese INT = NULL,
    @Emple_FIngreso INT = NULL,
    @Emple_NCtarem VARCHAR(15) = NULL,
    @Id_SituacionEspecial INT = NULL,
    @Emple_Autogenerado BIT = NULL,
    @Emple_NroTarjeta VARCHAR(15) = NULL,
    @Emple_AfectSeguroAFP BIT = NULL,
    @Emple_FecIngPensionario INT = NULL,
    @Emple_SueldoFijo BIT = NULL,
    @Emple_Liquidado BIT = NULL,
    @Id_Cargo INT = NULL,
    @ID_Situacion INT = NULL,
    @Id_TipoDocumento INT = NULL,
    @Id_Via INT = NULL,
    @Id_Zona INT = NULL,
    @Id_Ubigeo INT = NULL,
    @Id_EstadoCivil INT = NULL,
    @Id_NivelEducativo INT = NULL,
    @Id_Nacionalidad INT = NULL,
    @Id_ModalidadFormativa INT = NULL,
    @Id_Departamento INT = NULL,
    @Id_Categoria INT = NULL,
    @Id_Turno INT = NULL,
    @Id_Sede INT = NULL,
    @Id_TipoPago INT = NULL,
    @Id_Empresa INT = NULL,
    @Id_Ocupacion INT = NULL,
    @Id_CentroCosto INT = NULL,
    @Id_Sexo INT = NULL,
    @Id_Moneda INT = NULL,
    @Emple_Cesado BIT = NULL,
    @Emple_AfiliadoEPS SMALLINT = NULL,
    @Emple_AfiliaTuPension SMALLINT = NULL,
    @Id_Pais SMALLINT = NULL,
    @Id_Periodicidad SMALLINT = NULL,
    @Id_TipoContrato SMALLINT = NULL,
    @Id_Attachment BIGINT = NULL,
    @Emple_Comision SMALLINT = NULL,
    @Emple_Reloj SMALLINT = NULL,
    @Id_TipoHorario SMALLINT = NULL,
    @Emple_Refrigerio SMALLINT = NULL,
    @Id_Reloj SMALLINT = NULL,
    @Emple_Domiciliado SMALLINT = NULL,
    @Emple_NomVia VARCHAR(120) = NULL,
    @Emple_Numero VARCHAR(10) = NULL,
    @Emple_Interior VARCHAR(10) = NULL,
    @Emple_NomZona VARCHAR(120) = NULL,
    @Emple_Referencia VARCHAR(200) = NULL,
    @Emple_EstadoPlanilla INT = NULL,
    @Emple_Licencia VARCHAR(80) = NULL,
    @Id_RegimenPensionario INT = NULL,
    @Id_RegimenAseguramiento INT = NULL,
    @Id_RegimenLaboral INT = NULL,
    @Emple_Sindicalizado SMALLINT = NULL,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Empleado (Emple_Cod, Emple_Nombres, Emple_ApePat, Emple_ApeMat, Emple_Dir, Emple_Cel, Emple_Tel,
            Emple_Dni, Emple_Email, Emple_Obs, Emple_FecNacim, Emple_LibEssalud, Emple_CtaCts, Id_BancoPago, Id_BancoCTS,
            Emple_NroCta, Emple_CuentaContable, Emple_FIniVacaciones, Emple_FFinVacaciones, Emple_FCese, Emple_FIngreso,
            Emple_NCtarem, Id_SituacionEspecial, Emple_Autogenerado, Emple_NroTarjeta, Emple_AfectSeguroAFP,
            Emple_FecIngPensionario, Emple_SueldoFijo, Emple_Liquidado, Id_Cargo, ID_Situacion, Id_TipoDocumento, Id_Via,
            Id_Zona, Id_Ubigeo, Id_EstadoCivil, Id_NivelEducativo, Id_Nacionalidad, Id_ModalidadFormativa, Id_Departamento,
            Id_Categoria, Id_Turno, Id_Sede, Id_TipoPago, Id_Empresa, Id_Ocupacion, Id_CentroCosto, Id_Sexo, Id_Moneda,
            Emple_Cesado, Emple_AfiliadoEPS, Emple_AfiliaTuPension, Id_Pais, Id_Periodicidad, Id_TipoContrato, Id_Attachment,
            Emple_Comision, Emple_Reloj, Id_TipoHorario, Emple_Refrigerio, Id_Reloj, Emple_NomVia, Emple_Numero,
            Emple_Interior, Emple_NomZona, Emple_Referencia, Emple_EstadoPlanilla, Id_RegPensionario,
            Id_RegimenAseguramiento, Id_RegimenLaboral, Emple_Sindicalizado, Emple_HaberBasico)
        VALUES (@Emple_Cod, @Emple_Nombres, @Emple_ApePat, @Emple_ApeMat, @Emple_Dir, @Emple_Cel, @Emple_Tel,
            @Emple_Dni, @Emple_Email, @Emple_Obs, @Emple_FecNacim, @Emple_LibEssalud, @Emple_CtaCts, @CodBancoRem, @CodBancoCts,
            @Emple_NroCta, @Emple_CuentaContable, @Emple_FIniVacaciones, @Emple_FFinVacaciones, @Emple_FCese, @Emple_FIngreso,
            @Emple_NCtarem, @Id_SituacionEspecial, @Emple_Autogenerado, @Emple_NroTarjeta, @Emple_AfectSeguroAFP,
            @Emple_FecIngPensionario, @Emple_SueldoFijo, @Emple_Liquidado, @Id_Cargo, @ID_Situacion, @Id_TipoDocumento, @Id_Via,
            @Id_Zona, @Id_Ubigeo, @Id_EstadoCivil, @Id_NivelEducativo, @Id_Nacionalidad, @Id_ModalidadFormativa, @Id_Departamento,
            @Id_Categoria, @Id_Turno, @Id_Sede, @Id_TipoPago, @Id_Empresa, @Id_Ocupacion, @Id_CentroCosto, @Id_Sexo, @Id_Moneda,
            ISNULL(@Emple_Cesado, 0), @Emple_AfiliadoEPS, @Emple_AfiliaTuPension, @Id_Pais, @Id_Periodicidad, @Id_TipoContrato,
            @Id_Attachment, @Emple_Comision, @Emple_Reloj, @Id_TipoHorario, @Emple_Refrigerio, @Id_Reloj, @Emple_NomVia,
            @Emple_Numero, @Emple_Interior, @Emple_NomZona, @Emple_Referencia, @Emple_EstadoPlanilla, @Id_RegimenPensionario,
            @Id_RegimenAseguramiento, @Id_RegimenLaboral, @Emple_Sindicalizado, 0);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Empleado SET Emple_Cod = @Emple_Cod, Emple_Nombres = @Emple_Nombres, Emple_ApePat = @Emple_ApePat,
            Emple_ApeMat = @Emple_ApeMat, Emple_Dir = @Emple_Dir, Emple_Cel = @Emple_Cel, Emple_Tel = @Emple_Tel,
            Emple_Dni = @Emple_Dni, Emple_Email = @Emple_Email, Emple_Obs = @Emple_Obs, Emple_FecNacim = @Emple_FecNacim,
            Emple_LibEssalud = @Emple_LibEssalud, Emple_CtaCts = @Emple_CtaCts, Id_BancoPago = @CodBancoRem,
            Id_BancoCTS = @CodBancoCts, Emple_NroCta = @Emple_NroCta, Emple_CuentaContable = @Emple_CuentaContable,
            Emple_FIniVacaciones = @Emple_FIniVacaciones, Emple_FFinVacaciones = @Emple_FFinVacaciones,
            Emple_FCese = @Emple_FCese, Emple_FIngreso = @Emple_FIngreso, Emple_NCtarem = @Emple_NCtarem,
            Id_SituacionEspecial = @Id_SituacionEspecial, Emple_Autogenerado = @Emple_Autogenerado,
            Emple_NroTarjeta = @Emple_NroTarjeta, Emple_AfectSeguroAFP = @Emple_AfectSeguroAFP,
            Emple_FecIngPensionario = @Emple_FecIngPensionario, Emple_SueldoFijo = @Emple_SueldoFijo,
            Emple_Liquidado = @Emple_Liquidado, Id_Cargo = @Id_Cargo, ID_Situacion = @ID_Situacion,
            Id_TipoDocumento = @Id_TipoDocumento, Id_Via = @Id_Via, Id_Zona = @Id_Zona, Id_Ubigeo = @Id_Ubigeo,
            Id_EstadoCivil = @Id_EstadoCivil, Id_NivelEducativo = @Id_NivelEducativo, Id_Nacionalidad = @Id_Nacionalidad,
            Id_ModalidadFormativa = @Id_ModalidadFormativa, Id_Departamento = @Id_Departamento, Id_Categoria = @Id_Categoria,
            Id_Turno = @Id_Turno, Id_Sede = @Id_Sede, Id_TipoPago = @Id_TipoPago, Id_Ocupacion = @Id_Ocupacion,
            Id_CentroCosto = @Id_CentroCosto, Id_Sexo = @Id_Sexo, Id_Moneda = @Id_Moneda,
            Emple_Cesado = ISNULL(@Emple_Cesado, 0), Emple_AfiliadoEPS = @Emple_AfiliadoEPS,
            Emple_AfiliaTuPension = @Emple_AfiliaTuPension, Id_Pais = @Id_Pais, Id_Periodicidad = @Id_Periodicidad,
            Id_TipoContrato = @Id_TipoContrato, Id_Attachment = @Id_Attachment, Emple_Comision = @Emple_Comision,
            Emple_Reloj = @Emple_Reloj, Id_TipoHorario = @Id_TipoHorario, Emple_Refrigerio = @Emple_Refrigerio,
            Id_Reloj = @Id_Reloj, Emple_NomVia = @Emple_NomVia, Emple_Numero = @Emple_Numero,
            Emple_Interior = @Emple_Interior, Emple_NomZona = @Emple_NomZona, Emple_Referencia = @Emple_Referencia,
            Emple_EstadoPlanilla = @Emple_EstadoPlanilla, Id_RegPensionario = @Id_RegimenPensionario,
            Id_RegimenAseguramiento = @Id_RegimenAseguramiento, Id_RegimenLaboral = @Id_RegimenLaboral,
            Emple_Sindicalizado = @Emple_Sindicalizado
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 3
    BEGIN
        UPDATE Planilla.Empleado SET Emple_Cesado = ISNULL(@Emple_Cesado, 0) WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 4
    BEGIN
        DELETE FROM Planilla.Empleado WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 5
    BEGIN
        UPDATE Planilla.Empleado SET Id_Attachment = @Id_Attachment WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- The rows of the company's workers whose code (@Opcion 1) or document number (@Opcion 2) is @campo.
CREATE PROCEDURE Planilla.PRW_ValidarEmpleado
    @Opcion INT,
    @campo VARCHAR(100),
    @Id_Empresa INT
AS
BEGIN
    SELECT CONCAT(Emple_ApePat, ' ', Emple_ApeMat, ', ', Emple_Nombres) AS Nombres
    FROM Planilla.Empleado
    WHERE Id_Empresa = @Id_Empresa AND ((@Opcion = 1 AND Emple_Cod = @campo) OR (@Opcion = 2 AND Emple_Dni = @campo));
END
GO

-- The ID of the company's worker with that document number, or 0.
CREATE PROCEDURE Planilla.PWR_Consultar_Empleado_DNI
    @Emple_DNI VARCHAR(10),
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    SELECT @ReturnValue = ID FROM Planilla.Empleado WHERE Emple_Dni = @Emple_DNI AND Id_Empresa = @Id_Empresa;
END
GO

-- The company's workers whose surnames and names hold the given parts ('' matches every worker), with
-- whether each has left (CesadoId) and been paid off (LiquidadoId), and its category.
CREATE PROCEDURE Planilla.PRW_Consultar_Empleado
    @Id_Empresa INT,
    @Emple_ApePat VARCHAR(20),
    @Emple_ApeMat VARCHAR(20),
    @Emple_Nombres VARCHAR(30)
AS
BEGIN
    SELECT e.ID, e.Emple_Cod, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.Emple_Dir, e.Emple_Dni, e.Emple_FIngreso,
        e.Emple_FecNacim, e.Emple_Cesado AS CesadoId, CASE WHEN e.Emple_Cesado = 1 THEN 'SI' ELSE 'NO' END AS Nombre_Cesado,
        ISNULL(e.Emple_Liquidado, 0) AS LiquidadoId, CASE WHEN e.Emple_Liquidado = 1 THEN 'SI' ELSE 'NO' END AS Nombre_liquidado,
        e.Id_Categoria, c.Nombre AS Cat_Descrip, e.Id_Sede, e.Emple_Reloj
    FROM Planilla.Empleado e
    LEFT JOIN Empresa.Catalogo c ON c.Opcion = 9 AND c.Codigo = e.Id_Categoria
    WHERE e.Id_Empresa = @Id_Empresa
        AND ISNULL(e.Emple_ApePat, '') LIKE CONCAT('%', @Emple_ApePat, '%')
        AND ISNULL(e.Emple_ApeMat, '') LIKE CONCAT('%', @Emple_ApeMat, '%')
        AND ISNULL(e.Emple_Nombres, '') LIKE CONCAT('%', @Emple_Nombres, '%')
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- The same search among the workers who have left.
CREATE PROCEDURE Planilla.PRW_Consultar_Empleado_Cesado
    @Id_Empresa INT,
    @Emple_ApePat VARCHAR(20),
    @Emple_ApeMat VARCHAR(20),
    @Emple_Nombres VARCHAR(30)
AS
BEGIN
    SELECT e.ID, e.Emple_Cod, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.Emple_Dir, e.Emple_Dni, e.Emple_FIngreso,
        e.Emple_FecNacim, e.Emple_Cesado AS CesadoId, 'SI' AS Nombre_Cesado,
        ISNULL(e.Emple_Liquidado, 0) AS LiquidadoId, CASE WHEN e.Emple_Liquidado = 1 THEN 'SI' ELSE 'NO' END AS Nombre_liquidado,
        e.Id_Categoria, c.Nombre AS Cat_Descrip, e.Id_Sede, e.Emple_Reloj
    FROM Planilla.Empleado e
    LEFT JOIN Empresa.Catalogo c ON c.Opcion = 9 AND c.Codigo = e.Id_Categoria
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 1
        AND ISNULL(e.Emple_ApePat, '') LIKE CONCAT('%', @Emple_ApePat, '%')
        AND ISNULL(e.Emple_ApeMat, '') LIKE CONCAT('%', @Emple_ApeMat, '%')
        AND ISNULL(e.Emple_Nombres, '') LIKE CONCAT('%', @Emple_Nombres, '%')
    ORDER BY e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.ID;
END
GO

-- One worker. Its worker type, EPS, end-of-period reason and CUSPP are those of its last contract;
-- id_departamento and id_provincia are the Empresa.Ubigeo ids of the department and province of its
-- district, Id_Departamento its department in the company.
CREATE PROCEDURE Planilla.PRW_Consultar_EmpleadoId
    @IdEmpleado INT
AS
BEGIN
    SELECT e.ID, e.Emple_Cod, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres, e.Emple_Dir, e.Emple_Cel, e.Emple_Tel,
        e.Emple_Dni, e.Emple_Email, e.Emple_Obs, e.Emple_FecNacim, e.Emple_LibEssalud, e.Emple_CtaCts, e.Id_BancoPago,
        e.Id_BancoCTS, e.Emple_NroCta, e.Emple_CuentaContable, e.Emple_FCese, e.Id_Attachment, e.Emple_FIngreso,
        e.Emple_NCtarem, e.Emple_Autogenerado, e.Id_SituacionEspecial, e.Id_RegimenLaboral, e.Emple_NroTarjeta,
        e.Emple_AfectSeguroAFP, e.Emple_FecIngPensionario, e.Emple_SueldoFijo, e.Emple_Liquidado, e.Id_Cargo,
        e.ID_Situacion, k.Id_Eps AS Id_EPS, e.Emple_EstadoPlanilla AS Emple_ActivoPlanilla, k.Cont_Cuspp,
        e.Id_TipoDocumento, t.Nombre AS TipoDoc_Des, e.Id_Via, e.Id_Zona, e.Id_Ubigeo, d.id AS id_departamento,
        p.id AS id_provincia, e.Id_EstadoCivil, k.Id_TipoTrabajador, e.Id_NivelEducativo, e.Id_Nacionalidad,
        e.Id_ModalidadFormativa, e.Id_Departamento, e.Id_Categoria, e.Id_Turno, e.Id_Sede, e.Id_TipoPago, e.Id_Ocupacion,
        e.Id_RegPensionario, e.Id_CentroCosto, e.Id_Sexo, e.Id_Moneda, e.Emple_Cesado, e.Id_Pais, e.Emple_AfiliaTuPension,
        e.Emple_AfiliadoEPS, e.Id_TipoContrato, e.Id_Periodicidad, k.Id_MotivoFinPeriodo, e.Emple_Comision, e.Emple_Reloj,
        e.Emple_Refrigerio, e.Id_TipoHorario, e.Id_Reloj, e.Emple_NomVia, e.Emple_NomZona, e.Emple_Numero,
        e.Emple_Interior, e.Emple_Referencia
    FROM Planilla.Empleado e
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(x.ID) FROM Planilla.ContratoPersonal x WHERE x.Id_Empleado = e.ID)
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = e.Id_TipoDocumento
    LEFT JOIN Empresa.Ubigeo u ON u.id = e.Id_Ubigeo
    LEFT JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    LEFT JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    WHERE e.ID = @IdEmpleado;
END
GO

-- @Id 0 adds a contract to the worker and returns its ID.
CREATE PROCEDURE Planilla.PWR_ContratoPersonal_Mat
    @Id INT,
    @Cont_NroContrato INT,
    @Cont_FecIng INT,
    @Cont_FecFin INT,
    @Cont_NroMeses FLOAT,
    @Id_Empleado INT,
    @Cont_Estado SMALLINT,
    @Id_MotivoFinPeriodo INT,
    @Id_TipoTrabajador INT,
    @Id_RegimenSalud INT,
    @Id_Eps INT,
    @Id_RegPensionario INT,
    @Cont_Cuspp VARCHAR(80),
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Planilla.ContratoPersonal (Cont_NroContrato, Cont_FecIng, Cont_FecFin, Cont_NroMeses, Id_Empleado, Cont_Estado,
        Id_MotivoFinPeriodo, Id_TipoTrabajador, Id_RegimenSalud, Id_Eps, Id_RegPensionario, Cont_Cuspp)
    VALUES (@Cont_NroContrato, @Cont_FecIng, @Cont_FecFin, @Cont_NroMeses, @Id_Empleado, @Cont_Estado,
        @Id_MotivoFinPeriodo, @Id_TipoTrabajador, @Id_RegimenSalud, @Id_Eps, @Id_RegPensionario, @Cont_Cuspp);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE Planilla.PWR_Consultar_ContratoPersonal
    @IdEmpleado INT
AS
BEGIN
    SELECT ID, Cont_NroContrato, Cont_FecIng, Cont_FecFin, Cont_NroMeses, Id_Empleado, Cont_Estado, Id_MotivoFinPeriodo,
        Id_TipoTrabajador, Id_RegimenSalud, Id_Eps, Id_RegPensionario, Cont_Cuspp
    FROM Planilla.ContratoPersonal WHERE Id_Empleado = @IdEmpleado
    ORDER BY Cont_FecIng, ID;
END
GO

CREATE PROCEDURE Planilla.PWR_Eliminar_Contrato
    @Id_Empleado INT
AS
BEGIN
    DELETE FROM Planilla.ContratoPersonal WHERE Id_Empleado = @Id_Empleado;
END
GO

-- Each contract of the worker is in force (1) when it has begun and not ended by today, else 0.
CREATE PROCEDURE Planilla.PWR_Actualizar_Estado_Contrato
    @Id_Empleado INT
AS
BEGIN
    DECLARE @Hoy INT = YEAR(GETDATE()) * 10000 + MONTH(GETDATE()) * 100 + DAY(GETDATE());
    UPDATE Planilla.ContratoPersonal
    SET Cont_Estado = CASE WHEN Cont_FecIng <= @Hoy AND (Cont_FecFin IS NULL OR Cont_FecFin >= @Hoy) THEN 1 ELSE 0 END
    WHERE Id_Empleado = @Id_Empleado;
END
GO

-- The last contract of each worker of the company still on the payroll that ends on or before
-- @Fecha, with its dates as dd/mm/yyyy.
CREATE PROCEDURE Planilla.PWR_Consultar_Contratos_Vencidos
    @Fecha INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT e.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, e.Emple_Dni,
        g.Car_Descrip, d.Dep_des, s.Sed_Descripcion, t.Nombre AS TipCon_DesAbr,
        CONCAT(SUBSTRING(CAST(c.Cont_FecIng AS VARCHAR(8)), 7, 2), '/', SUBSTRING(CAST(c.Cont_FecIng AS VARCHAR(8)), 5, 2), '/',
            SUBSTRING(CAST(c.Cont_FecIng AS VARCHAR(8)), 1, 4)) AS FechaIngreso,
        CONCAT(SUBSTRING(CAST(c.Cont_FecFin AS VARCHAR(8)), 7, 2), '/', SUBSTRING(CAST(c.Cont_FecFin AS VARCHAR(8)), 5, 2), '/',
            SUBSTRING(CAST(c.Cont_FecFin AS VARCHAR(8)), 1, 4)) AS FechaCese,
        c.Cont_NroContrato AS NroContrato, c.Cont_NroMeses AS NroMeses
    FROM Planilla.ContratoPersonal c
    INNER JOIN Planilla.Empleado e ON e.ID = c.Id_Empleado
    LEFT JOIN Planilla.Cargo g ON g.ID = e.Id_Cargo
    LEFT JOIN Planilla.Departamento d ON d.ID = e.Id_Departamento
    LEFT JOIN Planilla.Sede s ON s.ID = e.Id_Sede
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 14 AND t.Codigo = e.Id_TipoContrato
    WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0 AND c.Cont_FecFin <= @Fecha
        AND c.ID = (SELECT MAX(x.ID) FROM Planilla.ContratoPersonal x WHERE x.Id_Empleado = e.ID)
    ORDER BY c.Cont_FecFin, e.Emple_ApePat, e.Emple_ApeMat, e.Emple_Nombres;
END
GO

-- Adds a salary to the worker and returns its ID.
CREATE PROCEDURE Planilla.PWR_SueldoEmpleado_Mat
    @Id INT,
    @Id_Empleado INT,
    @Suel_Monto FLOAT,
    @Suel_HorasLey INT,
    @Suel_MontoXHora FLOAT,
    @Suel_MontoDia FLOAT,
    @Suel_FechaAumento INT,
    @Suel_Anio VARCHAR(4),
    @Id_Periodo INT,
    @Suel_NroSemana INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Planilla.SueldoEmpleado (Id_Empleado, Suel_Monto, Suel_HorasLey, Suel_MontoXHora, Suel_MontoDia, Suel_FechaAumento,
        Suel_Anio, Id_Periodo, Suel_NroSemana)
    VALUES (@Id_Empleado, @Suel_Monto, @Suel_HorasLey, @Suel_MontoXHora, @Suel_MontoDia, @Suel_FechaAumento,
        @Suel_Anio, @Id_Periodo, @Suel_NroSemana);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE Planilla.PWR_Consultar_Sueldo_Empleado
    @IdEmpleado INT
AS
BEGIN
    SELECT ID, Suel_Monto, Suel_FechaAumento, Id_Empleado
    FROM Planilla.SueldoEmpleado WHERE Id_Empleado = @IdEmpleado
    ORDER BY Suel_FechaAumento, ID;
END
GO

CREATE PROCEDURE Planilla.PWR_Eliminar_Sueldo
    @Id_Empleado INT
AS
BEGIN
    DELETE FROM Planilla.SueldoEmpleado WHERE Id_Empleado = @Id_Empleado;
END
GO

-- The basic pay of the company's worker becomes the amount of its latest salary (0 with none);
-- returns the rows changed.
CREATE PROCEDURE Planilla.PWR_Actualizar_HaberBasico
    @Id_Empleado INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @Fecha INT;
    DECLARE @Monto DECIMAL(12,2) = 0;
    SELECT @Fecha = MAX(Suel_FechaAumento) FROM Planilla.SueldoEmpleado WHERE Id_Empleado = @Id_Empleado;
    SELECT @Monto = Suel_Monto FROM Planilla.SueldoEmpleado
    WHERE Id_Empleado = @Id_Empleado AND Suel_FechaAumento = @Fecha
    ORDER BY ID;
    UPDATE Planilla.Empleado SET Emple_HaberBasico = @Monto WHERE ID = @Id_Empleado AND Id_Empresa = @Id_Empresa;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- @ID 0 records a termination of the worker, otherwise updates the termination @ID; returns its ID.
CREATE PROCEDURE Planilla.PRW_MatCesados
    @ID INT,
    @Ces_FIngreso INT,
    @Ces_FCese INT,
    @Ces_Motivo VARCHAR(500),
    @Id_Empleado INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @ID = 0
    BEGIN
        INSERT INTO Planilla.Cesados (Ces_FIngreso, Ces_FCese, Ces_Motivo, Id_Empleado)
        VALUES (@Ces_FIngreso, @Ces_FCese, @Ces_Motivo, @Id_Empleado);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.Cesados SET Ces_FIngreso = @Ces_FIngreso, Ces_FCese = @Ces_FCese, Ces_Motivo = @Ces_Motivo,
            Id_Empleado = @Id_Empleado
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Planilla.PWR_Consultar_Cesados
    @Id_Empleado INT
AS
BEGIN
    SELECT ID, Ces_FIngreso, Ces_FCese, Ces_Motivo FROM Planilla.Cesados WHERE Id_Empleado = @Id_Empleado ORDER BY Ces_FCese, ID;
END
GO

-- @ID is the worker: its terminations are deleted.
CREATE PROCEDURE Planilla.PWR_Eliminar_Cesado
    @ID INT
AS
BEGIN
    DELETE FROM Planilla.Cesados WHERE Id_Empleado = @ID;
END
GO

-- @Opcion 1 adds a dependant and returns its ID; 2 updates the dependant @ID, 3 sets its state
-- (@Dh_Estado) and the reason of a baja (@Id_MotivoBaja), 4 deletes it with its addresses: these
-- return @ID, or 0 when the company had no such dependant. Options 3 and 4 are sent with only the
-- parameters they use.
CREATE PROCEDURE Planilla.PWR_Derechohabiente_Mat
    @Opcion INT,
    @ID INT,
    @Dh_NroDocumento VARCHAR(15) = NULL,
    @Dh_Apellido_Paterno VARCHAR(25) = NULL,
    @Dh_Apellido_Materno VARCHAR(25) = NULL,
    @Dh_Nombres VARCHAR(30) = NULL,
    @Dh_FechaNacimiento INT = NULL,
    @Id_TipoDocumento INT = NULL,
    @Id_AcreditaVinculo INT = NULL,
    @Id_Empleado INT = NULL,
    @Id_Emisor VARCHAR(15) = NULL,
    @Id_Sexo INT = NULL,
    @Dh_DocVinculo VARCHAR(15) = NULL,
    @Dh_NroTelefono VARCHAR(15) = NULL,
    @Id_LargaDistancia INT = NULL,
    @Dh_Email VARCHAR(50) = NULL,
    @Dh_Estado VARCHAR(2) = NULL,
    @Id_MotivoBaja VARCHAR(5) = NULL,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Derechohabiente (Dh_NroDocumento, Dh_Apellido_Paterno, Dh_Apellido_Materno, Dh_Nombres,
            Dh_FechaNacimiento, Id_TipoDocumento, Id_AcreditaVinculo, Id_Empleado, Id_Emisor, Id_Sexo, Dh_DocVinculo,
            Dh_NroTelefono, Id_LargaDistancia, Dh_Email, Dh_Estado, Id_Empresa)
        VALUES (@Dh_NroDocumento, @Dh_Apellido_Paterno, @Dh_Apellido_Materno, @Dh_Nombres,
            @Dh_FechaNacimiento, @Id_TipoDocumento, @Id_AcreditaVinculo, @Id_Empleado, @Id_Emisor, @Id_Sexo, @Dh_DocVinculo,
            @Dh_NroTelefono, @Id_LargaDistancia, @Dh_Email, @Dh_Estado, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Derechohabiente SET Dh_NroDocumento = @Dh_NroDocumento, Dh_Apellido_Paterno = @Dh_Apellido_Paterno,
            Dh_Apellido_Materno = @Dh_Apellido_Materno, Dh_Nombres = @Dh_Nombres, Dh_FechaNacimiento = @Dh_FechaNacimiento,
            Id_TipoDocumento = @Id_TipoDocumento, Id_AcreditaVinculo = @Id_AcreditaVinculo, Id_Empleado = @Id_Empleado,
            Id_Emisor = @Id_Emisor, Id_Sexo = @Id_Sexo, Dh_DocVinculo = @Dh_DocVinculo, Dh_NroTelefono = @Dh_NroTelefono,
            Id_LargaDistancia = @Id_LargaDistancia, Dh_Email = @Dh_Email, Dh_Estado = @Dh_Estado
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 3
    BEGIN
        UPDATE Planilla.Derechohabiente SET Dh_Estado = @Dh_Estado, Id_MotivoBaja = @Id_MotivoBaja
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 4
    BEGIN
        DELETE FROM Planilla.DireccionDerechohabiente
        WHERE Id_Derechohabiente IN (SELECT ID FROM Planilla.Derechohabiente WHERE ID = @ID AND Id_Empresa = @Id_Empresa);
        DELETE FROM Planilla.Derechohabiente WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- The dependants of a worker, with the name of their document type, their family tie (the tie that
-- the accrediting document, catalogue 22, belongs to) and their state.
CREATE PROCEDURE Planilla.PWR_Consultar_Derechohabiente
    @Id_Empleado INT
AS
BEGIN
    SELECT h.ID, t.Nombre AS Documento, h.Dh_Apellido_Paterno, h.Dh_Apellido_Materno, h.Dh_Nombres, h.Dh_FechaNacimiento,
        v.Nombre AS Vinc_DesAbr, s.Descripcion AS Estado
    FROM Planilla.Derechohabiente h
    LEFT JOIN Empresa.Catalogo t ON t.Opcion = 7 AND t.Codigo = h.Id_TipoDocumento
    LEFT JOIN Empresa.Catalogo a ON a.Opcion = 22 AND a.Codigo = h.Id_AcreditaVinculo
    LEFT JOIN Empresa.Catalogo v ON v.Opcion = 21 AND v.Codigo = a.Filtro
    LEFT JOIN Sistemas.Estado s ON s.Id = CAST(h.Dh_Estado AS INT)
    WHERE h.Id_Empleado = @Id_Empleado
    ORDER BY h.ID;
END
GO

-- One dependant; Id_VinculoFamiliar is the tie its accrediting document belongs to.
CREATE PROCEDURE Planilla.PWR_ConsultarDerechoHabiente
    @Id INT
AS
BEGIN
    SELECT h.ID, h.Dh_NroDocumento, h.Dh_Apellido_Paterno, h.Dh_Apellido_Materno, h.Dh_Nombres, h.Dh_FechaNacimiento,
        h.Id_TipoDocumento, h.Id_AcreditaVinculo, h.Id_Empleado, h.Id_Emisor, h.Id_Sexo, h.Dh_DocVinculo, h.Dh_NroTelefono,
        h.Id_LargaDistancia, h.Dh_Email, h.Dh_Estado, a.Filtro AS Id_VinculoFamiliar
    FROM Planilla.Derechohabiente h
    LEFT JOIN Empresa.Catalogo a ON a.Opcion = 22 AND a.Codigo = h.Id_AcreditaVinculo
    WHERE h.ID = @Id;
END
GO

-- @Opcion 1 keeps an address of the dependant: the address @Id when it exists, else a new one;
-- returns its ID.
CREATE PROCEDURE Planilla.PWR_Direccion_Mant
    @Opcion INT,
    @Id INT,
    @Id_Derechohabiente INT,
    @Id_Via INT,
    @Dir_NombreVia VARCHAR(80),
    @Dir_Depart VARCHAR(5),
    @Dir_Int VARCHAR(5),
    @Dir_Mz VARCHAR(5),
    @Dir_Lte VARCHAR(5),
    @Dir_Km VARCHAR(5),
    @Dir_Block VARCHAR(5),
    @Dir_Etpa VARCHAR(5),
    @Id_Zona INT,
    @Dir_NombreZona VARCHAR(80),
    @Dir_Ref VARCHAR(150),
    @Id_Ubigeo INT,
    @Dir_Activo VARCHAR(2),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        UPDATE Planilla.DireccionDerechohabiente SET Id_Derechohabiente = @Id_Derechohabiente, Id_Via = @Id_Via,
            Dir_NombreVia = @Dir_NombreVia, Dir_Depart = @Dir_Depart, Dir_Int = @Dir_Int, Dir_Mz = @Dir_Mz, Dir_Lte = @Dir_Lte,
            Dir_Km = @Dir_Km, Dir_Block = @Dir_Block, Dir_Etpa = @Dir_Etpa, Id_Zona = @Id_Zona, Dir_NombreZona = @Dir_NombreZona,
            Dir_Ref = @Dir_Ref, Id_Ubigeo = @Id_Ubigeo, Dir_Activo = @Dir_Activo
        WHERE ID = @Id;
        IF @@ROWCOUNT > 0
            SET @ReturnValue = @Id;
        ELSE
        BEGIN
            INSERT INTO Planilla.DireccionDerechohabiente (Id_Derechohabiente, Id_Via, Dir_NombreVia, Dir_Depart, Dir_Int, Dir_Mz,
                Dir_Lte, Dir_Km, Dir_Block, Dir_Etpa, Id_Zona, Dir_NombreZona, Dir_Ref, Id_Ubigeo, Dir_Activo)
            VALUES (@Id_Derechohabiente, @Id_Via, @Dir_NombreVia, @Dir_Depart, @Dir_Int, @Dir_Mz,
                @Dir_Lte, @Dir_Km, @Dir_Block, @Dir_Etpa, @Id_Zona, @Dir_NombreZona, @Dir_Ref, @Id_Ubigeo, @Dir_Activo);
            SET @ReturnValue = SCOPE_IDENTITY();
        END
    END
END
GO

-- The addresses of a dependant, with the Empresa.Ubigeo ids of the department and province of each
-- district.
CREATE PROCEDURE planilla.PWR_Consultar_Direcciones
    @Id_Derechohaniente INT
AS
BEGIN
    SELECT a.ID, a.Id_Derechohabiente, a.Id_Via, a.Dir_NombreVia, a.Dir_Depart, a.Dir_Int, a.Dir_Mz, a.Dir_Lte, a.Dir_Km,
        a.Dir_Block, a.Dir_Etpa, a.Id_Zona, a.Dir_NombreZona, a.Dir_Ref, a.Id_Ubigeo, d.id AS id_departamento,
        p.id AS id_provincia
    FROM Planilla.DireccionDerechohabiente a
    LEFT JOIN Empresa.Ubigeo u ON u.id = a.Id_Ubigeo
    LEFT JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    LEFT JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    WHERE a.Id_Derechohabiente = @Id_Derechohaniente
    ORDER BY a.ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('005_Empleado.sql');
GO
