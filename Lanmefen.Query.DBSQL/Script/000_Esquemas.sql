-- The schemas of the database, and the record of the applied upgrade scripts.
CREATE SCHEMA Sistemas;
GO
CREATE SCHEMA Empresa;
GO
CREATE SCHEMA Planilla;
GO
CREATE SCHEMA Asistencia;
GO
CREATE SCHEMA Almacen;
GO

CREATE TABLE Sistemas.Upgrade (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    ScriptName VARCHAR(200) NOT NULL
);
INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('000_Esquemas.sql');
GO
