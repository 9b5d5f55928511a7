-- Schema Planilla: the social benefits. Gratificaciones (July and December), CTS (the deposits of
-- May and November), the final settlement (liquidacion), the fifth-category income tax projection
-- with each worker's retention table, and vacations.
-- Reads the workers, their last contract (its worker type) and salaries (Planilla.Empleado,
-- ContratoPersonal, SueldoEmpleado), the months (Planilla.Periodo), the pay items assigned to them
-- (Planilla.PerciboTrabajador, Percibo), positions, branches, pension schemes and their rates
-- (Planilla.Cargo, Sede, RegimenPensionario, Comision) and the shared catalogues (Empresa.Catalogo);
-- the gratificacion lines go where the payroll run keeps a workstation's last calculation
-- (Planilla.Planilla). Dates are INT yyyymmdd.
-- The rules they share:
-- - a month's pay is the salary in force at the month's end plus the worker's active income items
--   of groups 1 to 3 (income, allowances, bonuses) of that month (those of the month and those with
--   no month);
-- - time of service counts months of 30 days: from the first day to the last, both included, the
--   31st counting as the 30th and the last day of February as the 30th; 30 days make a month.

-- The tax unit (UIT) of each year, in soles.
CREATE TABLE Planilla.UIT (
    Anio INT NOT NULL PRIMARY KEY,
    UIT_Monto DECIMAL(12,2) NOT NULL
);
INSERT INTO Planilla.UIT (Anio, UIT_Monto) VALUES (2023, 4950), (2024, 5150), (2025, 5350);
GO

-- A worker's retention table of one year: what the worker was paid elsewhere in the year
-- (Rete_MontoPer) and the tax withheld on it (Rete_MontoRete).
CREATE TABLE Planilla.Retenciones (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empleado INT NOT NULL,
    Rete_Anio INT NOT NULL,
    Rete_MontoPer DECIMAL(12,2) NOT NULL,
    Rete_MontoRete DECIMAL(12,2) NOT NULL
);
GO

-- The company's workers of worker type @Tipo_Empleado (of their last contract; 0: all) with their
-- retention table of @Anio (0 when they have none).
CREATE PROCEDURE Planilla.PWR_Consultar_Retenciones
    @Tipo_Empleado INT,
    @Id_Empresa INT,
    @Anio INT
AS
BEGIN
    SELECT e.ID, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS ApellidoNombre, e.Emple_Cod,
        ISNULL(r.ID, 0) AS Id_Retencion, ISNULL(r.Rete_MontoPer, 0) AS Rete_MontoPer, ISNULL(r.Rete_MontoRete, 0) AS Rete_MontoRete
    FROM Planilla.Empleado e
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    LEFT JOIN Planilla.Retenciones r ON r.Id_Empleado = e.ID AND r.Rete_Anio = @Anio
    WHERE e.Id_Empresa = @Id_Empresa AND (@Tipo_Empleado = 0 OR k.Id_TipoTrabajador = @Tipo_Empleado)
    ORDER BY ApellidoNombre, e.ID;
END
GO

-- @Id_Retencion 0 adds the worker's retention table of @Anio, otherwise changes the table
-- @Id_Retencion; returns its ID, or 0 when there was no such table.
CREATE PROCEDURE Planilla.PWR_Actualizar_Retenciones
    @Id_Retencion INT,
    @Id_Empleado INT,
    @Monto FLOAT,
    @Monto_Rete FLOAT,
    @Anio VARCHAR(4),
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Id_Retencion = 0
    BEGIN
        INSERT INTO Planilla.Retenciones (Id_Empleado, Rete_Anio, Rete_MontoPer, Rete_MontoRete)
        VALUES (@Id_Empleado, CAST(@Anio AS INT), @Monto, @Monto_Rete);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.Retenciones SET Id_Empleado = @Id_Empleado, Rete_Anio = CAST(@Anio AS INT), Rete_MontoPer = @Monto,
            Rete_MontoRete = @Monto_Rete
        WHERE ID = @Id_Retencion;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @Id_Retencion;
    END
END
GO

-- The fifth-category tax of @Anio of the company's workers on the payroll (all with @Todos 1, else
-- those of worker type @Id_TipoTrabajador and branch @Id_Sede, 0 giving all), whatever @Tipo. The
-- salary and items are those in force at the year's end (Basico; allowances of group 2 and other
-- income items, subject to the tax (Per_Cate5), with no month).
-- - "1" to "12": the pay of each month from the month of entry on, of the items subject to the tax;
--   July and December add the gratificacion: that pay for each whole month served in the half-year,
--   a sixth each;
-- - "13" their total, "33" with what the worker was paid elsewhere (its retention table);
-- - "14" the taxable income, "33" less 7 UIT of the year (the last UIT given for an earlier year when
--   the year has none); "15" to "19" the tax of each band: 8% up to 5 UIT, 14% up to 20, 17% up to
--   35, 20% up to 45 and 30% above; "20" the year's tax;
-- - "21" to "32": what each month withholds (Cuota from the month of entry, Desde, on), the year's tax
--   less what was withheld elsewhere, shared out equally among the months from the month of entry on.
-- PWR_Proyectar_Quinta_Categoria works the projection out into Planilla.QuintaCategoria (the company's
-- rows of the year made anew), where this report and the payroll's monthly retention
-- (PWR_Calcular_Lineas_Planilla) read it.
CREATE TABLE Planilla.QuintaCategoria (
    Id_Empresa INT NOT NULL,
    Anio INT NOT NULL,
    Id_Empleado INT NOT NULL,
    Emple_Cod VARCHAR(10) NULL,
    Empleado VARCHAR(150) NULL,
    Car_Descrip VARCHAR(100) NULL,
    Basico DECIMAL(12,2) NOT NULL, Asig_Familiar DECIMAL(12,2) NOT NULL, OtrosAfectos DECIMAL(12,2) NOT NULL,
    M1 DECIMAL(12,2) NOT NULL, M2 DECIMAL(12,2) NOT NULL, M3 DECIMAL(12,2) NOT NULL, M4 DECIMAL(12,2) NOT NULL,
    M5 DECIMAL(12,2) NOT NULL, M6 DECIMAL(12,2) NOT NULL, M7 DECIMAL(12,2) NOT NULL, M8 DECIMAL(12,2) NOT NULL,
    M9 DECIMAL(12,2) NOT NULL, M10 DECIMAL(12,2) NOT NULL, M11 DECIMAL(12,2) NOT NULL, M12 DECIMAL(12,2) NOT NULL,
    Total DECIMAL(12,2) NOT NULL, Afecto DECIMAL(12,2) NOT NULL, T5 DECIMAL(12,2) NOT NULL, T20 DECIMAL(12,2) NOT NULL,
    T35 DECIMAL(12,2) NOT NULL, T45 DECIMAL(12,2) NOT NULL, T50 DECIMAL(12,2) NOT NULL, Renta DECIMAL(12,2) NOT NULL,
    Desde INT NOT NULL, Cuota DECIMAL(12,2) NOT NULL, Remuneracion DECIMAL(12,2) NOT NULL
);
GO

CREATE PROCEDURE Planilla.PWR_Proyectar_Quinta_Categoria
    @Anio INT,
    @Id_Empresa INT,
    @Todos INT,
    @Id_TipoTrabajador INT,
    @Id_Sede INT
AS
BEGIN
    DECLARE @UIT DECIMAL(12,2) = 0;
    SELECT @UIT = UIT_Monto FROM Planilla.UIT WHERE Anio = (SELECT MAX(u.Anio) FROM Planilla.UIT u WHERE u.Anio <= @Anio);
    DELETE FROM Planilla.QuintaCategoria WHERE Id_Empresa = @Id_Empresa AND Anio = @Anio;
    WITH t AS (
        SELECT e.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Empleado,
            ISNULL(g.Car_Descrip, '') AS Car_Descrip, ISNULL(e.Emple_FIngreso, 0) AS Ingreso,
            CASE WHEN ISNULL(e.Emple_FIngreso, 0) < @Anio * 10000 + 101 THEN 1 ELSE e.Emple_FIngreso / 100 % 100 END AS Desde,
            ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                    WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento <= @Anio * 10000 + 1231))), 0) AS Basico,
            ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                WHERE pt.Id_Empleado = e.ID AND p.Per_Estado = 1 AND p.Per_Cate5 = 1 AND p.Id_TipoPercibo = 2 AND pt.Id_Periodo IS NULL), 0) AS Asig_Familiar,
            ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                WHERE pt.Id_Empleado = e.ID AND p.Per_Estado = 1 AND p.Per_Cate5 = 1 AND p.Id_TipoPercibo IN (1, 3) AND pt.Id_Periodo IS NULL), 0) AS OtrosAfectos,
            ISNULL(r.Rete_MontoPer, 0) AS MontoPer, ISNULL(r.Rete_MontoRete, 0) AS MontoRete
        FROM Planilla.Empleado e
        LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
        LEFT JOIN Planilla.Cargo g ON g.ID = e.Id_Cargo
        LEFT JOIN Planilla.Retenciones r ON r.ID = (SELECT MAX(r1.ID) FROM Planilla.Retenciones r1 WHERE r1.Id_Empleado = e.ID AND r1.Rete_Anio = @Anio)
        WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0 AND ISNULL(e.Emple_FIngreso, 0) <= @Anio * 10000 + 1231
            AND EXISTS (SELECT s.ID FROM Planilla.SueldoEmpleado s WHERE s.Id_Empleado = e.ID AND s.Suel_FechaAumento <= @Anio * 10000 + 1231)
            AND (@Todos = 1 OR ((@Id_TipoTrabajador = 0 OR k.Id_TipoTrabajador = @Id_TipoTrabajador) AND (@Id_Sede = 0 OR e.Id_Sede = @Id_Sede)))),
    -- Each month's pay; Sig is the first day of the next month, L the last month of the half-year whose
    -- gratificacion the month pays.
    m AS (
        SELECT t.ID, n.k,
            CASE WHEN n.k < t.Desde THEN 0 ELSE
                (ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                    WHERE s1.Id_Empleado = t.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                        WHERE s2.Id_Empleado = t.ID AND s2.Suel_FechaAumento < n.Sig))), 0)
                + ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                    WHERE pt.Id_Empleado = t.ID AND p.Per_Estado = 1 AND p.Per_Cate5 = 1 AND p.Id_TipoPercibo IN (1, 2, 3)
                        AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = n.k AND pt.Anio = @Anio))), 0))
                * (1 + CASE WHEN n.L = 0 THEN 0
                    WHEN t.Ingreso <= @Anio * 10000 + (n.L - 5) * 100 + 1 THEN 6
                    WHEN t.Ingreso > @Anio * 10000 + n.L * 100 + 1 THEN 0
                    ELSE n.L - t.Ingreso / 100 % 100 + CASE WHEN t.Ingreso % 100 = 1 THEN 1 ELSE 0 END END / 6.0) END AS Pago
        FROM t
        CROSS JOIN (SELECT x.k, CASE WHEN x.k = 12 THEN (@Anio + 1) * 10000 + 101 ELSE @Anio * 10000 + (x.k + 1) * 100 + 1 END AS Sig,
                CASE x.k WHEN 7 THEN 6 WHEN 12 THEN 12 ELSE 0 END AS L
            FROM (SELECT 1 AS k UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6
                UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12) x) n),
    p AS (
        SELECT m.ID,
            ROUND(SUM(CASE WHEN m.k = 1 THEN m.Pago ELSE 0 END), 2) AS M1, ROUND(SUM(CASE WHEN m.k = 2 THEN m.Pago ELSE 0 END), 2) AS M2,
            ROUND(SUM(CASE WHEN m.k = 3 THEN m.Pago ELSE 0 END), 2) AS M3, ROUND(SUM(CASE WHEN m.k = 4 THEN m.Pago ELSE 0 END), 2) AS M4,
            ROUND(SUM(CASE WHEN m.k = 5 THEN m.Pago ELSE 0 END), 2) AS M5, ROUND(SUM(CASE WHEN m.k = 6 THEN m.Pago ELSE 0 END), 2) AS M6,
            ROUND(SUM(CASE WHEN m.k = 7 THEN m.Pago ELSE 0 END), 2) AS M7, ROUND(SUM(CASE WHEN m.k = 8 THEN m.Pago ELSE 0 END), 2) AS M8,
            ROUND(SUM(CASE WHEN m.k = 9 THEN m.Pago ELSE 0 END), 2) AS M9, ROUND(SUM(CASE WHEN m.k = 10 THEN m.Pago ELSE 0 END), 2) AS M10,
            ROUND(SUM(CASE WHEN m.k = 11 THEN m.Pago ELSE 0 END), 2) AS M11, ROUND(SUM(CASE WHEN m.k = 12 THEN m.Pago ELSE 0 END), 2) AS M12
        FROM m GROUP BY m.ID),
    a AS (
        SELECT t.ID, t.Emple_Cod, t.Empleado, t.Car_Descrip, t.Basico, t.Asig_Familiar, t.OtrosAfectos, t.Desde, t.MontoRete,
            p.M1, p.M2, p.M3, p.M4, p.M5, p.M6, p.M7, p.M8, p.M9, p.M10, p.M11, p.M12,
            p.M1 + p.M2 + p.M3 + p.M4 + p.M5 + p.M6 + p.M7 + p.M8 + p.M9 + p.M10 + p.M11 + p.M12 AS Total,
            p.M1 + p.M2 + p.M3 + p.M4 + p.M5 + p.M6 + p.M7 + p.M8 + p.M9 + p.M10 + p.M11 + p.M12 + t.MontoPer AS Remuneracion
        FROM t INNER JOIN p ON p.ID = t.ID),
    b AS (
        SELECT a.*, CASE WHEN a.Remuneracion > 7 * @UIT THEN a.Remuneracion - 7 * @UIT ELSE 0 END AS Afecto FROM a),
    c AS (
        SELECT b.*,
            ROUND(0.08 * CASE WHEN b.Afecto > 5 * @UIT THEN 5 * @UIT ELSE b.Afecto END, 2) AS T5,
            ROUND(0.14 * CASE WHEN b.Afecto <= 5 * @UIT THEN 0 WHEN b.Afecto > 20 * @UIT THEN 15 * @UIT ELSE b.Afecto - 5 * @UIT END, 2) AS T20,
            ROUND(0.17 * CASE WHEN b.Afecto <= 20 * @UIT THEN 0 WHEN b.Afecto > 35 * @UIT THEN 15 * @UIT ELSE b.Afecto - 20 * @UIT END, 2) AS T35,
            ROUND(0.20 * CASE WHEN b.Afecto <= 35 * @UIT THEN 0 WHEN b.Afecto > 45 * @UIT THEN 10 * @UIT ELSE b.Afecto - 35 * @UIT END, 2) AS T45,
            ROUND(0.30 * CASE WHEN b.Afecto <= 45 * @UIT THEN 0 ELSE b.Afecto - 45 * @UIT END, 2) AS T50
        FROM b),
    d AS (
        SELECT c.*, c.T5 + c.T20 + c.T35 + c.T45 + c.T50 AS Renta,
            CASE WHEN c.T5 + c.T20 + c.T35 + c.T45 + c.T50 > c.MontoRete
                THEN ROUND((c.T5 + c.T20 + c.T35 + c.T45 + c.T50 - c.MontoRete) / (13 - c.Desde), 2) ELSE 0 END AS Cuota
        FROM c)
    INSERT INTO Planilla.QuintaCategoria (Id_Empresa, Anio, Id_Empleado, Emple_Cod, Empleado, Car_Descrip, Basico, Asig_Familiar,
        OtrosAfectos, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12, Total, Afecto, T5, T20, T35, T45, T50, Renta, Desde, Cuota,
        Remuneracion)
    SELECT @Id_Empresa, @Anio, d.ID, d.Emple_Cod, d.Empleado, d.Car_Descrip, d.Basico, d.Asig_Familiar, d.OtrosAfectos,
        d.M1, d.M2, d.M3, d.M4, d.M5, d.M6, d.M7, d.M8, d.M9, d.M10, d.M11, d.M12, d.Total, d.Afecto, d.T5, d.T20, d.T35, d.T45,
        d.T50, d.Renta, d.Desde, d.Cuota, d.Remuneracion
    FROM d;
END
GO

CREATE PROCEDURE Planilla.PWR_Calcular_Quinta_Categoria
    @Anio INT,
    @Id_Empresa INT,
    @Todos INT,
    @Id_TipoTrabajador INT,
    @Id_Sede INT,
    @Tipo INT
AS
BEGIN
    EXEC Planilla.PWR_Proyectar_Quinta_Categoria @Anio = @Anio, @Id_Empresa = @Id_Empresa, @Todos = @Todos,
        @Id_TipoTrabajador = @Id_TipoTrabajador, @Id_Sede = @Id_Sede;
    SELECT d.Emple_Cod, d.Empleado, d.Car_Descrip, d.Basico, d.Asig_Familiar, d.OtrosAfectos,
        d.M1 AS [1], d.M2 AS [2], d.M3 AS [3], d.M4 AS [4], d.M5 AS [5], d.M6 AS [6], d.M7 AS [7], d.M8 AS [8], d.M9 AS [9],
        d.M10 AS [10], d.M11 AS [11], d.M12 AS [12], d.Total AS [13], d.Afecto AS [14], d.T5 AS [15], d.T20 AS [16], d.T35 AS [17],
        d.T45 AS [18], d.T50 AS [19], d.Renta AS [20],
        CASE WHEN d.Desde <= 1 THEN d.Cuota ELSE 0 END AS [21], CASE WHEN d.Desde <= 2 THEN d.Cuota ELSE 0 END AS [22],
        CASE WHEN d.Desde <= 3 THEN d.Cuota ELSE 0 END AS [23], CASE WHEN d.Desde <= 4 THEN d.Cuota ELSE 0 END AS [24],
        CASE WHEN d.Desde <= 5 THEN d.Cuota ELSE 0 END AS [25], CASE WHEN d.Desde <= 6 THEN d.Cuota ELSE 0 END AS [26],
        CASE WHEN d.Desde <= 7 THEN d.Cuota ELSE 0 END AS [27], CASE WHEN d.Desde <= 8 THEN d.Cuota ELSE 0 END AS [28],
        CASE WHEN d.Desde <= 9 THEN d.Cuota ELSE 0 END AS [29], CASE WHEN d.Desde <= 10 THEN d.Cuota ELSE 0 END AS [30],
        CASE WHEN d.Desde <= 11 THEN d.Cuota ELSE 0 END AS [31], d.Cuota AS [32], d.Remuneracion AS [33]
    FROM Planilla.QuintaCategoria d
    WHERE d.Id_Empresa = @Id_Empresa AND d.Anio = @Anio
    ORDER BY d.Empleado, d.Id_Empleado;
END
GO

-- The gratificacion of the company's workers on the payroll (of branch @Id_Sede, worker @Id_Empleado
-- and worker type @Id_TipoTrabajador of the last contract: 0 gives all) who have a salary by @FAl,
-- for the six months that end in the month of @FAl, those before the month of @FDel left out.
-- Numero_1 is the pay of the last month, Numero_6 of the first; a month counts when the worker
-- served it whole (came in by its first day). Basico is the salary in force on @FAl, Promedio the
-- average pay of the months that count and Total the gratificacion: a sixth of each month's pay.
-- The dates, week and kind of calculation of the payroll are kept only when it is generated.
CREATE PROCEDURE Planilla.PWR_Calcular_Gratificaciones
    @Id_Empresa INT,
    @Id_Sede INT,
    @FechaProceso INT,
    @Mes INT,
    @Anio VARCHAR(4),
    @Semana INT,
    @Fechapago INT,
    @FDel INT,
    @FAl INT,
    @TipoCalculo INT,
    @Id_Empleado INT,
    @Id_TipoTrabajador INT
AS
BEGIN
    -- Months numbered from January of year 0.
    DECLARE @Ultimo INT = @FAl / 10000 * 12 + @FAl / 100 % 100 - 1;
    DECLARE @Primero INT = @FDel / 10000 * 12 + @FDel / 100 % 100 - 1;
    SELECT g.Emple_Cod, g.ID, g.Nombre, g.Basico,
        CASE WHEN g.Meses = 0 THEN 0 ELSE ROUND((g.N1 + g.N2 + g.N3 + g.N4 + g.N5 + g.N6) / g.Meses, 2) END AS Promedio,
        ROUND((g.N1 + g.N2 + g.N3 + g.N4 + g.N5 + g.N6) / 6.0, 2) AS Total,
        g.N6 AS Numero_6, g.N5 AS Numero_5, g.N4 AS Numero_4, g.N3 AS Numero_3, g.N2 AS Numero_2, g.N1 AS Numero_1
    FROM (SELECT x.ID, x.Emple_Cod, x.Nombre, x.Basico, SUM(x.Cuenta) * 1.0 AS Meses,
            SUM(CASE WHEN x.k = 1 THEN x.Pago ELSE 0 END) AS N1, SUM(CASE WHEN x.k = 2 THEN x.Pago ELSE 0 END) AS N2,
            SUM(CASE WHEN x.k = 3 THEN x.Pago ELSE 0 END) AS N3, SUM(CASE WHEN x.k = 4 THEN x.Pago ELSE 0 END) AS N4,
            SUM(CASE WHEN x.k = 5 THEN x.Pago ELSE 0 END) AS N5, SUM(CASE WHEN x.k = 6 THEN x.Pago ELSE 0 END) AS N6
        FROM (SELECT e.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre, n.k,
                ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                    WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                        WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento <= @FAl))), 0) AS Basico,
                CASE WHEN n.Mes >= @Primero AND ISNULL(e.Emple_FIngreso, 0) <= n.Ini THEN 1 ELSE 0 END AS Cuenta,
                CASE WHEN n.Mes >= @Primero AND ISNULL(e.Emple_FIngreso, 0) <= n.Ini THEN
                    ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                        WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                            WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento < n.Sig))), 0)
                    + ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                        WHERE pt.Id_Empleado = e.ID AND p.Per_Estado = 1 AND p.Id_TipoPercibo IN (1, 2, 3)
                            AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = n.Mes % 12 + 1 AND pt.Anio = n.Mes / 12))), 0)
                ELSE 0 END AS Pago
            FROM Planilla.Empleado e
            CROSS JOIN (SELECT y.k, y.Mes, y.Mes / 12 * 10000 + (y.Mes % 12 + 1) * 100 + 1 AS Ini,
                    (y.Mes + 1) / 12 * 10000 + ((y.Mes + 1) % 12 + 1) * 100 + 1 AS Sig
                FROM (SELECT z.k, @Ultimo - z.k + 1 AS Mes FROM (SELECT 1 AS k UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
                    UNION ALL SELECT 5 UNION ALL SELECT 6) z) y) n
            LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
            WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
                AND EXISTS (SELECT s.ID FROM Planilla.SueldoEmpleado s WHERE s.Id_Empleado = e.ID AND s.Suel_FechaAumento <= @FAl)
                AND (@Id_Sede = 0 OR e.Id_Sede = @Id_Sede) AND (@Id_Empleado = 0 OR e.ID = @Id_Empleado)
                AND (@Id_TipoTrabajador = 0 OR k.Id_TipoTrabajador = @Id_TipoTrabajador)) x
        GROUP BY x.ID, x.Emple_Cod, x.Nombre, x.Basico) g
    ORDER BY g.Nombre, g.ID;
END
GO

-- The gratificacion payroll of month @Mes (July pays January to June, December July to December),
-- figured as PWR_Calcular_Gratificaciones does on the salaries in force, or on @Basico in their place
-- when it is above 0, becomes the workstation's last calculation (Plani_Tipo GRATIFICACION): one line
-- per worker with the salary (Plani_EmpBasico), the days of the months that count (Plani_Dias) and
-- the gratificacion as its income and net pay; a gratificacion bears no deduction or contribution.
-- @ReturnValue is the number of lines.
CREATE PROCEDURE Planilla.PWR_Generar_Planilla_Gratificaciones
    @Id_Empresa INT,
    @Id_Sede INT,
    @FechaProceso INT,
    @Mes INT,
    @Anio VARCHAR(4),
    @Semana INT,
    @Fechapago INT,
    @TipoCalculo INT,
    @Id_Empleado INT,
    @Id_TipoTrabajador INT,
    @Maquina VARCHAR(150),
    @Basico FLOAT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    DECLARE @Fin INT = CASE WHEN @Mes <= 7 THEN 6 ELSE 12 END;
    DECLARE @Ultimo INT = @Ejercicio * 12 + @Fin - 1;
    DECLARE @FAl INT = @Ejercicio * 10000 + CASE WHEN @Fin = 6 THEN 630 ELSE 1231 END;
    DELETE FROM Planilla.Planilla WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina;
    INSERT INTO Planilla.Planilla (Plani_Tipo, Plani_Maquina, Id_Empresa, Plani_Anio, Plani_Mes, Plani_Semana, Plani_FechaProceso,
        Plani_FechaPago, Plani_FDel, Plani_FAl, Plani_TipoCalculo, Id_Empleado, Id_Sede, Id_TipoTrabajador, Plani_CodEmple,
        Plani_NombresApellidos, Plani_Cargo, Plani_Categoria, Plani_sede, Plani_Regimen, Plani_EmpBasico, Plani_Dias, Plani_Basico,
        Plani_IngFamiliar, Plani_TotalNetoIngreso, Plani_EgreQuinta, Plani_EgreSnp, Plani_EgreAporteAfpMonto,
        Plani_EgreSeguroAfpMonto, Plani_EgreComisionAfpMonto, Plani_EgreAfpTotal, Plani_EgrePrestamo, Plani_DescuentoNoDeducible,
        Plani_TotalEgreso, Plani_AporteEsSalud, Plani_EgreLey26272, Plani_TotalAporte, Plani_NetoPagar)
    SELECT 'GRATIFICACION', @Maquina, @Id_Empresa, @Ejercicio, @Mes, @Semana, @FechaProceso, @Fechapago, @Ejercicio * 10000 + (@Fin - 5) * 100 + 1,
        @FAl, @TipoCalculo, g.ID, e.Id_Sede, k.Id_TipoTrabajador, e.Emple_Cod,
        CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres), c.Car_Descrip, ca.Nombre, d.Sed_Descripcion, r.Reg_DesCorto,
        g.Basico, g.Meses * 30, ROUND(g.Pagos / 6.0, 2), 0, ROUND(g.Pagos / 6.0, 2), 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, ROUND(g.Pagos / 6.0, 2)
    FROM (SELECT x.ID, x.Basico, SUM(x.Cuenta) AS Meses, SUM(x.Pago) AS Pagos
        FROM (SELECT e.ID,
                CASE WHEN @Basico > 0 THEN @Basico ELSE ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID)
                    FROM Planilla.SueldoEmpleado s1 WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento)
                        FROM Planilla.SueldoEmpleado s2 WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento <= @FAl))), 0) END AS Basico,
                CASE WHEN ISNULL(e.Emple_FIngreso, 0) <= n.Ini THEN 1 ELSE 0 END AS Cuenta,
                CASE WHEN ISNULL(e.Emple_FIngreso, 0) <= n.Ini THEN
                    CASE WHEN @Basico > 0 THEN @Basico ELSE ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID)
                        FROM Planilla.SueldoEmpleado s1 WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento)
                            FROM Planilla.SueldoEmpleado s2 WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento < n.Sig))), 0) END
                    + ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                        WHERE pt.Id_Empleado = e.ID AND p.Per_Estado = 1 AND p.Id_TipoPercibo IN (1, 2, 3)
                            AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = n.Mes % 12 + 1 AND pt.Anio = n.Mes / 12))), 0)
                ELSE 0 END AS Pago
            FROM Planilla.Empleado e
            CROSS JOIN (SELECT y.Mes, y.Mes / 12 * 10000 + (y.Mes % 12 + 1) * 100 + 1 AS Ini,
                    (y.Mes + 1) / 12 * 10000 + ((y.Mes + 1) % 12 + 1) * 100 + 1 AS Sig
                FROM (SELECT @Ultimo - z.k + 1 AS Mes FROM (SELECT 1 AS k UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
                    UNION ALL SELECT 5 UNION ALL SELECT 6) z) y) n
            LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
            WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
                AND EXISTS (SELECT s.ID FROM Planilla.SueldoEmpleado s WHERE s.Id_Empleado = e.ID AND s.Suel_FechaAumento <= @FAl)
                AND (@Id_Sede = 0 OR e.Id_Sede = @Id_Sede) AND (@Id_Empleado = 0 OR e.ID = @Id_Empleado)
                AND (@Id_TipoTrabajador = 0 OR k.Id_TipoTrabajador = @Id_TipoTrabajador)) x
        GROUP BY x.ID, x.Basico) g
    INNER JOIN Planilla.Empleado e ON e.ID = g.ID
    LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
    LEFT JOIN Planilla.Cargo c ON c.ID = e.Id_Cargo
    LEFT JOIN Empresa.Catalogo ca ON ca.Opcion = 9 AND ca.Codigo = e.Id_Categoria
    LEFT JOIN Planilla.Sede d ON d.ID = e.Id_Sede
    LEFT JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The CTS deposits that were stored, one row per worker and period.
CREATE TABLE Planilla.CTS (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empresa INT NOT NULL,
    Id_Tipo_Trabajador INT NOT NULL,
    Id_Empleado INT NOT NULL,
    CTS_Periodo VARCHAR(80) NOT NULL,
    CTS_Fecha INT NULL,
    CTS_FIni INT NULL,
    CTS_FFin INT NULL,
    CTS_MesLab INT NOT NULL,
    CTS_DiasLab INT NOT NULL,
    CTS_Categoria VARCHAR(150) NULL,
    CTS_RemuSemestral DECIMAL(12,2) NOT NULL,
    CTS_PromeRemune DECIMAL(12,2) NOT NULL,
    CTS_PromeGrati DECIMAL(12,2) NOT NULL,
    CTS_TotalProme DECIMAL(12,2) NOT NULL,
    CTS_TotalMeses INT NOT NULL,
    CTS_TotalDias INT NOT NULL,
    CTS_TotMesLab INT NOT NULL,
    CTS_TotDiasLab INT NOT NULL,
    CTS_TotalCTS_S DECIMAL(12,2) NOT NULL,
    CTS_Total_CTS_D DECIMAL(12,2) NOT NULL,
    CTS_Cambio DECIMAL(12,3) NOT NULL,
    CTS_AsigFamiliar DECIMAL(12,2) NOT NULL,
    CTS_Bonificacion DECIMAL(12,2) NOT NULL,
    CTS_Comision DECIMAL(12,2) NOT NULL,
    CTS_HorasExtras DECIMAL(12,2) NOT NULL,
    CTS_Otros DECIMAL(12,2) NOT NULL,
    CTS_DiasFalta INT NOT NULL,
    CTS_Tardanzas INT NOT NULL
);
GO

-- The CTS of the period from @FechaIni to @FechaFin of the company's workers on the payroll (of
-- worker type @Id_TipoTrabajador of the last contract; 0 gives all) who came in and have a salary by
-- @FechaFin; ID is 0 as nothing is stored yet, and @Semana plays no part.
-- - CTS_MesLab, CTS_DiasLab: the time served in the period, from @FechaIni or the day of entry;
--   CTS_TotMesLab and CTS_TotDiasLab the same; CTS_TotalMeses and CTS_TotalDias the period's length;
-- - CTS_PromeRemune: the pay of the month of @FechaFin (CTS_AsigFamiliar, CTS_Bonificacion and
--   CTS_Otros: its items of groups 2, 3 and 1; commissions and overtime are not kept: 0);
--   CTS_RemuSemestral that pay for the time served;
-- - CTS_PromeGrati: a sixth of the gratificacion of the whole months served (at most six), a sixth
--   of the pay each; CTS_TotalProme the two together;
-- - CTS_TotalCTS_S: a twelfth of CTS_TotalProme for each month served and a 360th for each day;
--   CTS_Total_CTS_D the same at the exchange rate @Cambio (0 without one).
CREATE PROCEDURE Planilla.PWR_Calcular_CTS
    @Id_Empresa INT,
    @Periodo VARCHAR(80),
    @Semana INT,
    @Fecha INT,
    @FechaIni INT,
    @FechaFin INT,
    @Id_TipoTrabajador INT,
    @Cambio FLOAT
AS
BEGIN
    DECLARE @Mes INT = @FechaFin / 100 % 100;
    DECLARE @Anio INT = @FechaFin / 10000;
    -- The day @FechaFin counts as, in months of 30 days.
    DECLARE @DiaFin INT = CASE WHEN @FechaFin % 100 >= 30 OR (@Mes = 2 AND (@FechaFin % 100 = 29 OR (@FechaFin % 100 = 28
        AND NOT (@Anio % 4 = 0 AND (@Anio % 100 <> 0 OR @Anio % 400 = 0))))) THEN 30 ELSE @FechaFin % 100 END;
    WITH t AS (
        SELECT e.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, ca.Nombre AS Categoria,
            CASE WHEN ISNULL(e.Emple_FIngreso, 0) > @FechaIni THEN e.Emple_FIngreso ELSE @FechaIni END AS Desde,
            ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                    WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento <= @FechaFin))), 0) AS Basico,
            ISNULL(i.Asignacion, 0) AS Asignacion, ISNULL(i.Bonificacion, 0) AS Bonificacion, ISNULL(i.Otros, 0) AS Otros
        FROM Planilla.Empleado e
        LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
        LEFT JOIN Empresa.Catalogo ca ON ca.Opcion = 9 AND ca.Codigo = e.Id_Categoria
        LEFT JOIN (SELECT pt.Id_Empleado, SUM(CASE WHEN p.Id_TipoPercibo = 2 THEN pt.Perci_Monto ELSE 0 END) AS Asignacion,
                SUM(CASE WHEN p.Id_TipoPercibo = 3 THEN pt.Perci_Monto ELSE 0 END) AS Bonificacion,
                SUM(CASE WHEN p.Id_TipoPercibo = 1 THEN pt.Perci_Monto ELSE 0 END) AS Otros
            FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
            WHERE p.Per_Estado = 1 AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = @Mes AND pt.Anio = @Anio))
            GROUP BY pt.Id_Empleado) i ON i.Id_Empleado = e.ID
        WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0 AND ISNULL(e.Emple_FIngreso, 0) <= @FechaFin
            AND EXISTS (SELECT s.ID FROM Planilla.SueldoEmpleado s WHERE s.Id_Empleado = e.ID AND s.Suel_FechaAumento <= @FechaFin)
            AND (@Id_TipoTrabajador = 0 OR k.Id_TipoTrabajador = @Id_TipoTrabajador)),
    d AS (
        SELECT t.*, t.Basico + t.Asignacion + t.Bonificacion + t.Otros AS Remuneracion,
            (@Anio - t.Desde / 10000) * 360 + (@Mes - t.Desde / 100 % 100) * 30 + @DiaFin
                - CASE WHEN t.Desde % 100 > 30 THEN 30 ELSE t.Desde % 100 END + 1 AS Dias,
            (@Anio - @FechaIni / 10000) * 360 + (@Mes - @FechaIni / 100 % 100) * 30 + @DiaFin
                - CASE WHEN @FechaIni % 100 > 30 THEN 30 ELSE @FechaIni % 100 END + 1 AS DiasPeriodo
        FROM t),
    c AS (
        SELECT d.*, ROUND(d.Remuneracion * CASE WHEN d.Dias / 30 > 6 THEN 6 ELSE d.Dias / 30 END / 36.0, 2) AS Grati FROM d)
    SELECT c.Emple_Cod, c.ID AS Id_Empleado, 0 AS ID, c.Nombres, c.Dias / 30 AS CTS_MesLab, c.Dias % 30 AS CTS_DiasLab,
        @Fecha AS CTS_Fecha, @FechaIni AS CTS_FIni, @FechaFin AS CTS_FFin, c.Categoria AS CTS_Categoria,
        ROUND(c.Remuneracion * c.Dias / 30.0, 2) AS CTS_RemuSemestral, c.Remuneracion AS CTS_PromeRemune, c.Grati AS CTS_PromeGrati,
        c.Remuneracion + c.Grati AS CTS_TotalProme, c.DiasPeriodo / 30 AS CTS_TotalMeses, c.DiasPeriodo % 30 AS CTS_TotalDias,
        c.Dias / 30 AS CTS_TotMesLab, c.Dias % 30 AS CTS_TotDiasLab, ROUND((c.Remuneracion + c.Grati) * c.Dias / 360.0, 2) AS CTS_TotalCTS_S,
        CASE WHEN @Cambio > 0 THEN ROUND(ROUND((c.Remuneracion + c.Grati) * c.Dias / 360.0, 2) / @Cambio, 2) ELSE 0 END AS CTS_Total_CTS_D,
        @Cambio AS CTS_Cambio, c.Asignacion AS CTS_AsigFamiliar, c.Bonificacion AS CTS_Bonificacion, 0 AS CTS_Comision,
        0 AS CTS_HorasExtras, c.Otros AS CTS_Otros, @Periodo AS CTS_Periodo, 0 AS CTS_DiasFalta, 0 AS CTS_Tardanzas
    FROM c
    ORDER BY c.Nombres, c.ID;
END
GO

-- @ID 0 stores a worker's CTS of the company and returns its ID; otherwise changes the CTS @ID of the
-- company and returns @ID, or 0 when there was no such CTS.
CREATE PROCEDURE Planilla.PWR_Insertar_CTS
    @CTS_MesLab INT,
    @CTS_DiasLab INT,
    @CTS_Fecha INT,
    @CTS_FIni INT,
    @CTS_FFin INT,
    @CTS_Categoria VARCHAR(150),
    @CTS_RemuSemestral FLOAT,
    @CTS_PromeRemune FLOAT,
    @CTS_PromeGrati FLOAT,
    @CTS_TotalProme FLOAT,
    @CTS_TotalMeses INT,
    @CTS_TotalDias INT,
    @CTS_TotMesLab INT,
    @CTS_TotDiasLab INT,
    @CTS_TotalCTS_S FLOAT,
    @CTS_Total_CTS_D FLOAT,
    @CTS_Cambio FLOAT,
    @CTS_AsigFamiliar FLOAT,
    @CTS_Bonificacion FLOAT,
    @CTS_Comision FLOAT,
    @CTS_HorasExtras FLOAT,
    @CTS_Otros FLOAT,
    @Id_Empleado INT,
    @CTS_Periodo VARCHAR(80),
    @CTS_DiasFalta INT,
    @CTS_Tardanzas INT,
    @Id_Empresa INT,
    @Id_Tipo_Trabajador INT,
    @ID INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @ID = 0
    BEGIN
        INSERT INTO Planilla.CTS (Id_Empresa, Id_Tipo_Trabajador, Id_Empleado, CTS_Periodo, CTS_Fecha, CTS_FIni, CTS_FFin, CTS_MesLab,
            CTS_DiasLab, CTS_Categoria, CTS_RemuSemestral, CTS_PromeRemune, CTS_PromeGrati, CTS_TotalProme, CTS_TotalMeses, CTS_TotalDias,
            CTS_TotMesLab, CTS_TotDiasLab, CTS_TotalCTS_S, CTS_Total_CTS_D, CTS_Cambio, CTS_AsigFamiliar, CTS_Bonificacion, CTS_Comision,
            CTS_HorasExtras, CTS_Otros, CTS_DiasFalta, CTS_Tardanzas)
        VALUES (@Id_Empresa, @Id_Tipo_Trabajador, @Id_Empleado, @CTS_Periodo, @CTS_Fecha, @CTS_FIni, @CTS_FFin, @CTS_MesLab,
            @CTS_DiasLab, @CTS_Categoria, @CTS_RemuSemestral, @CTS_PromeRemune, @CTS_PromeGrati, @CTS_TotalProme, @CTS_TotalMeses, @CTS_TotalDias,
            @CTS_TotMesLab, @CTS_TotDiasLab, @CTS_TotalCTS_S, @CTS_Total_CTS_D, @CTS_Cambio, @CTS_AsigFamiliar, @CTS_Bonificacion, @CTS_Comision,
            @CTS_HorasExtras, @CTS_Otros, @CTS_DiasFalta, @CTS_Tardanzas);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE
    BEGIN
        UPDATE Planilla.CTS SET Id_Tipo_Trabajador = @Id_Tipo_Trabajador, Id_Empleado = @Id_Empleado, CTS_Periodo = @CTS_Periodo,
            CTS_Fecha = @CTS_Fecha, CTS_FIni = @CTS_FIni, CTS_FFin = @CTS_FFin, CTS_MesLab = @CTS_MesLab, CTS_DiasLab = @CTS_DiasLab,
            CTS_Categoria = @CTS_Categoria, CTS_RemuSemestral = @CTS_RemuSemestral, CTS_PromeRemune = @CTS_PromeRemune,
            CTS_PromeGrati = @CTS_PromeGrati, CTS_TotalProme = @CTS_TotalProme, CTS_TotalMeses = @CTS_TotalMeses,
            CTS_TotalDias = @CTS_TotalDias, CTS_TotMesLab = @CTS_TotMesLab, CTS_TotDiasLab = @CTS_TotDiasLab,
            CTS_TotalCTS_S = @CTS_TotalCTS_S, CTS_Total_CTS_D = @CTS_Total_CTS_D, CTS_Cambio = @CTS_Cambio,
            CTS_AsigFamiliar = @CTS_AsigFamiliar, CTS_Bonificacion = @CTS_Bonificacion, CTS_Comision = @CTS_Comision,
            CTS_HorasExtras = @CTS_HorasExtras, CTS_Otros = @CTS_Otros, CTS_DiasFalta = @CTS_DiasFalta, CTS_Tardanzas = @CTS_Tardanzas
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- How many CTS of the period the company stored for worker type @Id_Categoria.
CREATE PROCEDURE Planilla.PWR_Verificar_CTS
    @Periodo VARCHAR(80),
    @Id_Categoria INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SELECT @ReturnValue = COUNT(*) FROM Planilla.CTS
    WHERE CTS_Periodo = @Periodo AND Id_Tipo_Trabajador = @Id_Categoria AND Id_Empresa = @Id_Empresa;
END
GO

-- Deletes the CTS of the period the company stored for worker type @Id_Categoria; returns how many.
CREATE PROCEDURE Planilla.PWR_Anular_CTS
    @Periodo VARCHAR(80),
    @Id_Categoria INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DELETE FROM Planilla.CTS WHERE CTS_Periodo = @Periodo AND Id_Tipo_Trabajador = @Id_Categoria AND Id_Empresa = @Id_Empresa;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The periods of which the company stored CTS of the worker type, the latest first.
CREATE PROCEDURE Planilla.PWR_Consultar_Periodo_CTS
    @Id_Tipo_Trabajdor INT,
    @Id_Empresa INT
AS
BEGIN
    SELECT DISTINCT CTS_Fecha, CTS_Periodo, CTS_FIni, CTS_FFin FROM Planilla.CTS
    WHERE Id_Tipo_Trabajador = @Id_Tipo_Trabajdor AND Id_Empresa = @Id_Empresa
    ORDER BY CTS_FFin DESC, CTS_Fecha DESC;
END
GO

-- The CTS of the period processed on @Fecha that the company stored for the worker type.
CREATE PROCEDURE Planilla.PWR_Consultar_Histo_CTS
    @Id_Empresa INT,
    @Periodo VARCHAR(80),
    @Fecha INT,
    @Id_Tipo_Trabajador INT
AS
BEGIN
    SELECT e.Emple_Cod, c.Id_Empleado, c.ID, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres,
        c.CTS_MesLab, c.CTS_DiasLab, c.CTS_Fecha, c.CTS_FIni, c.CTS_FFin, c.CTS_Categoria, c.CTS_RemuSemestral, c.CTS_PromeRemune,
        c.CTS_PromeGrati, c.CTS_TotalProme, c.CTS_TotalMeses, c.CTS_TotalDias, c.CTS_TotMesLab, c.CTS_TotDiasLab, c.CTS_TotalCTS_S,
        c.CTS_Total_CTS_D, c.CTS_Cambio, c.CTS_AsigFamiliar, c.CTS_Bonificacion, c.CTS_Comision, c.CTS_HorasExtras, c.CTS_Otros,
        c.CTS_Periodo, c.CTS_DiasFalta, c.CTS_Tardanzas
    FROM Planilla.CTS c
    LEFT JOIN Planilla.Empleado e ON e.ID = c.Id_Empleado
    WHERE c.Id_Empresa = @Id_Empresa AND c.CTS_Periodo = @Periodo AND c.CTS_Fecha = @Fecha AND c.Id_Tipo_Trabajador = @Id_Tipo_Trabajador
    ORDER BY Nombres, c.ID;
END
GO

-- The time of service from @Fecha_Ini to @Fecha_Fin, both included: whole months of 30 days (MES)
-- and the days left (DIA); none when the end comes before the start.
CREATE PROCEDURE Planilla.PWR_Verifica_Fecha_Liquidacion
    @Fecha_Ini INT,
    @Fecha_Fin INT
AS
BEGIN
    DECLARE @Anio INT = @Fecha_Fin / 10000;
    DECLARE @Mes INT = @Fecha_Fin / 100 % 100;
    DECLARE @DiaFin INT = CASE WHEN @Fecha_Fin % 100 >= 30 OR (@Mes = 2 AND (@Fecha_Fin % 100 = 29 OR (@Fecha_Fin % 100 = 28
        AND NOT (@Anio % 4 = 0 AND (@Anio % 100 <> 0 OR @Anio % 400 = 0))))) THEN 30 ELSE @Fecha_Fin % 100 END;
    DECLARE @Dias INT = (@Anio - @Fecha_Ini / 10000) * 360 + (@Mes - @Fecha_Ini / 100 % 100) * 30 + @DiaFin
        - CASE WHEN @Fecha_Ini % 100 > 30 THEN 30 ELSE @Fecha_Ini % 100 END + 1;
    IF @Dias < 0 SET @Dias = 0;
    SELECT @Dias / 30 AS MES, @Dias % 30 AS DIA;
END
GO

-- The settlement of the company's worker who came in on @Fecha_Ingreso and leaves on @Fecha_Cese.
-- @Promedio_Sueldo is the average pay of the last six months of service (the month of leaving and
-- the five before, none before the month of entry). For each benefit, the time it owes (months of 30
-- days and days, counted as PWR_Verifica_Fecha_Liquidacion does, to the day of leaving) and what it
-- comes to at that average:
-- - CTS: from the last 1 May or 1 November, a twelfth a month and a 360th a day;
-- - vacations: from the last anniversary of entry, a twelfth a month and a 360th a day;
-- - pay: from the first of the month of leaving, less the days of absence (@Dias_Falta), a month's
--   pay a month and a thirtieth a day;
-- - gratificacion: from the last 1 January or 1 July, a sixth a month and a 180th a day;
-- none counting from before the day of entry. Liqui_Aportaciones is the pension deduction on the pay
-- and the vacations at the rates of the worker's scheme for the month of leaving (Planilla.Comision:
-- an SNP scheme Comi_Monto percent, an AFP the contribution, premium and commission); Liqui_Retenciones
-- and Liqui_OtrosEgresos the worker's taxes (group 6) and deductions (group 7) of that month.
CREATE PROCEDURE Planilla.PWR_Calcular_Liquidacion
    @Id_Empleado INT,
    @Fecha_Ingreso INT,
    @Fecha_Cese INT,
    @Dias_Falta INT,
    @Id_Empresa INT,
    @Promedio_Sueldo VARCHAR(80) OUTPUT
AS
BEGIN
    DECLARE @Anio INT = @Fecha_Cese / 10000;
    DECLARE @Mes INT = @Fecha_Cese / 100 % 100;
    -- Months numbered from January of year 0.
    DECLARE @Ultimo INT = @Anio * 12 + @Mes - 1;
    DECLARE @Primero INT = @Fecha_Ingreso / 10000 * 12 + @Fecha_Ingreso / 100 % 100 - 1;
    DECLARE @DiaFin INT = CASE WHEN @Fecha_Cese % 100 >= 30 OR (@Mes = 2 AND (@Fecha_Cese % 100 = 29 OR (@Fecha_Cese % 100 = 28
        AND NOT (@Anio % 4 = 0 AND (@Anio % 100 <> 0 OR @Anio % 400 = 0))))) THEN 30 ELSE @Fecha_Cese % 100 END;
    DECLARE @Promedio DECIMAL(12,2) = 0;
    DECLARE @Tasa DECIMAL(12,4) = 0;
    DECLARE @Vacaciones INT = @Anio * 10000 + @Fecha_Ingreso % 10000;
    IF @Vacaciones > @Fecha_Cese SET @Vacaciones = @Vacaciones - 10000;
    SELECT @Promedio = ISNULL(ROUND(AVG(n.Pago), 2), 0)
    FROM (SELECT ISNULL((SELECT s.Suel_Monto FROM Planilla.SueldoEmpleado s WHERE s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                WHERE s1.Id_Empleado = @Id_Empleado AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento) FROM Planilla.SueldoEmpleado s2
                    WHERE s2.Id_Empleado = @Id_Empleado AND s2.Suel_FechaAumento < (y.Mes + 1) / 12 * 10000 + ((y.Mes + 1) % 12 + 1) * 100 + 1))), 0)
            + ISNULL((SELECT SUM(pt.Perci_Monto) FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                WHERE pt.Id_Empleado = @Id_Empleado AND p.Per_Estado = 1 AND p.Id_TipoPercibo IN (1, 2, 3)
                    AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = y.Mes % 12 + 1 AND pt.Anio = y.Mes / 12))), 0) AS Pago
        FROM (SELECT @Ultimo - x.k + 1 AS Mes FROM (SELECT 1 AS k UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4
            UNION ALL SELECT 5 UNION ALL SELECT 6) x) y
        WHERE y.Mes >= @Primero) n;
    SELECT @Tasa = CASE WHEN r.Id_TipoRegimen = 1 THEN c.Comi_Monto ELSE ISNULL(c.Comi_Aporte, 0) + ISNULL(c.Comi_Seguro, 0) + c.Comi_Monto END
    FROM Planilla.Empleado e
    INNER JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
    INNER JOIN Planilla.Comision c ON c.ID = (SELECT MAX(c1.ID) FROM Planilla.Comision c1
        WHERE c1.Id_RegPensionario = e.Id_RegPensionario AND c1.Id_Periodo = @Mes AND c1.Comi_Anio = @Anio)
    WHERE e.ID = @Id_Empleado;
    SET @Promedio_Sueldo = CAST(@Promedio AS VARCHAR(80));
    SELECT e.ID, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre, e.Emple_Cod,
        l.CtsMes AS Liqui_CtsMes, l.CtsMesTotal AS Liqui_CtsMesTotal, l.CtsDia AS Liqui_CtsDia, l.CtsDiaTotal AS Liqui_CtsDiaTotal,
        l.VacMes AS Liqui_VacacionesMes, l.VacMesTotal AS Liqui_VacacionesMesTotal, l.VacDia AS Liqui_VacacionesDia,
        l.VacDiaTotal AS Liqui_VacacionesDiaTotal, l.RemMes AS Liqui_RemuneracionNMes, l.RemMesTotal AS Liqui_RemuneracionMesTotal,
        l.RemDia AS Liqui_RemuneracionDia, l.RemDiaTotal AS Liqui_RemuneracionDiaTotal, l.GraMes AS Liqui_GratificacionMes,
        l.GraMesTotal AS Liqui_GratificacionMesTotal, l.GraDia AS Liqui_GratificacionDia, l.GraDiaTotal AS Liqui_GratificacionDiaTotal,
        ISNULL(i.Tributos, 0) AS Liqui_Retenciones,
        ROUND((l.RemMesTotal + l.RemDiaTotal + l.VacMesTotal + l.VacDiaTotal) * @Tasa / 100, 2) AS Liqui_Aportaciones,
        ISNULL(i.Descuentos, 0) AS Liqui_OtrosEgresos
    FROM Planilla.Empleado e
    CROSS JOIN (SELECT
            SUM(CASE WHEN t.Orden = 1 THEN t.Dias / 30 ELSE 0 END) AS CtsMes,
            ROUND(SUM(CASE WHEN t.Orden = 1 THEN t.Dias / 30 ELSE 0 END) * @Promedio / 12, 2) AS CtsMesTotal,
            SUM(CASE WHEN t.Orden = 1 THEN t.Dias % 30 ELSE 0 END) AS CtsDia,
            ROUND(SUM(CASE WHEN t.Orden = 1 THEN t.Dias % 30 ELSE 0 END) * @Promedio / 360, 2) AS CtsDiaTotal,
            SUM(CASE WHEN t.Orden = 2 THEN t.Dias / 30 ELSE 0 END) AS VacMes,
            ROUND(SUM(CASE WHEN t.Orden = 2 THEN t.Dias / 30 ELSE 0 END) * @Promedio / 12, 2) AS VacMesTotal,
            SUM(CASE WHEN t.Orden = 2 THEN t.Dias % 30 ELSE 0 END) AS VacDia,
            ROUND(SUM(CASE WHEN t.Orden = 2 THEN t.Dias % 30 ELSE 0 END) * @Promedio / 360, 2) AS VacDiaTotal,
            SUM(CASE WHEN t.Orden = 3 THEN t.Dias / 30 ELSE 0 END) AS RemMes,
            ROUND(SUM(CASE WHEN t.Orden = 3 THEN t.Dias / 30 ELSE 0 END) * @Promedio, 2) AS RemMesTotal,
            SUM(CASE WHEN t.Orden = 3 THEN t.Dias % 30 ELSE 0 END) AS RemDia,
            ROUND(SUM(CASE WHEN t.Orden = 3 THEN t.Dias % 30 ELSE 0 END) * @Promedio / 30, 2) AS RemDiaTotal,
            SUM(CASE WHEN t.Orden = 4 THEN t.Dias / 30 ELSE 0 END) AS GraMes,
            ROUND(SUM(CASE WHEN t.Orden = 4 THEN t.Dias / 30 ELSE 0 END) * @Promedio / 6, 2) AS GraMesTotal,
            SUM(CASE WHEN t.Orden = 4 THEN t.Dias % 30 ELSE 0 END) AS GraDia,
            ROUND(SUM(CASE WHEN t.Orden = 4 THEN t.Dias % 30 ELSE 0 END) * @Promedio / 180, 2) AS GraDiaTotal
        FROM (SELECT u.Orden, CASE WHEN u.Dias < 0 THEN 0 ELSE u.Dias END AS Dias
            FROM (SELECT v.Orden, (@Anio - v.Desde / 10000) * 360 + (@Mes - v.Desde / 100 % 100) * 30 + @DiaFin
                    - CASE WHEN v.Desde % 100 > 30 THEN 30 ELSE v.Desde % 100 END + 1 - CASE WHEN v.Orden = 3 THEN @Dias_Falta ELSE 0 END AS Dias
                FROM (SELECT w.Orden, CASE WHEN w.Desde < @Fecha_Ingreso THEN @Fecha_Ingreso ELSE w.Desde END AS Desde
                    FROM (SELECT 1 AS Orden, CASE WHEN @Mes >= 11 THEN @Anio * 10000 + 1101 WHEN @Mes >= 5 THEN @Anio * 10000 + 501
                            ELSE (@Anio - 1) * 10000 + 1101 END AS Desde
                        UNION ALL SELECT 2, @Vacaciones
                        UNION ALL SELECT 3, @Anio * 10000 + @Mes * 100 + 1
                        UNION ALL SELECT 4, @Anio * 10000 + CASE WHEN @Mes >= 7 THEN 701 ELSE 101 END) w) v) u) t) l
    LEFT JOIN (SELECT pt.Id_Empleado, SUM(CASE WHEN p.Id_TipoPercibo = 6 THEN pt.Perci_Monto ELSE 0 END) AS Tributos,
            SUM(CASE WHEN p.Id_TipoPercibo = 7 THEN pt.Perci_Monto ELSE 0 END) AS Descuentos
        FROM Planilla.PerciboTrabajador pt INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
        WHERE pt.Id_Empleado = @Id_Empleado AND p.Per_Estado = 1 AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = @Mes AND pt.Anio = @Anio))
        GROUP BY pt.Id_Empleado) i ON i.Id_Empleado = e.ID
    WHERE e.ID = @Id_Empleado AND e.Id_Empresa = @Id_Empresa;
END
GO

-- A worker's vacations, recorded in the month Id_Periodo of year Vaca_Anio for the working year
-- Vaca_Periodo. Var_Estado is a Sistemas.Estado: 1 in force, 0 annulled.
CREATE TABLE Planilla.Vacaciones (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Vaca_Anio INT NOT NULL,
    Vaca_Periodo VARCHAR(50) NULL,
    Vaca_FechaIng INT NULL,
    Vaca_FechaSal INT NULL,
    Vaca_FecRetorno INT NULL,
    Vaca_Observaciones VARCHAR(400) NULL,
    Var_Estado INT NOT NULL,
    Id_Empleado INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Id_Empresa INT NOT NULL
);
GO

-- @Opcion 1 adds a vacation of the company and returns its ID; 2 changes the vacation @ID, 3 annuls
-- it (Var_Estado 0) and 4 deletes it: these return @ID, or 0 when the company had no such vacation.
CREATE PROCEDURE Planilla.PWR_Vacaciones_Mant
    @Opcion INT,
    @ID INT,
    @Vaca_Anio INT,
    @Vaca_Periodo VARCHAR(50),
    @Vaca_FechaIng INT,
    @Vaca_FechaSal INT,
    @Vaca_FecRetorno INT,
    @Vaca_Observaciones VARCHAR(400),
    @Var_Estado INT,
    @Id_Empleado INT,
    @Id_Periodo INT,
    @Id_Empresa INT,
    @ReturnValue INT OUTPUT
AS
BEGIN
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Vacaciones (Vaca_Anio, Vaca_Periodo, Vaca_FechaIng, Vaca_FechaSal, Vaca_FecRetorno, Vaca_Observaciones,
            Var_Estado, Id_Empleado, Id_Periodo, Id_Empresa)
        VALUES (@Vaca_Anio, @Vaca_Periodo, @Vaca_FechaIng, @Vaca_FechaSal, @Vaca_FecRetorno, @Vaca_Observaciones,
            @Var_Estado, @Id_Empleado, @Id_Periodo, @Id_Empresa);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    ELSE IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Vacaciones SET Vaca_Anio = @Vaca_Anio, Vaca_Periodo = @Vaca_Periodo, Vaca_FechaIng = @Vaca_FechaIng,
            Vaca_FechaSal = @Vaca_FechaSal, Vaca_FecRetorno = @Vaca_FecRetorno, Vaca_Observaciones = @Vaca_Observaciones,
            Var_Estado = @Var_Estado, Id_Empleado = @Id_Empleado, Id_Periodo = @Id_Periodo
        WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 3
    BEGIN
        UPDATE Planilla.Vacaciones SET Var_Estado = 0 WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    ELSE IF @Opcion = 4
    BEGIN
        DELETE FROM Planilla.Vacaciones WHERE ID = @ID AND Id_Empresa = @Id_Empresa;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
END
GO

-- The months and years in which the company recorded vacations, the latest first.
CREATE PROCEDURE Planilla.PWR_Muestra_Vacaciones
    @Id_Empresa INT
AS
BEGIN
    SELECT DISTINCT p.Perio_Descrip, v.Vaca_Anio, v.Id_Periodo
    FROM Planilla.Vacaciones v INNER JOIN Planilla.Periodo p ON p.ID = v.Id_Periodo
    WHERE v.Id_Empresa = @Id_Empresa
    ORDER BY v.Vaca_Anio DESC, v.Id_Periodo DESC;
END
GO

-- The vacations the company recorded in month @Id_Periodo of year @Anio, with their worker and state.
CREATE PROCEDURE Planilla.PWR_Consultar_Vacaciones
    @Id_Empresa INT,
    @Id_Periodo INT,
    @Anio VARCHAR(4)
AS
BEGIN
    SELECT v.ID, v.Vaca_Anio, v.Vaca_Periodo, v.Vaca_FechaIng, v.Vaca_FechaSal, v.Vaca_FecRetorno, v.Vaca_Observaciones, v.Var_Estado,
        v.Id_Periodo, p.Perio_Descrip, v.Id_Empleado, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres,
        s.Descripcion AS NombreEstado
    FROM Planilla.Vacaciones v
    LEFT JOIN Planilla.Periodo p ON p.ID = v.Id_Periodo
    LEFT JOIN Planilla.Empleado e ON e.ID = v.Id_Empleado
    LEFT JOIN Sistemas.Estado s ON s.Id = v.Var_Estado
    WHERE v.Id_Empresa = @Id_Empresa AND v.Id_Periodo = @Id_Periodo AND v.Vaca_Anio = CAST(@Anio AS INT)
    ORDER BY v.Vaca_FechaSal, v.ID;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('008_Beneficios.sql');
GO
