-- Schema Sistemas: states and roles.
CREATE TABLE Sistemas.Estado (
    Id INT NOT NULL PRIMARY KEY,
    Descripcion VARCHAR(20) NOT NULL
);
INSERT INTO Sistemas.Estado (Id, Descripcion) VALUES (1, 'ACTIVO');
INSERT INTO Sistemas.Estado (Id, Descripcion) VALUES (0, 'INACTIVO');
GO

-- A role with no company is shared by every company.
CREATE TABLE Sistemas.Rol (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Rol_Descripcion VARCHAR(100) NOT NULL,
    Rol_Estado INT NOT NULL,
    Id_Empresa INT NULL
);
INSERT INTO Sistemas.Rol (Rol_Descripcion, Rol_Estado) VALUES ('ADMINISTRADOR', 1);
GO

CREATE PROCEDURE [SISTEMAS].[PW_SISTEMA_ROL_AGREGAR]
    @ReturnValue INT OUTPUT,
    @ds_rol VARCHAR(100)
AS
BEGIN
    INSERT INTO Sistemas.Rol (Rol_Descripcion, Rol_Estado) VALUES (@ds_rol, 1);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE [SISTEMAS].[PW_SISTEMA_ROL_MODIFICAR]
    @ID INT,
    @ds_rol VARCHAR(100),
    @estado_rol INT
AS
BEGIN
    UPDATE Sistemas.Rol SET Rol_Descripcion = @ds_rol, Rol_Estado = @estado_rol WHERE Id = @ID;
END
GO

CREATE PROCEDURE [SISTEMAS].[PW_SISTEMA_ROL_ELIMINAR]
    @Id INT
AS
BEGIN
    DELETE FROM Sistemas.Rol WHERE Id = @Id;
END
GO

CREATE PROCEDURE [SISTEMAS].[PW_SISTEMA_ROL_CONSULTAR]
    @Id_Empresa INT
AS
BEGIN
    SELECT r.Id AS id, r.Rol_Descripcion AS rol_descripcion, r.Rol_Estado AS rol_estado_id, e.Descripcion AS rol_estado_des
    FROM Sistemas.Rol r INNER JOIN Sistemas.Estado e ON e.Id = r.Rol_Estado
    WHERE r.Id_Empresa IS NULL OR r.Id_Empresa = @Id_Empresa
    ORDER BY r.Id;
END
GO

CREATE PROCEDURE [SISTEMAS].[PR_SISTEMA_ROL_ID]
    @Id INT
AS
BEGIN
    SELECT r.Id AS id, r.Rol_Descripcion AS rol_descripcion, r.Rol_Estado AS rol_estado_id, e.Descripcion AS rol_estado_des
    FROM Sistemas.Rol r INNER JOIN Sistemas.Estado e ON e.Id = r.Rol_Estado
    WHERE r.Id = @Id;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('001_Sistemas.sql');
GO
