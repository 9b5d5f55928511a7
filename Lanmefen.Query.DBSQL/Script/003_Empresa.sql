-- Schemas Empresa and Almacen, and the Planilla tables of branches and settings: companies, branches,
-- exchange rates, payroll weeks, attachments, the company's payroll tables and the shared catalogues.

-- The shared catalogues, one row per entry, keyed by the @opcion of sp_ConsultarTablas. Codigo is the
-- entry's key (0 is left for "[Seleccionar]"), ID its official code (SUNAT T-Registro tables where the
-- catalogue has one) and Filtro the parent entry it belongs to (NULL: every parent).
CREATE TABLE Empresa.Catalogo (
    Opcion INT NOT NULL,
    Codigo INT NOT NULL,
    ID VARCHAR(10) NOT NULL,
    Nombre VARCHAR(150) NOT NULL,
    Filtro INT NULL,
    PRIMARY KEY (Opcion, Codigo)
);
-- 1 tipo de via, 2 tipo de zona, 3 pais (ISO 3166), 4 estado civil, 5 situacion educativa
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre) VALUES
    (1, 1, '01', 'AVENIDA'), (1, 2, '02', 'JIRON'), (1, 3, '03', 'CALLE'), (1, 4, '04', 'PASAJE'),
    (2, 1, '01', 'URBANIZACION'), (2, 2, '02', 'PUEBLO JOVEN'), (2, 3, '05', 'ASENTAMIENTO HUMANO'),
    (3, 1, 'PER', 'PERU'), (3, 2, 'ARG', 'ARGENTINA'), (3, 3, 'CHL', 'CHILE'), (3, 4, 'VEN', 'VENEZUELA'),
    (4, 1, 'S', 'SOLTERO'), (4, 2, 'C', 'CASADO'), (4, 3, 'V', 'VIUDO'), (4, 4, 'D', 'DIVORCIADO'),
    (5, 1, '01', 'SIN EDUCACION FORMAL'), (5, 2, '05', 'EDUCACION PRIMARIA COMPLETA'),
    (5, 3, '07', 'EDUCACION SECUNDARIA COMPLETA'), (5, 4, '13', 'EDUCACION UNIVERSITARIA COMPLETA');
-- 6 nacionalidad (ISO 3166), 7 tipo de documento, 8 tipo de trabajador, 9 categoria ocupacional,
-- 10 sexo, 11 entidad prestadora de salud, 12 turno
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre) VALUES
    (6, 1, 'PER', 'PERUANA'), (6, 2, 'ARG', 'ARGENTINA'), (6, 3, 'VEN', 'VENEZOLANA'), (6, 4, 'COL', 'COLOMBIANA'),
    (7, 1, '01', 'DOCUMENTO NACIONAL DE IDENTIDAD'), (7, 2, '04', 'CARNE DE EXTRANJERIA'),
    (7, 3, '07', 'PASAPORTE'), (7, 4, '11', 'PARTIDA DE NACIMIENTO'),
    (8, 1, '19', 'EJECUTIVO'), (8, 2, '20', 'OBRERO'), (8, 3, '21', 'EMPLEADO'),
    (9, 1, '01', 'EJECUTIVO'), (9, 2, '02', 'OBRERO'), (9, 3, '03', 'EMPLEADO'),
    (10, 1, '1', 'MASCULINO'), (10, 2, '2', 'FEMENINO'),
    (11, 1, '1', 'RIMAC S.A. EPS'), (11, 2, '2', 'PACIFICO S.A. EPS'), (11, 3, '3', 'MAPFRE PERU S.A. EPS'),
    (12, 1, 'M', 'MAÑANA'), (12, 2, 'T', 'TARDE'), (12, 3, 'N', 'NOCHE');
-- 13 situacion del trabajador (Filtro 1 activos, 2 no activos)
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre, Filtro) VALUES
    (13, 1, '1', 'ACTIVO O SUBSIDIADO', 1), (13, 2, '3', 'SUSPENSION PERFECTA DE LABORES', 1),
    (13, 3, '0', 'BAJA', 2), (13, 4, '2', 'SIN VINCULO LABORAL CON CONCEPTOS PENDIENTES DE LIQUIDAR', 2);
-- 14 tipo de contrato, 15 periodicidad, 17 motivo de fin de periodo, 18 ocupacion, 19 tipo de empresa
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre) VALUES
    (14, 1, '01', 'A PLAZO INDETERMINADO'), (14, 2, '02', 'A TIEMPO PARCIAL'),
    (14, 3, '03', 'POR INICIO O INCREMENTO DE ACTIVIDAD'), (14, 4, '09', 'PARA OBRA DETERMINADA O SERVICIO ESPECIFICO'),
    (15, 1, '1', 'MENSUAL'), (15, 2, '2', 'QUINCENAL'), (15, 3, '3', 'SEMANAL'), (15, 4, '4', 'DIARIA'),
    (17, 1, '01', 'RENUNCIA'), (17, 2, '02', 'RENUNCIA CON INCENTIVOS'), (17, 3, '03', 'DESPIDO O DESTITUCION'),
    (18, 1, '01', 'CONTADOR'), (18, 2, '02', 'ADMINISTRADOR'), (18, 3, '03', 'OPERARIO'),
    (19, 1, '1', 'REGIMEN GENERAL'), (19, 2, '2', 'MICROEMPRESA'), (19, 3, '3', 'PEQUEÑA EMPRESA'), (19, 4, '4', 'REGIMEN AGRARIO');
-- 20 regimen laboral (Filtro: tipo de empresa), 21 vinculo familiar, 22 documento que acredita el
-- vinculo (Filtro: vinculo)
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre, Filtro) VALUES
    (20, 1, '01', 'PRIVADO GENERAL - D.LEG. 728', NULL), (20, 2, '16', 'MICROEMPRESA - D.LEG. 1086', 2),
    (20, 3, '17', 'PEQUEÑA EMPRESA - D.LEG. 1086', 3), (20, 4, '19', 'AGRARIO - LEY 27360', 4),
    (21, 1, '1', 'HIJO', NULL), (21, 2, '2', 'CONYUGE', NULL), (21, 3, '3', 'CONCUBINA(O)', NULL), (21, 4, '4', 'GESTANTE', NULL),
    (22, 1, '01', 'PARTIDA DE NACIMIENTO', 1), (22, 2, '02', 'PARTIDA DE MATRIMONIO CIVIL', 2),
    (22, 3, '03', 'ESCRITURA PUBLICA', 3), (22, 4, '04', 'RESOLUCION JUDICIAL', 3), (22, 5, '05', 'CERTIFICADO MEDICO DE GESTACION', 4);
-- 23 codigo de larga distancia, 24 motivo de baja del derechohabiente, 25 tipo de regimen pensionario,
-- 26 tipo de adelanto, 43 tipo de pago, 44 entidad prestadora de salud (EPS), 45 situacion especial,
-- 46 regimen de aseguramiento de salud
INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre) VALUES
    (23, 1, '01', 'LIMA'), (23, 2, '054', 'AREQUIPA'), (23, 3, '084', 'CUSCO'), (23, 4, '044', 'LA LIBERTAD'),
    (24, 1, '01', 'FALLECIMIENTO'), (24, 2, '02', 'DIVORCIO O DISOLUCION DEL VINCULO MATRIMONIAL'),
    (24, 3, '03', 'CESE DE LA CONVIVENCIA'),
    (25, 1, '1', 'SISTEMA NACIONAL DE PENSIONES'), (25, 2, '2', 'SISTEMA PRIVADO DE PENSIONES'),
    (26, 1, '1', 'ADELANTO DE QUINCENA'), (26, 2, '2', 'ADELANTO DE SUELDO'),
    (43, 1, '1', 'EFECTIVO'), (43, 2, '2', 'DEPOSITO EN CUENTA'), (43, 3, '3', 'OTROS'),
    (44, 1, '1', 'RIMAC S.A. EPS'), (44, 2, '2', 'PACIFICO S.A. EPS'), (44, 3, '3', 'MAPFRE PERU S.A. EPS'),
    (45, 1, '0', 'NINGUNA'), (45, 2, '1', 'TRABAJADOR DE DIRECCION'), (45, 3, '2', 'TRABAJADOR DE CONFIANZA'),
    (46, 1, '00', 'ESSALUD REGULAR'), (46, 2, '01', 'ESSALUD REGULAR Y EPS/SERVICIOS PROPIOS'),
    (46, 3, '03', 'ESSALUD AGRARIO/ACUICOLA'), (46, 4, '05', 'SIS - MICROEMPRESA');
GO

-- The entries of one catalogue. @IdAfiliado, where a lookup sends it, picks the entries of one parent
-- (company type, family tie, active or not); 0 lists them all. The long-distance codes are read under
-- their own column names.
CREATE PROCEDURE Empresa.sp_ConsultarTablas
    @opcion INT,
    @IdAfiliado INT = 0
AS
BEGIN
    IF @opcion = 23
        SELECT ID AS Lar_Codigo, Codigo AS ID, Nombre AS Lar_Descrip
        FROM Empresa.Catalogo WHERE Opcion = 23 ORDER BY Codigo;
    ELSE
        SELECT Codigo, Nombre, ID
        FROM Empresa.Catalogo
        WHERE Opcion = @opcion AND (ISNULL(@IdAfiliado, 0) = 0 OR Filtro IS NULL OR Filtro = @IdAfiliado)
        ORDER BY Codigo;
END
GO

-- Shifts are the entries of catalogue 12: the code goes in ID, the description in Nombre and the
-- company that added it in Filtro. @Opcion 1 adds (returns the new key), 2 updates, 3 deletes
-- (return the rows changed).
CREATE PROCEDURE [Planilla].[PWR_Mant_Turno]
    @Opcion INT,
    @ID INT,
    @Id_Empresa INT,
    @Tur_Cod VARCHAR(20),
    @Tur_Descrip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    IF @Opcion = 1
    BEGIN
        DECLARE @Codigo INT;
        SELECT @Codigo = ISNULL(MAX(Codigo), 0) + 1 FROM Empresa.Catalogo WHERE Opcion = 12;
        INSERT INTO Empresa.Catalogo (Opcion, Codigo, ID, Nombre, Filtro) VALUES (12, @Codigo, @Tur_Cod, @Tur_Descrip, @Id_Empresa);
        SET @ReturnValue = @Codigo;
    END
    ELSE IF @Opcion = 2
    BEGIN
        UPDATE Empresa.Catalogo SET ID = @Tur_Cod, Nombre = @Tur_Descrip WHERE Opcion = 12 AND Codigo = @ID;
        SET @ReturnValue = @@ROWCOUNT;
    END
    ELSE IF @Opcion = 3
    BEGIN
        DELETE FROM Empresa.Catalogo WHERE Opcion = 12 AND Codigo = @ID;
        SET @ReturnValue = @@ROWCOUNT;
    END
END
GO

-- Places by INEI code: a department has province and district '00', a province has district '00'.
CREATE TABLE Empresa.Ubigeo (
    id INT NOT NULL PRIMARY KEY,
    ubi_coddep VARCHAR(2) NOT NULL,
    ubi_codprov VARCHAR(2) NOT NULL,
    ubi_coddis VARCHAR(2) NOT NULL,
    ubi_descripcion VARCHAR(100) NOT NULL
);
INSERT INTO Empresa.Ubigeo (id, ubi_coddep, ubi_codprov, ubi_coddis, ubi_descripcion) VALUES
    (1, '15', '00', '00', 'LIMA'), (2, '15', '01', '00', 'LIMA'), (3, '15', '01', '01', 'LIMA'),
    (4, '15', '01', '22', 'MIRAFLORES'), (5, '15', '01', '31', 'SAN ISIDRO'),
    (6, '15', '05', '00', 'CAÑETE'), (7, '15', '05', '01', 'SAN VICENTE DE CAÑETE'),
    (8, '07', '00', '00', 'CALLAO'), (9, '07', '01', '00', 'CALLAO'), (10, '07', '01', '01', 'CALLAO'),
    (11, '04', '00', '00', 'AREQUIPA'), (12, '04', '01', '00', 'AREQUIPA'), (13, '04', '01', '01', 'AREQUIPA'),
    (14, '04', '01', '03', 'CAYMA');
GO

CREATE PROCEDURE Empresa.pr_ubigeo_listar
AS
BEGIN
    SELECT id, ubi_coddep, ubi_descripcion, ubi_codprov, ubi_coddis FROM Empresa.Ubigeo ORDER BY ubi_coddep, ubi_codprov, ubi_coddis;
END
GO

CREATE PROCEDURE Empresa.pr_ubigeo_consultar
    @ID INT
AS
BEGIN
    SELECT u.id, u.ubi_coddep, d.ubi_descripcion AS ubi_departamento, u.ubi_codprov, p.ubi_descripcion AS ubi_provincia,
        u.ubi_coddis, u.ubi_descripcion AS ubi_distrito
    FROM Empresa.Ubigeo u
    INNER JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    INNER JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    WHERE u.id = @ID;
END
GO

-- @Concatenado is the six-digit code, department + province + district.
CREATE PROCEDURE Empresa.PWR_Consultar_Ubigeo
    @Concatenado VARCHAR(10)
AS
BEGIN
    SELECT u.id, d.id AS id_departamento, d.ubi_descripcion AS departamento, p.id AS id_provincia, p.ubi_descripcion AS provincia,
        u.ubi_descripcion AS distrito
    FROM Empresa.Ubigeo u
    INNER JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    INNER JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    WHERE CONCAT(u.ubi_coddep, u.ubi_codprov, u.ubi_coddis) = @Concatenado;
END
GO

CREATE TABLE Empresa.Moneda (
    ID INT NOT NULL PRIMARY KEY,
    mon_descripcion VARCHAR(50) NOT NULL,
    mon_simbolo VARCHAR(5) NOT NULL
);
INSERT INTO Empresa.Moneda (ID, mon_descripcion, mon_simbolo) VALUES (1, 'SOLES', 'S/'), (2, 'DOLARES AMERICANOS', 'US$'), (3, 'EUROS', '€');
GO

CREATE PROCEDURE Empresa.PWR_Consultar_Moneda
AS
BEGIN
    SELECT ID, mon_descripcion, mon_simbolo FROM Empresa.Moneda ORDER BY ID;
END
GO

-- Ban_cCodSunat: the SUNAT code of the financial entity.
CREATE TABLE Empresa.Banco (
    ID INT NOT NULL PRIMARY KEY,
    Ban_cNombre VARCHAR(100) NOT NULL,
    Ban_cCodigo VARCHAR(10) NOT NULL,
    Ban_cEstado VARCHAR(1) NOT NULL,
    Ban_cCodSunat VARCHAR(2) NOT NULL
);
INSERT INTO Empresa.Banco (ID, Ban_cNombre, Ban_cCodigo, Ban_cEstado, Ban_cCodSunat) VALUES
    (1, 'BANCO DE CREDITO DEL PERU', 'BCP', '1', '02'), (2, 'BANCO INTERNACIONAL DEL PERU - INTERBANK', 'IBK', '1', '03'),
    (3, 'SCOTIABANK PERU', 'SBP', '1', '09'), (4, 'BBVA CONTINENTAL', 'BBVA', '1', '11'), (5, 'BANCO DE LA NACION', 'BN', '1', '18');
GO

-- @ID 0 lists every bank.
CREATE PROCEDURE Empresa.pwr_Consultar_Banco
    @ID INT
AS
BEGIN
    SELECT ID, Ban_cNombre, Ban_cCodigo, Ban_cEstado, Ban_cCodSunat FROM Empresa.Banco WHERE @ID = 0 OR ID = @ID ORDER BY ID;
END
GO

-- Files kept in the database: company logos, workers' photos and documents.
CREATE TABLE Almacen.AttachmentType (
    ID INT NOT NULL PRIMARY KEY,
    AllowedFilesExtension VARCHAR(100) NOT NULL,
    Name VARCHAR(100) NOT NULL,
    ImageMaxHeight INT NOT NULL,
    ImageMaxWidth INT NOT NULL,
    IsImage BIT NOT NULL,
    IsMandatory BIT NOT NULL,
    MaxSizeInMegabytes INT NOT NULL
);
INSERT INTO Almacen.AttachmentType (ID, AllowedFilesExtension, Name, ImageMaxHeight, ImageMaxWidth, IsImage, IsMandatory, MaxSizeInMegabytes) VALUES
    (1, '.jpg,.png', 'LOGO DE LA EMPRESA', 200, 400, 1, 0, 1),
    (2, '.jpg,.png', 'FOTO DEL TRABAJADOR', 400, 300, 1, 0, 1),
    (3, '.pdf', 'DOCUMENTO', 0, 0, 0, 0, 5);

CREATE TABLE Almacen.Attachment (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    FileName VARCHAR(80) NULL,
    Extention VARCHAR(5) NULL,
    FilePath VARBINARY(MAX) NULL,
    ContentType VARCHAR(50) NULL,
    ItemOrder INT NULL,
    AttachmentTypeId INT NULL
);
GO

-- @ID 0 lists every type.
CREATE PROCEDURE Almacen.PWR_Consultar_AttachmentTypes
    @ID INT
AS
BEGIN
    SELECT ID, AllowedFilesExtension, Name, ImageMaxHeight, ImageMaxWidth, IsImage, IsMandatory, MaxSizeInMegabytes
    FROM Almacen.AttachmentType WHERE @ID = 0 OR ID = @ID ORDER BY ID;
END
GO

CREATE PROCEDURE Almacen.PWR_Consultar_Attachment
    @ID INT
AS
BEGIN
    SELECT ID, FileName, Extention, FilePath, ContentType, ItemOrder, AttachmentTypeId FROM Almacen.Attachment WHERE ID = @ID;
END
GO

-- @Opcion 1 stores a new file, 2 replaces the file @ID (stored as new when there is none yet); both
-- return the file's ID.
CREATE PROCEDURE Almacen.PWR_Manteniminto_Attachment
    @Opcion INT,
    @ID INT,
    @FileName VARCHAR(80),
    @Extention VARCHAR(5),
    @FilePath VARBINARY(MAX),
    @ContentType VARCHAR(50),
    @ItemOrder INT,
    @AttachmentTypeId INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    IF @Opcion = 2
    BEGIN
        UPDATE Almacen.Attachment SET FileName = @FileName, Extention = @Extention, FilePath = @FilePath, ContentType = @ContentType,
            ItemOrder = @ItemOrder, AttachmentTypeId = @AttachmentTypeId
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0
        BEGIN
            SET @ReturnValue = @ID;
            RETURN;
        END
    END
    IF @Opcion = 1 OR @Opcion = 2
    BEGIN
        INSERT INTO Almacen.Attachment (FileName, Extention, FilePath, ContentType, ItemOrder, AttachmentTypeId)
        VALUES (@FileName, @Extention, @FilePath, @ContentType, @ItemOrder, @AttachmentTypeId);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
END
GO

CREATE TABLE Empresa.Empresa (
    ID INT NOT NULL PRIMARY KEY,
    Emp_Nombre VARCHAR(150) NOT NULL,
    Emp_NombreCorto VARCHAR(150) NULL,
    Emp_Codigo VARCHAR(10) NULL,
    Emp_Anio VARCHAR(4) NULL,
    Emp_Mes VARCHAR(2) NULL,
    Emp_Ruc VARCHAR(15) NOT NULL,
    Emp_Direccion VARCHAR(120) NULL,
    Id_Ubigeo INT NULL,
    Emp_Telefono VARCHAR(120) NULL,
    Emp_Resolucion VARCHAR(300) NULL,
    Emp_Email VARCHAR(120) NULL,
    Emp_WebSite VARCHAR(150) NULL,
    Id_Pais INT NULL,
    Id_Attachment INT NULL,
    Id_TipoEmpresa INT NULL
);
INSERT INTO Empresa.Empresa (ID, Emp_Nombre, Emp_NombreCorto, Emp_Codigo, Emp_Anio, Emp_Mes, Emp_Ruc, Emp_Direccion, Id_Ubigeo,
    Emp_Telefono, Emp_Resolucion, Emp_Email, Emp_WebSite, Id_Pais, Id_Attachment, Id_TipoEmpresa) VALUES
    (1, 'EMPRESA DEMO S.A.C.', 'DEMO', '001', '2024', '01', '20100000001', 'AV. AREQUIPA 1234', 4,
        '01-4440000', '', 'planillas@demo.pe', 'www.demo.pe', 1, NULL, 1),
    (2, 'COMERCIAL ANDINA S.R.L.', 'ANDINA', '002', '2024', '01', '20100000002', 'CALLE MERCADERES 200', 13,
        '054-200000', '', 'contacto@andina.pe', '', 1, NULL, 2);
GO

-- @ID 0 and @Emp_Ruc '' each match every company.
CREATE PROCEDURE Empresa.PWR_Consultar_EmpresaId
    @ID INT,
    @Emp_Ruc VARCHAR(11)
AS
BEGIN
    SELECT e.ID, e.Emp_Nombre, e.Emp_NombreCorto, e.Emp_Codigo, e.Emp_Anio, e.Emp_Mes, e.Emp_Ruc, e.Emp_Direccion,
        d.id AS id_departamento, p.id AS id_provincia, e.Id_Ubigeo, d.ubi_descripcion AS Emp_vDepartamento,
        p.ubi_descripcion AS Emp_vProvincia, u.ubi_descripcion AS Emp_vDistrito,
        CONCAT(u.ubi_coddep, u.ubi_codprov, u.ubi_coddis) AS Emp_vUbigeo, e.Emp_Telefono, e.Emp_Resolucion, e.Emp_Email,
        e.Emp_WebSite, e.Id_Pais, e.Id_Attachment, e.Id_TipoEmpresa
    FROM Empresa.Empresa e
    LEFT JOIN Empresa.Ubigeo u ON u.id = e.Id_Ubigeo
    LEFT JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    LEFT JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    WHERE (ISNULL(@ID, 0) = 0 OR e.ID = @ID) AND (ISNULL(@Emp_Ruc, '') = '' OR e.Emp_Ruc = @Emp_Ruc)
    ORDER BY e.ID;
END
GO

-- Returns the rows changed.
CREATE PROCEDURE [Planilla].[PWR_Modificar_Empresa]
    @Id INT,
    @Emp_Nombre VARCHAR(150),
    @Emp_NombreCorto VARCHAR(150),
    @Emp_Codigo VARCHAR(10),
    @Emp_Anio VARCHAR(4),
    @Emp_Mes VARCHAR(2),
    @Emp_Ruc VARCHAR(15),
    @Emp_Direccion VARCHAR(120),
    @Id_Ubigeo INT,
    @Emp_Resolucion VARCHAR(300),
    @Emp_Email VARCHAR(120),
    @Emp_Telefono VARCHAR(120),
    @Emp_WebSite VARCHAR(150),
    @Id_Pais INT,
    @Id_Attachment INT,
    @Id_TipoEmpresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Empresa.Empresa SET Emp_Nombre = @Emp_Nombre, Emp_NombreCorto = @Emp_NombreCorto, Emp_Codigo = @Emp_Codigo,
        Emp_Anio = @Emp_Anio, Emp_Mes = @Emp_Mes, Emp_Ruc = @Emp_Ruc, Emp_Direccion = @Emp_Direccion, Id_Ubigeo = @Id_Ubigeo,
        Emp_Resolucion = @Emp_Resolucion, Emp_Email = @Emp_Email, Emp_Telefono = @Emp_Telefono, Emp_WebSite = @Emp_WebSite,
        Id_Pais = @Id_Pais, Id_Attachment = @Id_Attachment, Id_TipoEmpresa = @Id_TipoEmpresa
    WHERE ID = @Id;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The payroll tables each company has, by name.
CREATE TABLE Empresa.TablaEmpresa (
    Id_Empresa INT NOT NULL,
    NombreTabla VARCHAR(50) NOT NULL,
    PRIMARY KEY (Id_Empresa, NombreTabla)
);
INSERT INTO Empresa.TablaEmpresa (Id_Empresa, NombreTabla) VALUES
    (1, 'PLANILLA'), (1, 'PLANILLA_HISTORICO'), (1, 'GRATIFICACION'), (1, 'CTS'), (1, 'LIQUIDACION'), (1, 'VACACIONES'),
    (2, 'PLANILLA'), (2, 'PLANILLA_HISTORICO'), (2, 'GRATIFICACION'), (2, 'CTS'), (2, 'LIQUIDACION'), (2, 'VACACIONES');
GO

-- Gives the new company the payroll tables of the company consulted that it lacks; returns how many.
CREATE PROCEDURE Empresa.PWR_Crear_Tablas
    @Id_Empresa_Consulta INT,
    @Id_Empresa_Nueva INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Empresa.TablaEmpresa (Id_Empresa, NombreTabla)
    SELECT @Id_Empresa_Nueva, t.NombreTabla FROM Empresa.TablaEmpresa t
    WHERE t.Id_Empresa = @Id_Empresa_Consulta
        AND NOT EXISTS (SELECT 1 FROM Empresa.TablaEmpresa n WHERE n.Id_Empresa = @Id_Empresa_Nueva AND n.NombreTabla = t.NombreTabla);
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Removes the company's payroll tables; returns how many.
CREATE PROCEDURE Empresa.PWR_Eliminar_Tablas
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Empresa.TablaEmpresa WHERE Id_Empresa = @Id_Empresa;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Branches. ID_Ubigeo is the district's Empresa.Ubigeo id.
CREATE TABLE Planilla.Sede (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Sed_Codigo VARCHAR(4) NULL,
    Sed_Descripcion VARCHAR(110) NOT NULL,
    Sed_Direccion VARCHAR(100) NULL,
    Sed_Estado VARCHAR(1) NULL,
    ID_Ubigeo INT NULL,
    ID_Empresa INT NOT NULL
);
INSERT INTO Planilla.Sede (Sed_Codigo, Sed_Descripcion, Sed_Direccion, Sed_Estado, ID_Ubigeo, ID_Empresa) VALUES
    ('0001', 'SEDE PRINCIPAL', 'AV. AREQUIPA 1234', '1', 4, 1),
    ('0001', 'SEDE AREQUIPA', 'CALLE MERCADERES 200', '1', 13, 2);
GO

-- @ID '0' and @Descripcion '' match every branch of the company; @Descripcion matches any part.
CREATE PROCEDURE Planilla.Sp_Consultar_Sede
    @ID VARCHAR(4),
    @Descripcion VARCHAR(150),
    @Id_Empresa INT
AS
BEGIN
    SELECT s.ID, s.Sed_Descripcion, s.Sed_Direccion, u.id AS id_distrito, d.id AS id_departamento, p.id AS id_provincia,
        p.ubi_descripcion AS provincia, d.ubi_descripcion AS departamento, u.ubi_descripcion AS distrito, s.ID_Empresa,
        e.Emp_Nombre AS Emp_cNombreLargo
    FROM Planilla.Sede s
    LEFT JOIN Empresa.Ubigeo u ON u.id = s.ID_Ubigeo
    LEFT JOIN Empresa.Ubigeo d ON d.ubi_coddep = u.ubi_coddep AND d.ubi_codprov = '00' AND d.ubi_coddis = '00'
    LEFT JOIN Empresa.Ubigeo p ON p.ubi_coddep = u.ubi_coddep AND p.ubi_codprov = u.ubi_codprov AND p.ubi_coddis = '00'
    LEFT JOIN Empresa.Empresa e ON e.ID = s.ID_Empresa
    WHERE s.ID_Empresa = @Id_Empresa AND (ISNULL(CAST(@ID AS INT), 0) = 0 OR s.ID = CAST(@ID AS INT))
        AND (ISNULL(@Descripcion, '') = '' OR s.Sed_Descripcion LIKE CONCAT('%', @Descripcion, '%'))
    ORDER BY s.ID;
END
GO

-- The values of one field (@campo: Sed_Codigo, Sed_Direccion, else the description) of the company's
-- branches that begin with @valor (@tipo 1) or hold it anywhere (any other @tipo).
CREATE PROCEDURE Planilla.Sede_Filtrar
    @campo VARCHAR(100),
    @valor VARCHAR(100),
    @tipo INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT v.Valor FROM (
        SELECT CASE @campo WHEN 'Sed_Codigo' THEN Sed_Codigo WHEN 'Sed_Direccion' THEN Sed_Direccion ELSE Sed_Descripcion END AS Valor
        FROM Planilla.Sede WHERE ID_Empresa = @Id_Empresa) v
    WHERE v.Valor LIKE CASE WHEN @tipo = 1 THEN CONCAT(@valor, '%') ELSE CONCAT('%', @valor, '%') END
    ORDER BY v.Valor;
END
GO

-- Returns the new branch's ID.
CREATE PROCEDURE Planilla.Insertar_Sede
    @Sed_Descripcion VARCHAR(110),
    @Sed_Direccion VARCHAR(100),
    @Sed_Estado VARCHAR(1),
    @ID_Ubigeo VARCHAR(10),
    @ID_Empresa VARCHAR(3),
    @Sed_Codigo VARCHAR(4),
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Planilla.Sede (Sed_Codigo, Sed_Descripcion, Sed_Direccion, Sed_Estado, ID_Ubigeo, ID_Empresa)
    VALUES (@Sed_Codigo, @Sed_Descripcion, @Sed_Direccion, @Sed_Estado, @ID_Ubigeo, @ID_Empresa);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

-- Returns the rows changed.
CREATE PROCEDURE Planilla.ACtualizar_Sede
    @ID INT,
    @Sed_Descripcion VARCHAR(110),
    @Sed_Direccion VARCHAR(100),
    @Sed_Estado VARCHAR(1),
    @ID_Ubigeo VARCHAR(10),
    @ID_Empresa VARCHAR(3),
    @Sed_Codigo VARCHAR(4),
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Planilla.Sede SET Sed_Codigo = @Sed_Codigo, Sed_Descripcion = @Sed_Descripcion, Sed_Direccion = @Sed_Direccion,
        Sed_Estado = @Sed_Estado, ID_Ubigeo = @ID_Ubigeo, ID_Empresa = @ID_Empresa
    WHERE ID = @ID;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Returns the rows deleted.
CREATE PROCEDURE Planilla.Eliminar_Sede
    @ID INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Planilla.Sede WHERE ID = @ID;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Exchange rates of a company, one currency and day (tpc_fecha as yyyymmdd).
CREATE TABLE Empresa.TipoCambio (
    id INT IDENTITY(1,1) PRIMARY KEY,
    id_empresa INT NOT NULL,
    id_moneda INT NOT NULL,
    tpc_fecha INT NOT NULL,
    tpc_compra DECIMAL(10,3) NOT NULL,
    tpc_venta DECIMAL(10,3) NOT NULL
);
GO

-- Returns the new rate's id.
CREATE PROCEDURE Empresa.pw_tipocambio_insertar
    @idempresa INT,
    @idmoneda INT,
    @fecha INT,
    @compra FLOAT,
    @venta FLOAT,
    @ip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Empresa.TipoCambio (id_empresa, id_moneda, tpc_fecha, tpc_compra, tpc_venta) VALUES (@idempresa, @idmoneda, @fecha, @compra, @venta);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

-- Returns the rows changed.
CREATE PROCEDURE Empresa.pw_tipocambio_actualizar
    @idempresa INT,
    @codigo INT,
    @idmoneda INT,
    @fecha INT,
    @compra FLOAT,
    @venta FLOAT,
    @ip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Empresa.TipoCambio SET id_moneda = @idmoneda, tpc_fecha = @fecha, tpc_compra = @compra, tpc_venta = @venta
    WHERE id = @codigo AND id_empresa = @idempresa;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Returns the rows deleted.
CREATE PROCEDURE Empresa.pw_tipocambio_eliminar
    @idtipocambio INT,
    @ip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Empresa.TipoCambio WHERE id = @idtipocambio;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The company's rates, newest first; @codigo 0, @idmoneda 0 and a zero or empty @fecha match every rate.
CREATE PROCEDURE Empresa.pr_tipocambio_consultar
    @idempresa INT,
    @codigo INT,
    @idmoneda INT,
    @fecha VARCHAR(15),
    @compra FLOAT,
    @venta FLOAT,
    @nombremoneda VARCHAR(100)
AS
BEGIN
    SELECT t.id, t.tpc_compra, t.tpc_venta, t.id_moneda, m.mon_descripcion AS moneda, t.tpc_fecha, t.id_empresa, e.Emp_Nombre AS empresa
    FROM Empresa.TipoCambio t
    INNER JOIN Empresa.Moneda m ON m.ID = t.id_moneda
    LEFT JOIN Empresa.Empresa e ON e.ID = t.id_empresa
    WHERE t.id_empresa = @idempresa AND (@codigo = 0 OR t.id = @codigo) AND (@idmoneda = 0 OR t.id_moneda = @idmoneda)
        AND (ISNULL(CAST(@fecha AS INT), 0) = 0 OR t.tpc_fecha = CAST(@fecha AS INT))
    ORDER BY t.tpc_fecha DESC, t.id DESC;
END
GO

-- The rate of the currency in force on @fecha (the last one given on or before it), or the latest
-- rate when @fecha is empty.
CREATE PROCEDURE Empresa.pr_tipocambio_consultar_item
    @idempresa INT,
    @idmoneda INT,
    @fecha VARCHAR(15)
AS
BEGIN
    SELECT TOP 1 t.id, t.tpc_compra, t.tpc_venta, t.id_moneda, m.mon_descripcion AS moneda, t.tpc_fecha, t.id_empresa, e.Emp_Nombre AS empresa
    FROM Empresa.TipoCambio t
    INNER JOIN Empresa.Moneda m ON m.ID = t.id_moneda
    LEFT JOIN Empresa.Empresa e ON e.ID = t.id_empresa
    WHERE t.id_empresa = @idempresa AND t.id_moneda = @idmoneda
        AND (ISNULL(@fecha, '') = '' OR t.tpc_fecha <= CAST(@fecha AS INT))
    ORDER BY t.tpc_fecha DESC, t.id DESC;
END
GO

-- The values of one field (@campo: moneda, else the date yyyymmdd) of the company's rates that
-- begin with @valor (@tipo 1) or hold it anywhere (any other @tipo).
CREATE PROCEDURE Empresa.pr_tipocambio_filtrar
    @idempresa INT,
    @campo VARCHAR(100),
    @valor VARCHAR(100),
    @tipo INT
AS
BEGIN
    SELECT DISTINCT v.Valor FROM (
        SELECT CASE @campo WHEN 'moneda' THEN m.mon_descripcion ELSE CONCAT(t.tpc_fecha, '') END AS Valor
        FROM Empresa.TipoCambio t INNER JOIN Empresa.Moneda m ON m.ID = t.id_moneda
        WHERE t.id_empresa = @idempresa) v
    WHERE v.Valor LIKE CASE WHEN @tipo = 1 THEN CONCAT(@valor, '%') ELSE CONCAT('%', @valor, '%') END
    ORDER BY v.Valor;
END
GO

-- Payroll weeks: ID is the week's number in the year, Id_Periodo the month it starts in, dates yyyymmdd.
CREATE TABLE Empresa.Semana (
    Anio INT NOT NULL,
    ID INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Fecha_Ini INT NOT NULL,
    Fecha_Fin INT NOT NULL,
    PRIMARY KEY (Anio, ID)
);
GO

-- Builds the weeks of @anio anew: Monday to Sunday, the first and last cut at the year's ends.
-- Returns how many.
CREATE PROCEDURE Planilla.PL_Semanas
    @anio INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @y INT = @anio - 1;
    -- Day of the week of 1 January (0 Sunday), by Sakamoto's rule.
    DECLARE @dow INT = (@y + @y / 4 - @y / 100 + @y / 400 + 1) % 7;
    DECLARE @mes INT = 1, @dia INT, @diasMes INT, @semana INT = 1, @ini INT = 0;
    DELETE FROM Empresa.Semana WHERE Anio = @anio;
    WHILE @mes <= 12
    BEGIN
        SET @diasMes = CASE WHEN @mes IN (4, 6, 9, 11) THEN 30
            WHEN @mes = 2 THEN CASE WHEN (@anio % 4 = 0 AND @anio % 100 <> 0) OR @anio % 400 = 0 THEN 29 ELSE 28 END
            ELSE 31 END;
        SET @dia = 1;
        WHILE @dia <= @diasMes
        BEGIN
            IF @ini = 0
                SET @ini = @anio * 10000 + @mes * 100 + @dia;
            IF @dow = 0 OR (@mes = 12 AND @dia = 31)
            BEGIN
                INSERT INTO Empresa.Semana (Anio, ID, Id_Periodo, Fecha_Ini, Fecha_Fin)
                VALUES (@anio, @semana, @ini / 100 % 100, @ini, @anio * 10000 + @mes * 100 + @dia);
                SET @semana = @semana + 1;
                SET @ini = 0;
            END
            SET @dow = (@dow + 1) % 7;
            SET @dia = @dia + 1;
        END
        SET @mes = @mes + 1;
    END
    SET @ReturnValue = @semana - 1;
END
GO

CREATE PROCEDURE Empresa.Consultar_Semanas
    @Id_Periodo INT,
    @Anio INT
AS
BEGIN
    SELECT ID, Anio, Fecha_Fin, Fecha_Ini FROM Empresa.Semana WHERE Anio = @Anio AND Id_Periodo = @Id_Periodo ORDER BY ID;
END
GO

-- The years whose payroll weeks are built.
CREATE PROCEDURE Empresa.PWR_Consultar_Anios
AS
BEGIN
    SELECT DISTINCT Anio AS Codigo, CAST(Anio AS VARCHAR(4)) AS Nombre, CAST(Anio AS VARCHAR(4)) AS ID FROM Empresa.Semana ORDER BY Codigo;
END
GO

DECLARE @semanas INT;
EXEC Planilla.PL_Semanas @anio = 2024, @ReturnValue = @semanas OUTPUT;
EXEC Planilla.PL_Semanas @anio = 2025, @ReturnValue = @semanas OUTPUT;
GO

CREATE PROCEDURE Planilla.PWR_Fecha_Hora_Sistema
AS
BEGIN
    SELECT GETDATE() AS Fecha_Hora;
END
GO

-- Payroll settings, one row per company: each Id_ column holds the income, deduction or catalogue
-- entry that plays that part, each Confi_ column a plain value.
CREATE TABLE Planilla.Configuracion (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empresa INT NOT NULL,
    Id_Remuneracion INT NULL, Id_Dominical INT NULL, Id_AsigFamiliar INT NULL, Id_OtrosInafectos INT NULL,
    Id_Gratificacion INT NULL, Id_OtrosAfectos INT NULL, Id_SNP INT NULL, Id_EsSalud INT NULL, Id_DesJudicial INT NULL,
    Id_EsSaludVida INT NULL, Id_Renta5ta INT NULL, Id_OtrosDescuentos INT NULL, Id_IES INT NULL, Id_CSTR INT NULL,
    Confi_HorasLey INT NULL, Confi_HoraMes INT NULL, Id_AFP INT NULL, Id_MesGratificacion1 INT NULL,
    Id_MesGratificacion2 INT NULL, Id_MesEscolatidad INT NULL, Id_Escolaridad INT NULL, Id_QuiebreCaja INT NULL,
    Id_Ley26504 INT NULL, Id_Ley25981 INT NULL, Id_BonificacionEspecial INT NULL, Id_Refrigerio INT NULL,
    Id_Reintegro INT NULL, Id_HoraExtra1 INT NULL, Id_HoraExtra2 INT NULL, Id_HoraExtra3 INT NULL,
    Id_BonoHoraNocturno INT NULL, Confi_DiaMes INT NULL, Confi_DiaSemana INT NULL, Confi_DiaMesLaborable INT NULL,
    Id_TipoContrato INT NULL, Id_BonoRendimiento INT NULL, Id_Subsidio INT NULL, Id_Movilidad INT NULL,
    Confi_MontoBasico FLOAT NULL, Id_EPS INT NULL, Id_Utilidad INT NULL, Id_Vacaciones INT NULL, Id_Artistas INT NULL,
    Id_SeguroAgrario INT NULL, Id_AseguraTuPension INT NULL, Id_DsctoNoDeducibles INT NULL, Id_Tardanza INT NULL,
    Id_Inasistencia INT NULL, Id_CuotaSindical INT NULL, Id_SIS INT NULL, Id_Ley29351 INT NULL,
    Id_MovilidadSupeditada INT NULL, Id_Ley26272 INT NULL, Confi_PorcEPS FLOAT NULL, Confi_AutoGenPersonal BIT NOT NULL,
    Confi_Calcular5Ta BIT NOT NULL, Id_AfpSeguro INT NULL, Id_AfpComision INT NULL, Id_MonedaN INT NULL, Id_MonedaE INT NULL,
    Confi_MontoQuincena FLOAT NULL, Id_IncapacidadLaboral INT NULL, Id_FeriDes INT NULL
);
GO

-- @ID 0 stores the company's settings as new and returns their ID; otherwise updates the settings @ID
-- of the company and returns the rows changed.
CREATE PROCEDURE Empresa.PRW_Mat_Configuracion
    @ID INT, @Id_Remuneracion INT, @Id_Dominical INT, @Id_AsigFamiliar INT, @Id_OtrosInafectos INT,
    @Id_Gratificacion INT, @Id_OtrosAfectos INT, @Id_SNP INT, @Id_EsSalud INT, @Id_DesJudicial INT, @Id_EsSaludVida INT,
    @Id_Renta5ta INT, @Id_OtrosDescuentos INT, @Id_IES INT, @Id_CSTR INT, @Confi_HorasLey INT, @Confi_HoraMes INT,
    @Id_AFP INT, @Id_MesGratificacion1 INT, @Id_MesGratificacion2 INT, @Id_MesEscolatidad INT, @Id_Escolaridad INT,
    @Id_QuiebreCaja INT, @Id_Ley26504 INT, @Id_Ley25981 INT, @Id_BonificacionEspecial INT, @Id_Refrigerio INT,
    @Id_Reintegro INT, @Id_HoraExtra1 INT, @Id_HoraExtra2 INT, @Id_HoraExtra3 INT, @Id_BonoHoraNocturno INT,
    @Confi_DiaMes INT, @Confi_DiaSemana INT, @Confi_DiaMesLaborable INT, @Id_TipoContrato INT, @Id_BonoRendimiento INT,
    @Id_Subsidio INT, @Id_Movilidad INT, @Confi_MontoBasico FLOAT, @Id_EPS INT, @Id_Utilidad INT, @Id_Vacaciones INT,
    @Id_Artistas INT, @Id_SeguroAgrario INT, @Id_AseguraTuPension INT, @Id_DsctoNoDeducibles INT, @Id_Tardanza INT,
    @Id_Inasistencia INT, @Id_CuotaSindical INT, @Id_SIS INT, @Id_Ley29351 INT, @Id_MovilidadSupeditada INT,
    @Id_Ley26272 INT, @Confi_PorcEPS FLOAT, @Confi_AutoGenPersonal BIT, @Confi_Calcular5Ta BIT, @Id_AfpSeguro INT,
    @Id_AfpComision INT, @Id_MonedaN INT, @Id_MonedaE INT, @Confi_MontoQuincena FLOAT, @Id_Empresa INT,
    @Id_IncapacidadLaboral INT, @Id_FeriDes INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    IF @ID = 0
    BEGIN
        INSERT INTO Planilla.Configuracion (Id_Empresa, Id_Remuneracion, Id_Dominical, Id_AsigFamiliar, Id_OtrosInafectos,
            Id_Gratificacion, Id_OtrosAfectos, Id_SNP, Id_EsSalud, Id_DesJudicial, Id_EsSaludVida, Id_Renta5ta,
            Id_OtrosDescuentos, Id_IES, Id_CSTR, Confi_HorasLey, Confi_HoraMes, Id_AFP, Id_MesGratificacion1,
            Id_MesGratificacion2, Id_MesEscolatidad, Id_Escolaridad, Id_QuiebreCaja, Id_Ley26504, Id_Ley25981,
            Id_BonificacionEspecial, Id_Refrigerio, Id_Reintegro, Id_HoraExtra1, Id_HoraExtra2, Id_HoraExtra3,
            Id_BonoHoraNocturno, Confi_DiaMes, Confi_DiaSemana, Confi_DiaMesLaborable, Id_TipoContrato,
            Id_BonoRendimiento, Id_Subsidio, Id_Movilidad, Confi_MontoBasico, Id_EPS, Id_Utilidad,
            Id_Vacaciones, Id_Artistas, Id_SeguroAgrario, Id_AseguraTuPension, Id_DsctoNoDeducibles,
            Id_Tardanza, Id_Inasistencia, Id_CuotaSindical, Id_SIS, Id_Ley29351, Id_MovilidadSupeditada,
            Id_Ley26272, Confi_PorcEPS, Confi_AutoGenPersonal, Confi_Calcular5Ta, Id_AfpSeguro, Id_AfpComision,
            Id_MonedaN, Id_MonedaE, Confi_MontoQuincena, Id_IncapacidadLaboral, Id_FeriDes)
        VALUES (@Id_Empresa, @Id_Remuneracion, @Id_Dominical, @Id_AsigFamiliar, @Id_OtrosInafectos,
            @Id_Gratificacion, @Id_OtrosAfectos, @Id_SNP, @Id_EsSalud, @Id_DesJudicial, @Id_EsSaludVida, @Id_Renta5ta,
            @Id_OtrosDescuentos, @Id_IES, @Id_CSTR, @Confi_HorasLey, @Confi_HoraMes, @Id_AFP, @Id_MesGratificacion1,
            @Id_MesGratificacion2, @Id_MesEscolatidad, @Id_Escolaridad, @Id_QuiebreCaja, @Id_Ley26504, @Id_Ley25981,
            @Id_BonificacionEspecial, @Id_Refrigerio, @Id_Reintegro, @Id_HoraExtra1, @Id_HoraExtra2, @Id_HoraExtra3,
            @Id_BonoHoraNocturno, @Confi_DiaMes, @Confi_DiaSemana, @Confi_DiaMesLaborable, @Id_TipoContrato,
            @Id_BonoRendimiento, @Id_Subsidio, @Id_Movilidad, @Confi_MontoBasico, @Id_EPS, @Id_Utilidad,
            @Id_Vacaciones, @Id_Artistas, @Id_SeguroAgrario, @Id_AseguraTuPension, @Id_DsctoNoDeducibles,
            @Id_Tardanza, @Id_Inasistencia, @Id_CuotaSindical, @Id_SIS, @Id_Ley29351, @Id_MovilidadSupeditada,
            @Id_Ley26272, @Confi_PorcEPS, @Confi_AutoGenPersonal, @Confi_Calcular5Ta, @Id_AfpSeguro, @Id_AfpComision,
            @Id_MonedaN, @Id_MonedaE, @Confi_MontoQuincena, @Id_IncapacidadLaboral, @Id_FeriDes);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.Configuracion SET Id_Remuneracion = @Id_Remuneracion, Id_Dominical = @Id_Dominical,
            Id_AsigFamiliar = @Id_AsigFamiliar, Id_OtrosInafectos = @Id_OtrosInafectos, Id_Gratificacion = @Id_Gratificacion,
            Id_OtrosAfectos = @Id_OtrosAfectos, Id_SNP = @Id_SNP, Id_EsSalud = @Id_EsSalud, Id_DesJudicial = @Id_DesJudicial,
            Id_EsSaludVida = @Id_EsSaludVida, Id_Renta5ta = @Id_Renta5ta, Id_OtrosDescuentos = @Id_OtrosDescuentos,
            Id_IES = @Id_IES, Id_CSTR = @Id_CSTR, Confi_HorasLey = @Confi_HorasLey, Confi_HoraMes = @Confi_HoraMes,
            Id_AFP = @Id_AFP, Id_MesGratificacion1 = @Id_MesGratificacion1, Id_MesGratificacion2 = @Id_MesGratificacion2,
            Id_MesEscolatidad = @Id_MesEscolatidad, Id_Escolaridad = @Id_Escolaridad, Id_QuiebreCaja = @Id_QuiebreCaja,
            Id_Ley26504 = @Id_Ley26504, Id_Ley25981 = @Id_Ley25981, Id_BonificacionEspecial = @Id_BonificacionEspecial,
            Id_Refrigerio = @Id_Refrigerio, Id_Reintegro = @Id_Reintegro, Id_HoraExtra1 = @Id_HoraExtra1,
            Id_HoraExtra2 = @Id_HoraExtra2, Id_HoraExtra3 = @Id_HoraExtra3, Id_BonoHoraNocturno = @Id_BonoHoraNocturno,
            Confi_DiaMes = @Confi_DiaMes, Confi_DiaSemana = @Confi_DiaSemana, Confi_DiaMesLaborable = @Confi_DiaMesLaborable,
            Id_TipoContrato = @Id_TipoContrato, Id_BonoRendimiento = @Id_BonoRendimiento, Id_Subsidio = @Id_Subsidio,
            Id_Movilidad = @Id_Movilidad, Confi_MontoBasico = @Confi_MontoBasico, Id_EPS = @Id_EPS, Id_Utilidad = @Id_Utilidad,
            Id_Vacaciones = @Id_Vacaciones, Id_Artistas = @Id_Artistas, Id_SeguroAgrario = @Id_SeguroAgrario,
            Id_AseguraTuPension = @Id_AseguraTuPension, Id_DsctoNoDeducibles = @Id_DsctoNoDeducibles,
            Id_Tardanza = @Id_Tardanza, Id_Inasistencia = @Id_Inasistencia, Id_CuotaSindical = @Id_CuotaSindical,
            Id_SIS = @Id_SIS, Id_Ley29351 = @Id_Ley29351, Id_MovilidadSupeditada = @Id_MovilidadSupeditada,
            Id_Ley26272 = @Id_Ley26272, Confi_PorcEPS = @Confi_PorcEPS, Confi_AutoGenPersonal = @Confi_AutoGenPersonal,
            Confi_Calcular5Ta = @Confi_Calcular5Ta, Id_AfpSeguro = @Id_AfpSeguro, Id_AfpComision = @Id_AfpComision,
            Id_MonedaN = @Id_MonedaN, Id_MonedaE = @Id_MonedaE, Confi_MontoQuincena = @Confi_MontoQuincena,
            Id_IncapacidadLaboral = @Id_IncapacidadLaboral, Id_FeriDes = @Id_FeriDes
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        SET @ReturnValue = @@ROWCOUNT;
    END
END
GO

CREATE PROCEDURE Planilla.PRW_Consultar_Configuracion
    @Id_Empresa INT
AS
BEGIN
    SELECT ID, Id_Remuneracion, Id_Dominical, Id_AsigFamiliar, Id_OtrosInafectos, Id_Gratificacion, Id_OtrosAfectos,
        Id_SNP, Id_EsSalud, Id_DesJudicial, Id_EsSaludVida, Id_Renta5ta, Id_OtrosDescuentos, Id_IES, Id_CSTR,
        Confi_HorasLey, Confi_HoraMes, Id_AFP, Id_MesGratificacion1, Id_MesGratificacion2, Id_MesEscolatidad,
        Id_Escolaridad, Id_QuiebreCaja, Id_Ley26504, Id_Ley25981, Id_BonificacionEspecial, Id_Refrigerio, Id_Reintegro,
        Id_HoraExtra1, Id_HoraExtra2, Id_HoraExtra3, Id_BonoHoraNocturno, Confi_DiaMes, Confi_DiaSemana,
        Confi_DiaMesLaborable, Id_TipoContrato, Id_BonoRendimiento, Id_Subsidio, Id_Movilidad, Confi_MontoBasico, Id_EPS,
        Id_Utilidad, Id_Vacaciones, Id_Artistas, Id_SeguroAgrario, Id_AseguraTuPension, Id_DsctoNoDeducibles,
        Id_Tardanza, Id_Inasistencia, Id_CuotaSindical, Id_SIS, Id_Ley29351, Id_MovilidadSupeditada, Id_Ley26272,
        Confi_PorcEPS, Confi_AutoGenPersonal, Confi_Calcular5Ta, Id_AfpSeguro, Id_AfpComision, Id_MonedaN, Id_MonedaE,
        Confi_MontoQuincena, Id_IncapacidadLaboral, Id_FeriDes
    FROM Planilla.Configuracion WHERE Id_Empresa = @Id_Empresa ORDER BY ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('003_Empresa.sql');
GO
