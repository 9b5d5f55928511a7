-- Schema Planilla: payroll master data. Cost centres, positions and departments of each company;
-- pay item types and pay items (percibo); pension schemes and their monthly commissions; the pay
-- items assigned to workers; benefits and the bonuses paid on them.
-- Workers are those of Planilla.Empleado (005_Empleado.sql), by their id (Id_Empleado).

-- Cost centres of a company. The procedures switch on @Opcion: 1 insert, 2 update, 3 delete;
-- @ReturnValue gives the row's id, or 0 when no row of the company had that id.
CREATE TABLE Planilla.CentroCosto (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Cent_Codigo VARCHAR(5) NOT NULL,
    Cent_Descripcion VARCHAR(100) NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

CREATE PROCEDURE Planilla.PWR_CentroCostoMat
    @Opcion INT,
    @ID INT,
    @Cent_Codigo VARCHAR(5),
    @Cent_Descripcion VARCHAR(100),
    @Id_Empresa VARCHAR(3),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.CentroCosto (Cent_Codigo, Cent_Descripcion, Id_Empresa) VALUES (@Cent_Codigo, @Cent_Descripcion, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.CentroCosto SET Cent_Codigo = @Cent_Codigo, Cent_Descripcion = @Cent_Descripcion
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.CentroCosto WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- Empty text and a zero id leave that filter out; the description matches any part.
CREATE PROCEDURE Planilla.PWR_Consultar_CentroCosto
    @Id_Empresa INT,
    @Descripcion VARCHAR(100),
    @Cent_Codigo VARCHAR(5),
    @ID INT
AS
BEGIN
    SELECT ID AS id, Cent_Descripcion, Cent_Codigo
    FROM Planilla.CentroCosto
    WHERE Id_Empresa = @Id_Empresa
      AND (@ID = 0 OR ID = @ID)
      AND (ISNULL(@Cent_Codigo, '') = '' OR Cent_Codigo = @Cent_Codigo)
      AND (ISNULL(@Descripcion, '') = '' OR Cent_Descripcion LIKE CONCAT('%', @Descripcion, '%'))
    ORDER BY ID;
END
GO

-- Positions (cargos) of a company.
CREATE TABLE Planilla.Cargo (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Car_Cod VARCHAR(5) NOT NULL,
    Car_Descrip VARCHAR(100) NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

CREATE PROCEDURE Planilla.PR_MantCargo
    @Opcion INT,
    @ID INT,
    @Car_Cod VARCHAR(5),
    @Car_Descrip VARCHAR(100),
    @Id_Empresa VARCHAR(3),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Cargo (Car_Cod, Car_Descrip, Id_Empresa) VALUES (@Car_Cod, @Car_Descrip, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Cargo SET Car_Cod = @Car_Cod, Car_Descrip = @Car_Descrip
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.Cargo WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Planilla.PR_Consultar_Cargo
    @IdEmpresa INT,
    @Dep_des VARCHAR(150),
    @ID INT,
    @Car_Cod VARCHAR(5)
AS
BEGIN
    SELECT ID, Car_Descrip, Car_Cod
    FROM Planilla.Cargo
    WHERE Id_Empresa = @IdEmpresa
      AND (@ID = 0 OR ID = @ID)
      AND (ISNULL(@Car_Cod, '') = '' OR Car_Cod = @Car_Cod)
      AND (ISNULL(@Dep_des, '') = '' OR Car_Descrip LIKE CONCAT('%', @Dep_des, '%'))
    ORDER BY ID;
END
GO

-- Filters name the field to search (@campo: Car_Cod, else the description) and return its values:
-- @tipo 1 wants the whole value equal to @valor, any other @tipo a value that contains it.
CREATE PROCEDURE Planilla.Cargo_Filtrar
    @campo VARCHAR(100),
    @valor VARCHAR(100),
    @tipo INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT f.Valor
    FROM (SELECT CASE WHEN @campo = 'Car_Cod' THEN Car_Cod ELSE Car_Descrip END AS Valor
          FROM Planilla.Cargo WHERE Id_Empresa = @Id_Empresa) f
    WHERE (@tipo = 1 AND UPPER(f.Valor) = UPPER(@valor))
       OR (@tipo <> 1 AND f.Valor LIKE CONCAT('%', @valor, '%'))
    ORDER BY f.Valor;
END
GO

-- Departments of a company, with their account in the chart of accounts.
CREATE TABLE Planilla.Departamento (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Dep_Cod VARCHAR(5) NOT NULL,
    Dep_des VARCHAR(100) NOT NULL,
    Dep_CuentaPlan VARCHAR(10) NULL,
    Id_Empresa INT NOT NULL
);
GO

CREATE PROCEDURE Planilla.PR_MantDepartamento
    @Opcion INT,
    @ID INT,
    @Dep_Cod VARCHAR(5),
    @Dep_des VARCHAR(100),
    @Dep_CuentaPlan VARCHAR(10),
    @Id_Empresa VARCHAR(3),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Departamento (Dep_Cod, Dep_des, Dep_CuentaPlan, Id_Empresa) VALUES (@Dep_Cod, @Dep_des, @Dep_CuentaPlan, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Departamento SET Dep_Cod = @Dep_Cod, Dep_des = @Dep_des, Dep_CuentaPlan = @Dep_CuentaPlan
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.Departamento WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Planilla.PR_Consultar_Departamentos
    @IdEmpresa INT,
    @Dep_des VARCHAR(150),
    @ID INT
AS
BEGIN
    SELECT ID, Dep_des, Dep_CuentaPlan, Dep_Cod
    FROM Planilla.Departamento
    WHERE Id_Empresa = @IdEmpresa
      AND (@ID = 0 OR ID = @ID)
      AND (ISNULL(@Dep_des, '') = '' OR Dep_des LIKE CONCAT('%', @Dep_des, '%'))
    ORDER BY ID;
END
GO

-- Same rule as Cargo_Filtrar: @campo Dep_Cod or Dep_CuentaPlan, else the description.
CREATE PROCEDURE Planilla.Departamento_Filtrar
    @campo VARCHAR(100),
    @valor VARCHAR(100),
    @tipo INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT f.Valor
    FROM (SELECT CASE WHEN @campo = 'Dep_Cod' THEN Dep_Cod WHEN @campo = 'Dep_CuentaPlan' THEN Dep_CuentaPlan ELSE Dep_des END AS Valor
          FROM Planilla.Departamento WHERE Id_Empresa = @Id_Empresa) f
    WHERE (@tipo = 1 AND UPPER(f.Valor) = UPPER(@valor))
       OR (@tipo <> 1 AND f.Valor LIKE CONCAT('%', @valor, '%'))
    ORDER BY f.Valor;
END
GO

-- Types of pay items: the groups of SUNAT's PLAME table 22 (ID = group code / 100). TipPer_Clase
-- says what the group is for the payroll: 1 income, 2 deduction, 3 contribution or tax.
CREATE TABLE Planilla.TipoPercibo (
    ID INT NOT NULL PRIMARY KEY,
    TipPer_Des VARCHAR(100) NOT NULL,
    TipPer_Clase INT NOT NULL
);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (1, 'INGRESOS', 1);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (2, 'INGRESOS: ASIGNACIONES', 1);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (3, 'INGRESOS: BONIFICACIONES', 1);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (4, 'INGRESOS: GRATIFICACIONES / AGUINALDOS', 1);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (5, 'INGRESOS: INDEMNIZACIONES', 1);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (6, 'APORTES DEL TRABAJADOR / PENSIONISTA', 3);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (7, 'DESCUENTOS AL TRABAJADOR', 2);
INSERT INTO Planilla.TipoPercibo (ID, TipPer_Des, TipPer_Clase) VALUES (8, 'APORTES DE CARGO DEL EMPLEADOR', 3);
GO

-- @Tipo 0 lists every type, else the types of that class.
CREATE PROCEDURE Planilla.PR_ConsultarTipoPercibo
    @Tipo INT
AS
BEGIN
    SELECT ID, TipPer_Des FROM Planilla.TipoPercibo WHERE @Tipo = 0 OR TipPer_Clase = @Tipo ORDER BY ID;
END
GO

-- Pay items (percibo) of a company. Per_Estado is a Sistemas.Estado; Aud_Ip is the address that
-- last activated or deactivated the item.
CREATE TABLE Planilla.Percibo (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Per_Cod VARCHAR(10) NOT NULL,
    Per_Descrip VARCHAR(150) NOT NULL,
    Per_CuentaContable VARCHAR(15) NULL,
    Per_Monto BIT NOT NULL,
    Per_Porcentaje BIT NOT NULL,
    Per_Variable BIT NOT NULL,
    Per_MontoPorcentaje DECIMAL(12,4) NOT NULL,
    Per_Temporal BIT NOT NULL,
    Per_Proporcional BIT NOT NULL,
    Per_Afp BIT NOT NULL,
    Per_Cate4 BIT NOT NULL,
    Per_Cate5 BIT NOT NULL,
    Per_Formula VARCHAR(150) NULL,
    Per_EsSaludSegReg BIT NOT NULL,
    Per_EsSaludCBSSP BIT NOT NULL,
    Per_EsSaludAgrario BIT NOT NULL,
    Per_EsSaludSCTR BIT NOT NULL,
    Per_ImpuestoSoli BIT NOT NULL,
    Per_Senati BIT NOT NULL,
    Per_SNP BIT NOT NULL,
    Per_EsSaludSeguro BIT NOT NULL,
    Per_ContribSoli BIT NOT NULL,
    Per_EsSaludFondo BIT NOT NULL,
    Per_FondoJubilacion BIT NOT NULL,
    Per_Estado SMALLINT NOT NULL,
    Id_TipoPercibo INT NOT NULL,
    Id_Empresa INT NOT NULL,
    Aud_Ip VARCHAR(20) NULL
);
GO

CREATE PROCEDURE Planilla.PR_MantPercibo
    @Opcion INT,
    @ID INT,
    @Per_Cod VARCHAR(10),
    @Per_Descrip VARCHAR(150),
    @Per_Monto BIT,
    @Per_Porcentaje BIT,
    @Per_Variable BIT,
    @Per_MontoPorcentaje FLOAT,
    @Per_Temporal BIT,
    @Per_Proporcional BIT,
    @Per_Afp BIT,
    @Per_Cate4 BIT,
    @Per_Cate5 BIT,
    @Per_Formula VARCHAR(150),
    @Per_CuentaContable VARCHAR(15),
    @Per_EsSaludSegReg BIT,
    @Per_EsSaludCBSSP BIT,
    @Per_EsSaludAgrario BIT,
    @Per_EsSaludSCTR BIT,
    @Per_ImpuestoSoli BIT,
    @Per_Senati BIT,
    @Per_SNP BIT,
    @Per_EsSaludSeguro BIT,
    @Per_ContribSoli BIT,
    @Per_EsSaludFondo BIT,
    @Per_Estado SMALLINT,
    @Id_Empresa SMALLINT,
    @Id_TipoPercibo VARCHAR(10),
    @Per_Fondo BIT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Percibo (Per_Cod, Per_Descrip, Per_CuentaContable, Per_Monto, Per_Porcentaje, Per_Variable,
            Per_MontoPorcentaje, Per_Temporal, Per_Proporcional, Per_Afp, Per_Cate4, Per_Cate5, Per_Formula,
            Per_EsSaludSegReg, Per_EsSaludCBSSP, Per_EsSaludAgrario, Per_EsSaludSCTR, Per_ImpuestoSoli, Per_Senati,
            Per_SNP, Per_EsSaludSeguro, Per_ContribSoli, Per_EsSaludFondo, Per_FondoJubilacion, Per_Estado,
            Id_TipoPercibo, Id_Empresa)
        VALUES (@Per_Cod, @Per_Descrip, @Per_CuentaContable, @Per_Monto, @Per_Porcentaje, @Per_Variable,
            @Per_MontoPorcentaje, @Per_Temporal, @Per_Proporcional, @Per_Afp, @Per_Cate4, @Per_Cate5, @Per_Formula,
            @Per_EsSaludSegReg, @Per_EsSaludCBSSP, @Per_EsSaludAgrario, @Per_EsSaludSCTR, @Per_ImpuestoSoli, @Per_Senati,
            @Per_SNP, @Per_EsSaludSeguro, @Per_ContribSoli, @Per_EsSaludFondo, @Per_Fondo, @Per_Estado,
            @Id_TipoPercibo, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Percibo SET Per_Cod = @Per_Cod, Per_Descrip = @Per_Descrip, Per_CuentaContable = @Per_CuentaContable,
            Per_Monto = @Per_Monto, Per_Porcentaje = @Per_Porcentaje, Per_Variable = @Per_Variable,
            Per_MontoPorcentaje = @Per_MontoPorcentaje, Per_Temporal = @Per_Temporal, Per_Proporcional = @Per_Proporcional,
            Per_Afp = @Per_Afp, Per_Cate4 = @Per_Cate4, Per_Cate5 = @Per_Cate5, Per_Formula = @Per_Formula,
            Per_EsSaludSegReg = @Per_EsSaludSegReg, Per_EsSaludCBSSP = @Per_EsSaludCBSSP, Per_EsSaludAgrario = @Per_EsSaludAgrario,
            Per_EsSaludSCTR = @Per_EsSaludSCTR, Per_ImpuestoSoli = @Per_ImpuestoSoli, Per_Senati = @Per_Senati,
            Per_SNP = @Per_SNP, Per_EsSaludSeguro = @Per_EsSaludSeguro, Per_ContribSoli = @Per_ContribSoli,
            Per_EsSaludFondo = @Per_EsSaludFondo, Per_FondoJubilacion = @Per_Fondo, Per_Estado = @Per_Estado,
            Id_TipoPercibo = @Id_TipoPercibo
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.Percibo WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- @ReturnValue is the number of items changed: 1, or 0 when there is no item with that id.
CREATE PROCEDURE Planilla.pw_Percibo_Activar
    @idpercibo INT,
    @ip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Planilla.Percibo SET Per_Estado = 1, Aud_Ip = @ip WHERE ID = @idpercibo;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

CREATE PROCEDURE Planilla.pw_Percibo_Inactivar
    @idpercibo INT,
    @ip VARCHAR(20),
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Planilla.Percibo SET Per_Estado = 0, Aud_Ip = @ip WHERE ID = @idpercibo;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The four pay item lists return the same columns. This one: the items of a company in one state,
-- of one type (an empty type gives every type).
CREATE PROCEDURE Planilla.PR_Consultar_Percibo
    @IdEmpresa INT,
    @Id_TipoPercibo VARCHAR(10),
    @Per_Estado SMALLINT
AS
BEGIN
    SELECT p.ID, p.Per_Cod, p.Per_Descrip, p.Per_CuentaContable, p.Per_Monto, p.Per_Porcentaje, p.Per_Variable,
        p.Per_MontoPorcentaje, p.Per_Temporal, p.Per_Proporcional, p.Per_Afp, p.Per_Cate4, p.Per_Cate5, p.Per_Formula,
        p.Per_EsSaludSegReg, p.Per_EsSaludCBSSP, p.Per_EsSaludAgrario, p.Per_EsSaludSCTR, p.Per_ImpuestoSoli, p.Per_Senati,
        p.Per_SNP, p.Per_EsSaludSeguro, p.Per_ContribSoli, p.Per_EsSaludFondo, p.Id_TipoPercibo,
        p.Per_Estado AS Per_Estado_ID, e.Descripcion AS Per_Estado_Nombre, p.Per_FondoJubilacion
    FROM Planilla.Percibo p LEFT JOIN Sistemas.Estado e ON e.Id = p.Per_Estado
    WHERE p.Id_Empresa = @IdEmpresa AND p.Per_Estado = @Per_Estado
      AND (ISNULL(@Id_TipoPercibo, '') = '' OR p.Id_TipoPercibo = @Id_TipoPercibo)
    ORDER BY p.ID;
END
GO

CREATE PROCEDURE Planilla.PR_Consultar_PerciboById
    @ID INT
AS
BEGIN
    SELECT p.ID, p.Per_Cod, p.Per_Descrip, p.Per_CuentaContable, p.Per_Monto, p.Per_Porcentaje, p.Per_Variable,
        p.Per_MontoPorcentaje, p.Per_Temporal, p.Per_Proporcional, p.Per_Afp, p.Per_Cate4, p.Per_Cate5, p.Per_Formula,
        p.Per_EsSaludSegReg, p.Per_EsSaludCBSSP, p.Per_EsSaludAgrario, p.Per_EsSaludSCTR, p.Per_ImpuestoSoli, p.Per_Senati,
        p.Per_SNP, p.Per_EsSaludSeguro, p.Per_ContribSoli, p.Per_EsSaludFondo, p.Id_TipoPercibo,
        p.Per_Estado AS Per_Estado_ID, e.Descripcion AS Per_Estado_Nombre, p.Per_FondoJubilacion
    FROM Planilla.Percibo p LEFT JOIN Sistemas.Estado e ON e.Id = p.Per_Estado
    WHERE p.ID = @ID;
END
GO

-- Every item of a company, in any state, whose type is of the class @Id_TipoPercibo (1 income,
-- 2 deduction, 3 contribution or tax).
CREATE PROCEDURE Planilla.PR_Consultar_Percibo_ALL
    @IdEmpresa INT,
    @Id_TipoPercibo VARCHAR(10)
AS
BEGIN
    SELECT p.ID, p.Per_Cod, p.Per_Descrip, p.Per_CuentaContable, p.Per_Monto, p.Per_Porcentaje, p.Per_Variable,
        p.Per_MontoPorcentaje, p.Per_Temporal, p.Per_Proporcional, p.Per_Afp, p.Per_Cate4, p.Per_Cate5, p.Per_Formula,
        p.Per_EsSaludSegReg, p.Per_EsSaludCBSSP, p.Per_EsSaludAgrario, p.Per_EsSaludSCTR, p.Per_ImpuestoSoli, p.Per_Senati,
        p.Per_SNP, p.Per_EsSaludSeguro, p.Per_ContribSoli, p.Per_EsSaludFondo, p.Id_TipoPercibo,
        p.Per_Estado AS Per_Estado_ID, e.Descripcion AS Per_Estado_Nombre, p.Per_FondoJubilacion
    FROM Planilla.Percibo p
        INNER JOIN Planilla.TipoPercibo t ON t.ID = p.Id_TipoPercibo
        LEFT JOIN Sistemas.Estado e ON e.Id = p.Per_Estado
    WHERE p.Id_Empresa = @IdEmpresa AND t.TipPer_Clase = @Id_TipoPercibo
    ORDER BY p.ID;
END
GO

-- The active items of a company, of the class @Tipo, on which the pension fund's commission is
-- charged (Per_Afp).
CREATE PROCEDURE Planilla.PWR_Consultar_ConceptoComision
    @Id_Empresa INT,
    @Tipo INT
AS
BEGIN
    SELECT p.ID, p.Per_Cod, p.Per_Descrip, p.Per_CuentaContable, p.Per_Monto, p.Per_Porcentaje, p.Per_Variable,
        p.Per_MontoPorcentaje, p.Per_Temporal, p.Per_Proporcional, p.Per_Afp, p.Per_Cate4, p.Per_Cate5, p.Per_Formula,
        p.Per_EsSaludSegReg, p.Per_EsSaludCBSSP, p.Per_EsSaludAgrario, p.Per_EsSaludSCTR, p.Per_ImpuestoSoli, p.Per_Senati,
        p.Per_SNP, p.Per_EsSaludSeguro, p.Per_ContribSoli, p.Per_EsSaludFondo, p.Id_TipoPercibo,
        p.Per_Estado AS Per_Estado_ID, e.Descripcion AS Per_Estado_Nombre, p.Per_FondoJubilacion
    FROM Planilla.Percibo p
        INNER JOIN Planilla.TipoPercibo t ON t.ID = p.Id_TipoPercibo
        LEFT JOIN Sistemas.Estado e ON e.Id = p.Per_Estado
    WHERE p.Id_Empresa = @Id_Empresa AND t.TipPer_Clase = @Tipo AND p.Per_Afp = 1 AND p.Per_Estado = 1
    ORDER BY p.ID;
END
GO

-- Pension schemes for each company type (Id_TipoEmpresa, Globales.gTipoEmpresa: the Codigo of
-- catalogue 19 in Empresa.Catalogo). Seeds: SUNAT's T-Registro table 11 codes, for company type 1
-- (REGIMEN GENERAL). Id_TipoRegimen is the scheme's kind, the Codigo of catalogue 25
-- (Empresa.sp_ConsultarTablas option 25): 1 SISTEMA NACIONAL DE PENSIONES, 2 SISTEMA PRIVADO DE PENSIONES.
CREATE TABLE Planilla.RegimenPensionario (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Reg_Cod VARCHAR(5) NOT NULL,
    Reg_Des VARCHAR(100) NOT NULL,
    Reg_DesCorto VARCHAR(50) NOT NULL,
    Reg_Estado TINYINT NOT NULL,
    Id_TipoRegimen INT NOT NULL,
    Id_TipoEmpresa INT NOT NULL
);
INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
    VALUES ('02', 'DECRETO LEY 19990 - SISTEMA NACIONAL DE PENSIONES - ONP', 'ONP', 1, 1, 1);
INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
    VALUES ('21', 'SPP INTEGRA', 'INTEGRA', 1, 2, 1);
INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
    VALUES ('23', 'SPP PROFUTURO', 'PROFUTURO', 1, 2, 1);
INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
    VALUES ('24', 'SPP PRIMA', 'PRIMA', 1, 2, 1);
INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
    VALUES ('25', 'SPP HABITAT', 'HABITAT', 1, 2, 1);
GO

-- @Opcion 1 insert, 2 update; @ReturnValue as for the other records.
CREATE PROCEDURE Planilla.PR_MantRegimenPensionario
    @Opcion INT,
    @ID INT,
    @Reg_Cod VARCHAR(5),
    @Reg_Des VARCHAR(100),
    @Reg_DesCorto VARCHAR(50),
    @Reg_Estado TINYINT,
    @Id_TipoRegimen INT,
    @Id_TipoEmpresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.RegimenPensionario (Reg_Cod, Reg_Des, Reg_DesCorto, Reg_Estado, Id_TipoRegimen, Id_TipoEmpresa)
        VALUES (@Reg_Cod, @Reg_Des, @Reg_DesCorto, @Reg_Estado, @Id_TipoRegimen, @Id_TipoEmpresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.RegimenPensionario SET Reg_Cod = @Reg_Cod, Reg_Des = @Reg_Des, Reg_DesCorto = @Reg_DesCorto,
            Reg_Estado = @Reg_Estado, Id_TipoRegimen = @Id_TipoRegimen
        WHERE ID = @ID AND Id_TipoEmpresa = @Id_TipoEmpresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- The schemes of a company type, or only scheme @All when it is given, with the name of their kind.
CREATE PROCEDURE Planilla.PR_Consultar_RegimenPensionario
    @All INT = 0,
    @Id_EmpresaId INT
AS
BEGIN
    SELECT r.ID, r.Reg_Des, r.Reg_DesCorto, r.Reg_Cod, r.Id_TipoRegimen, c.Nombre AS TipAfp_Des, r.Reg_Estado
    FROM Planilla.RegimenPensionario r
        LEFT JOIN Empresa.Catalogo c ON c.Opcion = 25 AND c.Codigo = r.Id_TipoRegimen
    WHERE r.Id_TipoEmpresa = @Id_EmpresaId AND (@All = 0 OR r.ID = @All)
    ORDER BY r.ID;
END
GO

-- Commissions of a pension scheme for one month (Id_Periodo 1-12) of one year: the fund's
-- commission (Comi_Monto), the insurable cap (Comi_Tope), the commission on flow and on balance,
-- the insurance premium and the contribution, all in percent except the cap.
CREATE TABLE Planilla.Comision (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_RegPensionario INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Comi_Anio INT NOT NULL,
    Comi_Monto DECIMAL(12,4) NOT NULL,
    Comi_Tope DECIMAL(12,2) NOT NULL,
    Comi_Montflu DECIMAL(12,4) NULL,
    Comi_MontAnu DECIMAL(12,4) NULL,
    Comi_Seguro DECIMAL(12,4) NULL,
    Comi_Aporte DECIMAL(12,4) NULL
);
GO

-- Insertar_Comision sends no @Opcion and is the only call that sends the last four rates; update
-- (2) and delete (3) send @Opcion and leave those rates as they are.
CREATE PROCEDURE Planilla.PR_MatComision
    @Opcion INT = 1,
    @ID INT,
    @Monto FLOAT,
    @Tope FLOAT,
    @Id_RegPensionario INT,
    @Id_Periodo INT,
    @Comi_Anio INT,
    @Flujo FLOAT = NULL,
    @Saldo FLOAT = NULL,
    @Seguro FLOAT = NULL,
    @Aporte FLOAT = NULL,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Comision (Id_RegPensionario, Id_Periodo, Comi_Anio, Comi_Monto, Comi_Tope, Comi_Montflu, Comi_MontAnu, Comi_Seguro, Comi_Aporte)
        VALUES (@Id_RegPensionario, @Id_Periodo, @Comi_Anio, @Monto, @Tope, @Flujo, @Saldo, @Seguro, @Aporte);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Comision SET Comi_Monto = @Monto, Comi_Tope = @Tope, Id_RegPensionario = @Id_RegPensionario,
            Id_Periodo = @Id_Periodo, Comi_Anio = @Comi_Anio
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.Comision WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- With @ID: that commission. Else every active scheme of the company type with its commission for
-- the month; a scheme with none comes with ID -1 and no rates.
CREATE PROCEDURE Planilla.PR_Consultar_Comision
    @Comi_Anio INT = 0,
    @Id_Periodo INT = 0,
    @Id_TipoEmpresa INT = 0,
    @ID INT = 0
AS
BEGIN
    IF @ID > 0
        SELECT c.ID, c.Comi_Monto, c.Comi_Tope, c.Id_RegPensionario, r.Reg_DesCorto, c.Comi_Montflu, c.Comi_MontAnu, c.Comi_Seguro, c.Comi_Aporte
        FROM Planilla.Comision c LEFT JOIN Planilla.RegimenPensionario r ON r.ID = c.Id_RegPensionario
        WHERE c.ID = @ID;
    ELSE
        SELECT ISNULL(c.ID, -1) AS ID, c.Comi_Monto, c.Comi_Tope, r.ID AS Id_RegPensionario, r.Reg_DesCorto, c.Comi_Montflu, c.Comi_MontAnu, c.Comi_Seguro, c.Comi_Aporte
        FROM Planilla.RegimenPensionario r
            LEFT JOIN Planilla.Comision c ON c.Id_RegPensionario = r.ID AND c.Comi_Anio = @Comi_Anio AND c.Id_Periodo = @Id_Periodo
        WHERE r.Id_TipoEmpresa = @Id_TipoEmpresa AND r.Reg_Estado = 1
        ORDER BY r.ID;
END
GO

-- Pay items assigned to a worker with an amount. A temporary one holds for one month (Id_Periodo)
-- of one year (Anio); one with no month holds every month. Perci_Tipo is the caller's Concepto.Tipo.
CREATE TABLE Planilla.PerciboTrabajador (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empleado INT NOT NULL,
    Id_Percibo INT NOT NULL,
    Perci_Monto DECIMAL(12,2) NOT NULL,
    Id_Periodo INT NULL,
    Anio INT NULL,
    Perci_Tipo INT NULL
);
GO

-- A new assignment when @ID is 0, else a change to assignment @ID; @ReturnValue is its id.
CREATE PROCEDURE Planilla.PWR_InsertarPerciboTrabajador
    @ID INT,
    @Id_Empleado INT,
    @Id_Percibo INT,
    @Perci_Monto FLOAT,
    @Id_Periodo FLOAT,
    @Anio FLOAT,
    @Tipo FLOAT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @ID = 0
    BEGIN
        INSERT INTO Planilla.PerciboTrabajador (Id_Empleado, Id_Percibo, Perci_Monto, Id_Periodo, Anio, Perci_Tipo)
        VALUES (@Id_Empleado, @Id_Percibo, @Perci_Monto, @Id_Periodo, @Anio, @Tipo);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.PerciboTrabajador SET Id_Empleado = @Id_Empleado, Id_Percibo = @Id_Percibo, Perci_Monto = @Perci_Monto,
            Id_Periodo = @Id_Periodo, Anio = @Anio, Perci_Tipo = @Tipo
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE PROCEDURE Planilla.PWR_EliminarPerciboTrabajador
    @Id INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    DELETE FROM Planilla.PerciboTrabajador WHERE ID = @Id;
    IF @@ROWCOUNT > 0 SET @ReturnValue = @Id;
END
GO

-- The workers of the branch @Id_Sede that hold the item, with their names and codes.
CREATE PROCEDURE Planilla.PWR_Consultar_Concepto_Trabajador
    @Id_Sede INT,
    @Id_Empresa INT,
    @Id_Percibo INT
AS
BEGIN
    SELECT t.Id_Empleado, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, e.Emple_Cod, t.Perci_Monto, t.ID
    FROM Planilla.PerciboTrabajador t
        INNER JOIN Planilla.Percibo p ON p.ID = t.Id_Percibo
        INNER JOIN Planilla.Empleado e ON e.ID = t.Id_Empleado
    WHERE p.Id_Empresa = @Id_Empresa AND t.Id_Percibo = @Id_Percibo AND e.Id_Sede = @Id_Sede
    ORDER BY t.ID;
END
GO

-- The same for the workers of every branch.
CREATE PROCEDURE Planilla.PWR_Consultar_Concepto_ALL
    @Id_Empresa INT,
    @Id_Percibo INT
AS
BEGIN
    SELECT t.Id_Empleado, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, e.Emple_Cod, t.Perci_Monto, t.ID
    FROM Planilla.PerciboTrabajador t
        INNER JOIN Planilla.Percibo p ON p.ID = t.Id_Percibo
        INNER JOIN Planilla.Empleado e ON e.ID = t.Id_Empleado
    WHERE p.Id_Empresa = @Id_Empresa AND t.Id_Percibo = @Id_Percibo
    ORDER BY t.ID;
END
GO

-- A worker's items in one month: those of that month and those with no month, each with the
-- worker's pension scheme (Id_RegPensionario, Reg_Des) and the fund's commission for that year and
-- month (Comi_Monto, 0 when there is none).
CREATE PROCEDURE Planilla.PWR_Consultar_Precibo
    @Id_empleado INT,
    @Anio INT,
    @Id_Periodo INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT t.ID, t.Id_Percibo, p.Per_Descrip, t.Id_Empleado, e.Id_RegPensionario, r.Reg_Des, ISNULL(c.Comi_Monto, 0) AS Comi_Monto, t.Perci_Monto
    FROM Planilla.PerciboTrabajador t
        INNER JOIN Planilla.Percibo p ON p.ID = t.Id_Percibo
        INNER JOIN Planilla.Empleado e ON e.ID = t.Id_Empleado
        LEFT JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
        LEFT JOIN Planilla.Comision c ON c.Id_RegPensionario = e.Id_RegPensionario AND c.Comi_Anio = @Anio AND c.Id_Periodo = @Id_Periodo
    WHERE t.Id_Empleado = @Id_empleado AND p.Id_Empresa = @Id_Empresa
      AND (t.Id_Periodo IS NULL OR (t.Id_Periodo = @Id_Periodo AND t.Anio = @Anio))
    ORDER BY t.ID;
END
GO

-- Benefits on which bonuses are paid, with their SUNAT PLAME table 22 code. Bene_Calculo 1: the
-- payroll works the amount out; 0: it is entered by hand. Annulled ones (Aud_Anulado) are not offered.
CREATE TABLE Planilla.Beneficios (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Bene_Codigo VARCHAR(4) NOT NULL,
    Bene_Descripcion VARCHAR(100) NOT NULL,
    Bene_Calculo SMALLINT NOT NULL,
    Aud_Anulado BIT NOT NULL
);
INSERT INTO Planilla.Beneficios (Bene_Codigo, Bene_Descripcion, Bene_Calculo, Aud_Anulado) VALUES ('0406', 'GRATIFICACIONES DE FIESTAS PATRIAS Y NAVIDAD - LEY 29351', 1, 0);
INSERT INTO Planilla.Beneficios (Bene_Codigo, Bene_Descripcion, Bene_Calculo, Aud_Anulado) VALUES ('0313', 'BONIFICACION EXTRAORDINARIA TEMPORAL - LEY 29351', 1, 0);
INSERT INTO Planilla.Beneficios (Bene_Codigo, Bene_Descripcion, Bene_Calculo, Aud_Anulado) VALUES ('0904', 'COMPENSACION POR TIEMPO DE SERVICIOS', 1, 0);
INSERT INTO Planilla.Beneficios (Bene_Codigo, Bene_Descripcion, Bene_Calculo, Aud_Anulado) VALUES ('0403', 'GRATIFICACIONES EXTRAORDINARIAS', 0, 0);
INSERT INTO Planilla.Beneficios (Bene_Codigo, Bene_Descripcion, Bene_Calculo, Aud_Anulado) VALUES ('0404', 'AGUINALDOS DE JULIO Y DICIEMBRE', 0, 1);
GO

-- A bonus paid to a worker on a benefit: the header (period, dates) and its lines.
-- Dates are yyyymmdd.
CREATE TABLE Planilla.Bonificacion (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Boni_Periodo INT NOT NULL,
    Boni_Anio INT NOT NULL,
    Boni_NroSemana INT NOT NULL,
    Boni_FechaIncio INT NULL,
    Boni_FechaFin INT NULL,
    Boni_Observacines VARCHAR(350) NULL,
    Id_Empleado INT NOT NULL,
    Id_Empresa INT NOT NULL,
    Id_Beneficio INT NOT NULL
);
GO

-- @Opcion 1 insert, 2 update; @ReturnValue is the header's id, or 0.
CREATE PROCEDURE [Planilla].[PWR_Mant_Bonificacion]
    @Opcion INT,
    @Boni_Periodo INT,
    @Boni_Anio INT,
    @Boni_NroSemana INT,
    @Boni_FechaIncio INT,
    @Boni_FechaFin INT,
    @Boni_Observacines VARCHAR(350),
    @ID INT,
    @Id_Empleado INT,
    @Id_Empresa INT,
    @Id_Beneficio INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Bonificacion (Boni_Periodo, Boni_Anio, Boni_NroSemana, Boni_FechaIncio, Boni_FechaFin, Boni_Observacines, Id_Empleado, Id_Empresa, Id_Beneficio)
        VALUES (@Boni_Periodo, @Boni_Anio, @Boni_NroSemana, @Boni_FechaIncio, @Boni_FechaFin, @Boni_Observacines, @Id_Empleado, @Id_Empresa, @Id_Beneficio);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Bonificacion SET Boni_Periodo = @Boni_Periodo, Boni_Anio = @Boni_Anio, Boni_NroSemana = @Boni_NroSemana,
            Boni_FechaIncio = @Boni_FechaIncio, Boni_FechaFin = @Boni_FechaFin, Boni_Observacines = @Boni_Observacines,
            Id_Empleado = @Id_Empleado, Id_Beneficio = @Id_Beneficio
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

CREATE TABLE Planilla.Bonificacion_Detalle (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Bonificacion INT NULL,
    Boni_Monto DECIMAL(12,2) NOT NULL,
    Boni_MontoLetras VARCHAR(350) NULL,
    Boni_Periodo INT NOT NULL,
    Boni_Anio INT NOT NULL,
    Boni_NroSemana INT NOT NULL,
    Boni_Fecha INT NULL,
    Boni_Obervaciones VARCHAR(350) NULL,
    Boni_FechaIni_Periodo INT NULL,
    Boni_FechaFin_Periodo INT NULL,
    Id_Empleado INT NOT NULL,
    Id_Beneficios INT NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

-- A new line when @ID is 0, else a change to line @ID; @ReturnValue is its id.
CREATE PROCEDURE [Planilla].[PWR_Mant_Bonificacion_Detalle]
    @ID INT,
    @Boni_Monto FLOAT,
    @Boni_Periodo CHAR(4),
    @Boni_Anio INT,
    @Boni_NroSemana INT,
    @Boni_Fecha INT,
    @Boni_MontoLetras VARCHAR(350),
    @Boni_Obervaciones VARCHAR(350),
    @Boni_FechaIni_Periodo INT,
    @Boni_FechaFin_Periodo INT,
    @Id_Empleado INT,
    @Id_Bonificacion INT,
    @Id_Beneficios INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @ID = 0
    BEGIN
        INSERT INTO Planilla.Bonificacion_Detalle (Id_Bonificacion, Boni_Monto, Boni_MontoLetras, Boni_Periodo, Boni_Anio, Boni_NroSemana,
            Boni_Fecha, Boni_Obervaciones, Boni_FechaIni_Periodo, Boni_FechaFin_Periodo, Id_Empleado, Id_Beneficios, Id_Empresa)
        VALUES (@Id_Bonificacion, @Boni_Monto, @Boni_MontoLetras, @Boni_Periodo, @Boni_Anio, @Boni_NroSemana,
            @Boni_Fecha, @Boni_Obervaciones, @Boni_FechaIni_Periodo, @Boni_FechaFin_Periodo, @Id_Empleado, @Id_Beneficios, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.Bonificacion_Detalle SET Id_Bonificacion = @Id_Bonificacion, Boni_Monto = @Boni_Monto, Boni_MontoLetras = @Boni_MontoLetras,
            Boni_Periodo = @Boni_Periodo, Boni_Anio = @Boni_Anio, Boni_NroSemana = @Boni_NroSemana, Boni_Fecha = @Boni_Fecha,
            Boni_Obervaciones = @Boni_Obervaciones, Boni_FechaIni_Periodo = @Boni_FechaIni_Periodo,
            Boni_FechaFin_Periodo = @Boni_FechaFin_Periodo, Id_Empleado = @Id_Empleado, Id_Beneficios = @Id_Beneficios
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- A worker's bonus lines of one period and week, with the benefit's name and the header's dates.
CREATE PROCEDURE Planilla.PWR_Consultar_Bonificaciones
    @Id_Empresa INT,
    @Id_Empleado INT,
    @Boni_Anio INT,
    @Boni_Periodo CHAR(2),
    @Boni_NroSemana INT
AS
BEGIN
    SELECT d.ID, d.Boni_Monto, d.Boni_Fecha, d.Boni_Obervaciones, d.Boni_FechaIni_Periodo, d.Boni_FechaFin_Periodo,
        b.Bene_Descripcion, d.Id_Beneficios, d.Id_Bonificacion, h.Boni_FechaIncio, h.Boni_FechaFin
    FROM Planilla.Bonificacion_Detalle d
        LEFT JOIN Planilla.Beneficios b ON b.ID = d.Id_Beneficios
        LEFT JOIN Planilla.Bonificacion h ON h.ID = d.Id_Bonificacion
    WHERE d.Id_Empresa = @Id_Empresa AND d.Id_Empleado = @Id_Empleado AND d.Boni_Anio = @Boni_Anio
      AND d.Boni_Periodo = @Boni_Periodo AND d.Boni_NroSemana = @Boni_NroSemana
    ORDER BY d.ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('004_Planilla.sql');
GO
