-- Schema Sistemas: users, profiles, pages and permissions.
-- A user's login and password arrive encrypted by the data layer (DataAccess.Encrypt) and are kept
-- as they come; the data layer decrypts them when it lists the users.

CREATE TABLE Sistemas.Perfil (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Per_Descripcion VARCHAR(100) NOT NULL
);
INSERT INTO Sistemas.Perfil (Per_Descripcion) VALUES ('ADMINISTRADOR');
INSERT INTO Sistemas.Perfil (Per_Descripcion) VALUES ('PLANILLERO');
INSERT INTO Sistemas.Perfil (Per_Descripcion) VALUES ('CONSULTA');
GO

-- Id_Attachment is the user's photo; FileName has no source in Sistemas and is listed as NULL.
CREATE TABLE Sistemas.Usuario (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Usr_Nombre VARCHAR(80) NULL,
    Usr_Nombre2 VARCHAR(80) NULL,
    Usr_Apellido VARCHAR(80) NULL,
    Usr_Apellido2 VARCHAR(80) NULL,
    Usr_Login VARCHAR(300) NOT NULL,
    Usr_Clave VARCHAR(300) NOT NULL,
    Usr_Estado INT NOT NULL,
    Id_Empresa INT NOT NULL,
    Id_Rol INT NULL,
    Id_Personal INT NULL,
    Id_Pais INT NULL,
    Id_Ubigeo INT NULL,
    Id_Perfil INT NULL,
    Id_Attachment INT NULL
);
GO

-- The menu of each system: Id_Parent 0 is a top node.
CREATE TABLE Sistemas.Pagina (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Id_Sistema INT NOT NULL,
    Id_Parent INT NOT NULL,
    Seg_Name VARCHAR(100) NOT NULL,
    Seg_File VARCHAR(100) NOT NULL,
    Seg_Open INT NOT NULL,
    Seg_Imagen VARCHAR(100) NOT NULL,
    Seg_Valor VARCHAR(100) NOT NULL,
    Seg_Nivel INT NOT NULL
);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 0, 'Seguridad', '', 1, 'seguridad.png', 'SEG', 1);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 1, 'Usuarios', 'FrmUsuario', 0, 'usuario.png', 'SEG_USUARIO', 2);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 1, 'Roles', 'FrmRol', 0, 'rol.png', 'SEG_ROL', 2);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 0, 'Planilla', '', 1, 'planilla.png', 'PLA', 1);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 4, 'Empleados', 'FrmEmpleado', 0, 'empleado.png', 'PLA_EMPLEADO', 2);
INSERT INTO Sistemas.Pagina (Id_Sistema, Id_Parent, Seg_Name, Seg_File, Seg_Open, Seg_Imagen, Seg_Valor, Seg_Nivel) VALUES (1, 4, 'Calculo de planilla', 'FrmPlanilla', 0, 'calculo.png', 'PLA_CALCULO', 2);
GO

-- The buttons of each page (form).
CREATE TABLE Sistemas.Boton (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Id_Pagina INT NOT NULL,
    Btn_Descripcion VARCHAR(100) NOT NULL
);
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (2, 'Nuevo');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (2, 'Modificar');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (2, 'Eliminar');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (5, 'Nuevo');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (5, 'Modificar');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (5, 'Eliminar');
INSERT INTO Sistemas.Boton (Id_Pagina, Btn_Descripcion) VALUES (5, 'Imprimir');
GO

-- The pages a role may open in a company.
CREATE TABLE Sistemas.Permiso (
    Id_Rol INT NOT NULL,
    Id_Pagina INT NOT NULL,
    Id_Empresa INT NOT NULL,
    Aplicar BIT NOT NULL
);
GO

-- The buttons a user may use.
CREATE TABLE Sistemas.Permiso_Usuario (
    Id_Usuario INT NOT NULL,
    Id_Boton INT NOT NULL,
    Aplicar BIT NOT NULL
);
GO

CREATE PROCEDURE Sistemas.PWR_Insertar_Usuario
    @Usr_Nombre VARCHAR(80),
    @Usr_Login VARCHAR(300),
    @Usr_Clave VARCHAR(300),
    @Id_Empresa INT,
    @Id_Area INT,
    @Id_Rol INT,
    @Id_Personal INT,
    @Usr_LoginMobil VARCHAR(300),
    @Usr_ClaveMobil VARCHAR(300),
    @Usr_Nombre2 VARCHAR(80),
    @Usr_Apellido VARCHAR(80),
    @Usr_Apellido2 VARCHAR(80),
    @Usr_Latitud FLOAT,
    @Usr_Longitud FLOAT,
    @Id_Pais INT,
    @Id_Ubigeo INT,
    @Usr_Token VARCHAR(300),
    @Usr_Type SMALLINT,
    @Usr_Costo INT,
    @Id_Perfil INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    INSERT INTO Sistemas.Usuario (Usr_Nombre, Usr_Nombre2, Usr_Apellido, Usr_Apellido2, Usr_Login, Usr_Clave, Usr_Estado, Id_Empresa, Id_Rol, Id_Personal, Id_Pais, Id_Ubigeo, Id_Perfil)
    VALUES (@Usr_Nombre, @Usr_Nombre2, @Usr_Apellido, @Usr_Apellido2, @Usr_Login, @Usr_Clave, 1, @Id_Empresa, @Id_Rol, @Id_Personal, @Id_Pais, @Id_Ubigeo, @Id_Perfil);
    SET @ReturnValue = SCOPE_IDENTITY();
END
GO

CREATE PROCEDURE Sistemas.PWR_Actualizar_Usuario
    @ID INT,
    @Usr_Nombre VARCHAR(80),
    @Usr_Login VARCHAR(300),
    @Usr_Clave VARCHAR(300),
    @Usr_Estado INT,
    @Id_Area INT,
    @Id_Rol INT,
    @Id_Personal INT,
    @Usr_LoginMobil VARCHAR(300),
    @Usr_ClaveMobil VARCHAR(300),
    @Usr_Nombre2 VARCHAR(80),
    @Usr_Apellido VARCHAR(80),
    @Usr_Apellido2 VARCHAR(80),
    @Usr_Latitud FLOAT,
    @Usr_Longitud FLOAT,
    @Id_Pais INT,
    @Id_Ubigeo INT,
    @Usr_Token VARCHAR(300),
    @Usr_Type SMALLINT,
    @Usr_Costo INT,
    @Id_Lista_Precio INT,
    @Id_Perfil INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    UPDATE Sistemas.Usuario
    SET Usr_Nombre = @Usr_Nombre, Usr_Nombre2 = @Usr_Nombre2, Usr_Apellido = @Usr_Apellido, Usr_Apellido2 = @Usr_Apellido2,
        Usr_Login = @Usr_Login, Usr_Clave = @Usr_Clave, Usr_Estado = @Usr_Estado, Id_Rol = @Id_Rol, Id_Personal = @Id_Personal,
        Id_Pais = @Id_Pais, Id_Ubigeo = @Id_Ubigeo, Id_Perfil = @Id_Perfil
    WHERE Id = @ID;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

CREATE PROCEDURE Sistemas.PWR_Eliminar_Usuario
    @ID INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Sistemas.Usuario WHERE Id = @ID;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The users of a company; @Id_Perfil 0 lists them all, any other value those of that profile.
CREATE PROCEDURE Sistemas.PWR_Consultar_Usuario
    @Id_Empresa INT,
    @Id_Perfil INT
AS
BEGIN
    SELECT u.Usr_Login, u.Usr_Clave, u.Id AS ID, u.Id_Rol, u.Usr_Nombre2, u.Usr_Estado, u.Usr_Nombre, u.Id_Personal,
           u.Usr_Apellido, u.Usr_Apellido2, u.Id_Pais, u.Id_Ubigeo, u.Id_Attachment, NULL AS FileName, r.Rol_Descripcion
    FROM Sistemas.Usuario u LEFT JOIN Sistemas.Rol r ON r.Id = u.Id_Rol
    WHERE u.Id_Empresa = @Id_Empresa AND (@Id_Perfil = 0 OR u.Id_Perfil = @Id_Perfil)
    ORDER BY u.Id;
END
GO

-- The profile held by a user.
CREATE PROCEDURE [Sistemas].[PWR_Consultar_Perfil]
    @Id_Usuario INT
AS
BEGIN
    SELECT p.Id AS ID, p.Per_Descripcion
    FROM Sistemas.Perfil p INNER JOIN Sistemas.Usuario u ON u.Id_Perfil = p.Id
    WHERE u.Id = @Id_Usuario;
END
GO

-- A user of a company by name, with the stored (encrypted) login and password.
CREATE PROCEDURE Sistemas.PR_SISTEMAS_USUARIO_CONSULTAR
    @user VARCHAR(15),
    @empresa VARCHAR(15)
AS
BEGIN
    SELECT Usr_Login AS usr_maillogin, Usr_Clave AS usr_mailpass
    FROM Sistemas.Usuario
    WHERE Usr_Nombre = @user AND Id_Empresa = CAST(@empresa AS INT)
    ORDER BY Id;
END
GO

-- The branches (Planilla.Sede) of a company that the user (by name) of that company may open:
-- Codigo is the branch's id, ID the company.
CREATE PROCEDURE Sistemas.PR_SISTEMAS_USUARIO_EMPRESAS
    @user VARCHAR(15),
    @empresa VARCHAR(15)
AS
BEGIN
    SELECT s.ID AS Codigo, s.Sed_Descripcion AS Nombre, s.ID_Empresa AS ID
    FROM Planilla.Sede s
    WHERE s.ID_Empresa = CAST(@empresa AS INT)
        AND EXISTS (SELECT 1 FROM Sistemas.Usuario u WHERE u.Usr_Nombre = @user AND u.Id_Empresa = s.ID_Empresa)
    ORDER BY s.ID;
END
GO

-- Grants (@Aplicar 1) or withholds (0) a page to a role in a company.
CREATE PROCEDURE Sistemas.PWR_Sistema_Permisos_Insertar
    @Id_Rol INT,
    @Id_Pagina INT,
    @Aplicar INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    IF EXISTS (SELECT 1 FROM Sistemas.Permiso WHERE Id_Rol = @Id_Rol AND Id_Pagina = @Id_Pagina AND Id_Empresa = @Id_Empresa)
    BEGIN
        UPDATE Sistemas.Permiso SET Aplicar = @Aplicar WHERE Id_Rol = @Id_Rol AND Id_Pagina = @Id_Pagina AND Id_Empresa = @Id_Empresa;
        SET @ReturnValue = @@ROWCOUNT;
    END
    ELSE
    BEGIN
        INSERT INTO Sistemas.Permiso (Id_Rol, Id_Pagina, Id_Empresa, Aplicar) VALUES (@Id_Rol, @Id_Pagina, @Id_Empresa, @Aplicar);
        SET @ReturnValue = @@ROWCOUNT;
    END
END
GO

CREATE PROCEDURE Sistemas.PWR_Sistema_Permisos_Eliminar
    @Id_Rol INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Sistemas.Permiso WHERE Id_Rol = @Id_Rol;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- Every page of the system, with Asignar telling whether the role has it in the company.
CREATE PROCEDURE Sistemas.PWR_Consultar_Permisos
    @Id_Rol INT,
    @Id_Empresa INT,
    @Id_Sistema INT
AS
BEGIN
    SELECT p.Id AS ID, p.Id_Parent, p.Seg_Name, p.Seg_File, p.Seg_Open, p.Seg_Imagen, p.Seg_Valor, ISNULL(s.Aplicar, 0) AS Asignar, p.Seg_Nivel
    FROM Sistemas.Pagina p
    LEFT JOIN Sistemas.Permiso s ON s.Id_Pagina = p.Id AND s.Id_Rol = @Id_Rol AND s.Id_Empresa = @Id_Empresa
    WHERE p.Id_Sistema = @Id_Sistema
    ORDER BY p.Id;
END
GO

-- The pages of the system that the user's role has in the company.
CREATE PROCEDURE [Sistemas].[PWR_Consultar_Permisos_Empresa_By_User]
    @Id_Sistema INT,
    @Id_Usuario INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT p.Id AS ID, p.Id_Parent, p.Seg_Name, p.Seg_File, p.Seg_Open, p.Seg_Imagen, p.Seg_Valor, s.Aplicar AS Asignar, p.Seg_Nivel
    FROM Sistemas.Pagina p
    INNER JOIN Sistemas.Permiso s ON s.Id_Pagina = p.Id
    INNER JOIN Sistemas.Usuario u ON u.Id_Rol = s.Id_Rol
    WHERE u.Id = @Id_Usuario AND s.Id_Empresa = @Id_Empresa AND p.Id_Sistema = @Id_Sistema AND s.Aplicar = 1
    ORDER BY p.Id;
END
GO

-- Grants (@Aplicar 1) or withholds (0) to a user the button @Id_Formulario, an ID that
-- PWR_Consultar_Permiso_Usuario lists.
CREATE PROCEDURE Sistemas.PWR_Insertar_Permiso_Usuario
    @Id_Usuario INT,
    @Id_Formulario INT,
    @Aplicar INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    IF EXISTS (SELECT 1 FROM Sistemas.Permiso_Usuario WHERE Id_Usuario = @Id_Usuario AND Id_Boton = @Id_Formulario)
    BEGIN
        UPDATE Sistemas.Permiso_Usuario SET Aplicar = @Aplicar WHERE Id_Usuario = @Id_Usuario AND Id_Boton = @Id_Formulario;
        SET @ReturnValue = @@ROWCOUNT;
    END
    ELSE
    BEGIN
        INSERT INTO Sistemas.Permiso_Usuario (Id_Usuario, Id_Boton, Aplicar) VALUES (@Id_Usuario, @Id_Formulario, @Aplicar);
        SET @ReturnValue = @@ROWCOUNT;
    END
END
GO

CREATE PROCEDURE Sistemas.PWR_Sistema_Permisos_Usuario_Eliminar
    @Id_Usuario INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Sistemas.Permiso_Usuario WHERE Id_Usuario = @Id_Usuario;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The buttons of a page, with Activo telling whether the user may use each.
CREATE PROCEDURE Sistemas.PWR_Consultar_Permiso_Usuario
    @Id_Formulario INT,
    @Id_Usuario INT
AS
BEGIN
    SELECT b.Id AS ID, b.Btn_Descripcion, ISNULL(s.Aplicar, 0) AS Activo
    FROM Sistemas.Boton b
    LEFT JOIN Sistemas.Permiso_Usuario s ON s.Id_Boton = b.Id AND s.Id_Usuario = @Id_Usuario
    WHERE b.Id_Pagina = @Id_Formulario
    ORDER BY b.Id;
END
GO

-- Replaces the button permissions of @Id_Usuario_Paste by those of @Id_Usuario_Copy.
CREATE PROCEDURE Sistemas.PWR_Copiar_Permisos
    @Id_Usuario_Copy INT,
    @Id_Usuario_Paste INT
AS
BEGIN
    DELETE FROM Sistemas.Permiso_Usuario WHERE Id_Usuario = @Id_Usuario_Paste;
    INSERT INTO Sistemas.Permiso_Usuario (Id_Usuario, Id_Boton, Aplicar)
    SELECT @Id_Usuario_Paste, Id_Boton, Aplicar FROM Sistemas.Permiso_Usuario WHERE Id_Usuario = @Id_Usuario_Copy;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('002_Seguridad.sql');
GO
