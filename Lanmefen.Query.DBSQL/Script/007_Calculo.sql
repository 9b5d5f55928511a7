-- Schema Planilla: the payroll run and the loans. Workers' loans and their payment schedules; the
-- payroll lines that a calculation leaves on the workstation (Maquina) that ran it, and the history
-- they are sent to. A history "table" is a name kept in Plani_Tabla of Planilla.Planilla, so the
-- report, the pay slips and Verificar_Tabla read what was sent under that name.
-- Reads the workers, their contracts and salaries (Planilla.Empleado, ContratoPersonal,
-- SueldoEmpleado), branches and catalogues (Planilla.Sede, Empresa.Catalogo), positions, pay items,
-- pension schemes and their commissions (Planilla.Cargo, Percibo, TipoPercibo, PerciboTrabajador,
-- RegimenPensionario, Comision), the attendance summaries and advances (Planilla.InformePlanilla,
-- AdelantoQuincena), the company's configuration (Planilla.Configuracion) and the fifth-category
-- projection (Planilla.QuintaCategoria). Dates are INT yyyymmdd.

-- The months of the year, as payroll periods.
CREATE TABLE Planilla.Periodo (
    ID INT NOT NULL PRIMARY KEY,
    Perio_Descrip VARCHAR(20) NOT NULL
);
INSERT INTO Planilla.Periodo (ID, Perio_Descrip) VALUES
    (1, 'ENERO'), (2, 'FEBRERO'), (3, 'MARZO'), (4, 'ABRIL'), (5, 'MAYO'), (6, 'JUNIO'),
    (7, 'JULIO'), (8, 'AGOSTO'), (9, 'SETIEMBRE'), (10, 'OCTUBRE'), (11, 'NOVIEMBRE'), (12, 'DICIEMBRE');
GO

-- A worker's loan. Pres_Estado 1: in force; Pres_ActivarDscto 1: the payroll deducts its instalments.
-- The balances (Pres_SaldoImporte, Pres_SaldoCuota) are what the caller gives, until a payroll sent to
-- history pays instalments.
CREATE TABLE Planilla.Prestamo (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Empleado INT NOT NULL,
    Pres_Importe DECIMAL(12,2) NOT NULL,
    Pres_NCuota INT NOT NULL,
    Pres_ImporteCuota DECIMAL(12,2) NOT NULL,
    Pres_SaldoImporte DECIMAL(12,2) NOT NULL,
    Pres_SaldoCuota INT NOT NULL,
    Pres_Obs VARCHAR(500) NULL,
    Pres_FecIngreso INT NULL,
    Pres_FecInicioCobranza INT NULL,
    Pres_FecEntrega INT NULL,
    Pres_Estado INT NOT NULL,
    Pres_ActivarDscto BIT NOT NULL,
    Pres_AfectaGrati BIT NOT NULL,
    Id_Moneda INT NULL,
    Id_TipoPago INT NULL,
    Pres_Anio INT NULL
);
GO

-- The payment schedule: instalment Det_Cuota falls due in month Id_Periodo of year Det_Anio.
-- Det_Estado PENDIENTE or PAGADO; Det_FecImporte is the day it was paid.
CREATE TABLE Planilla.PrestamoDetalle (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Id_Prestamo INT NOT NULL,
    Det_Cuota INT NOT NULL,
    Det_Anio INT NOT NULL,
    Id_Periodo INT NOT NULL,
    Det_MontoCuota DECIMAL(12,2) NOT NULL,
    Det_Estado VARCHAR(10) NOT NULL,
    Det_FecImporte INT NULL
);
GO

-- @Opcion 1 adds a loan, 2 updates the loan @ID (its state and discount flag stay as stored), 3 deletes
-- it with its schedule; @ReturnValue is the loan's ID, or 0 when there was no such loan. After 1 and 2
-- the pending instalments are scheduled anew: those not yet paid, one a month from the month the
-- collection starts, each of Pres_ImporteCuota and the last of what remains of the amount.
CREATE PROCEDURE Planilla.PWR_Prestamo_Mant
    @Opcion INT,
    @ID INT,
    @Pres_Importe FLOAT = NULL,
    @Pres_NCuota INT = NULL,
    @Pres_SaldoImporte FLOAT = NULL,
    @Pres_SaldoCuota FLOAT = NULL,
    @Pres_ImporteCuota FLOAT = NULL,
    @Pres_Obs VARCHAR(500) = NULL,
    @Pres_FecIngreso INT = NULL,
    @Pres_FecInicioCobranza INT = NULL,
    @Pres_Estado INT = NULL,
    @Pres_ActivarDscto BIT = NULL,
    @Pres_FecEntrega INT = NULL,
    @Pres_AfectaGrati BIT = NULL,
    @Id_Empleado INT = NULL,
    @Id_Moneda INT = NULL,
    @Id_TipoPago INT = NULL,
    @Anio INT = NULL,
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @Cuota INT;
    DECLARE @Mes INT;
    SET @ReturnValue = 0;
    IF @Opcion = 1
    BEGIN
        INSERT INTO Planilla.Prestamo (Id_Empleado, Pres_Importe, Pres_NCuota, Pres_ImporteCuota, Pres_SaldoImporte, Pres_SaldoCuota,
            Pres_Obs, Pres_FecIngreso, Pres_FecInicioCobranza, Pres_FecEntrega, Pres_Estado, Pres_ActivarDscto, Pres_AfectaGrati,
            Id_Moneda, Id_TipoPago, Pres_Anio)
        VALUES (@Id_Empleado, @Pres_Importe, @Pres_NCuota, @Pres_ImporteCuota, @Pres_SaldoImporte, @Pres_SaldoCuota,
            @Pres_Obs, @Pres_FecIngreso, @Pres_FecInicioCobranza, @Pres_FecEntrega, @Pres_Estado, @Pres_ActivarDscto, @Pres_AfectaGrati,
            @Id_Moneda, @Id_TipoPago, @Anio);
        SET @ReturnValue = SCOPE_IDENTITY();
    END
    IF @Opcion = 2
    BEGIN
        UPDATE Planilla.Prestamo SET Id_Empleado = @Id_Empleado, Pres_Importe = @Pres_Importe, Pres_NCuota = @Pres_NCuota,
            Pres_ImporteCuota = @Pres_ImporteCuota, Pres_SaldoImporte = @Pres_SaldoImporte, Pres_SaldoCuota = @Pres_SaldoCuota,
            Pres_Obs = @Pres_Obs, Pres_FecIngreso = @Pres_FecIngreso, Pres_FecInicioCobranza = @Pres_FecInicioCobranza,
            Pres_FecEntrega = @Pres_FecEntrega, Pres_AfectaGrati = @Pres_AfectaGrati, Id_Moneda = @Id_Moneda,
            Id_TipoPago = @Id_TipoPago, Pres_Anio = @Anio
        WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion = 3
    BEGIN
        DELETE FROM Planilla.PrestamoDetalle WHERE Id_Prestamo = @ID;
        DELETE FROM Planilla.Prestamo WHERE ID = @ID;
        IF @@ROWCOUNT > 0 SET @ReturnValue = @ID;
    END
    IF @Opcion IN (1, 2) AND @ReturnValue > 0
    BEGIN
        DELETE FROM Planilla.PrestamoDetalle WHERE Id_Prestamo = @ReturnValue AND Det_Estado = 'PENDIENTE';
        SELECT @Cuota = COUNT(*) + 1 FROM Planilla.PrestamoDetalle WHERE Id_Prestamo = @ReturnValue;
        -- Months counted from January of the year the collection starts, from 0.
        SET @Mes = @Pres_FecInicioCobranza / 100 % 100 + @Cuota - 2;
        WHILE @Cuota <= @Pres_NCuota
        BEGIN
            INSERT INTO Planilla.PrestamoDetalle (Id_Prestamo, Det_Cuota, Det_Anio, Id_Periodo, Det_MontoCuota, Det_Estado)
            VALUES (@ReturnValue, @Cuota, @Pres_FecInicioCobranza / 10000 + @Mes / 12, @Mes % 12 + 1,
                ROUND(CASE WHEN @Cuota = @Pres_NCuota THEN @Pres_Importe - @Pres_ImporteCuota * (@Pres_NCuota - 1) ELSE @Pres_ImporteCuota END, 2),
                'PENDIENTE');
            SET @Cuota = @Cuota + 1;
            SET @Mes = @Mes + 1;
        END
    END
END
GO

-- The loans of the company's workers.
CREATE PROCEDURE Planilla.PWR_Consultar_Prestamo
    @Id_Empresa INT
AS
BEGIN
    SELECT p.ID, e.Emple_Cod, p.Id_Empleado, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre,
        p.Pres_Importe, p.Pres_ImporteCuota, p.Pres_SaldoImporte, p.Id_Moneda, p.Id_TipoPago, p.Pres_FecEntrega, p.Pres_FecIngreso,
        p.Pres_FecInicioCobranza, p.Pres_NCuota, p.Pres_Obs, p.Pres_SaldoCuota
    FROM Planilla.Prestamo p
    INNER JOIN Planilla.Empleado e ON e.ID = p.Id_Empleado
    WHERE e.Id_Empresa = @Id_Empresa
    ORDER BY p.ID;
END
GO

CREATE PROCEDURE Planilla.PWR_Consultar_Cronograma_Pago
    @Id_Prestamo INT
AS
BEGIN
    SELECT d.ID, d.Det_Anio AS [Det_Año], d.Det_FecImporte, d.Det_MontoCuota, d.Det_Estado, o.Perio_Descrip
    FROM Planilla.PrestamoDetalle d
    LEFT JOIN Planilla.Periodo o ON o.ID = d.Id_Periodo
    WHERE d.Id_Prestamo = @Id_Prestamo
    ORDER BY d.Det_Cuota;
END
GO

-- The loan with its worker, one row per instalment.
CREATE PROCEDURE Planilla.PWR_Consultar_Reporte_Prestamo
    @Id_Prestamo INT
AS
BEGIN
    SELECT p.ID, e.Emple_Cod, CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombre, p.Pres_Importe,
        p.Pres_NCuota, p.Pres_ImporteCuota, p.Pres_SaldoImporte, p.Pres_SaldoCuota, p.Pres_FecEntrega, p.Pres_Obs,
        d.Det_Cuota, d.Det_Anio AS [Det_Año], o.Perio_Descrip, d.Det_MontoCuota, d.Det_Estado, d.Det_FecImporte
    FROM Planilla.Prestamo p
    INNER JOIN Planilla.PrestamoDetalle d ON d.Id_Prestamo = p.ID
    LEFT JOIN Planilla.Empleado e ON e.ID = p.Id_Empleado
    LEFT JOIN Planilla.Periodo o ON o.ID = d.Id_Periodo
    WHERE p.ID = @Id_Prestamo
    ORDER BY d.Det_Cuota;
END
GO

-- One line per worker and payroll. Plani_Tabla is NULL while the line is the last calculation of
-- workstation Plani_Maquina; sending it to history gives it the history's name. Plani_Tipo is the
-- payroll's kind (EMPLEADO: the month's payroll; OBRERO: paid by the days of its period).
CREATE TABLE Planilla.Planilla (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    Plani_Tabla VARCHAR(50) NULL,
    Plani_Tipo VARCHAR(20) NOT NULL,
    Plani_Maquina VARCHAR(150) NOT NULL,
    Id_Empresa INT NOT NULL,
    Plani_Anio INT NOT NULL,
    Plani_Mes INT NOT NULL,
    Plani_Semana INT NULL,
    Plani_FechaProceso INT NULL,
    Plani_FechaPago INT NULL,
    Plani_FDel INT NULL,
    Plani_FAl INT NULL,
    Plani_TipoCalculo INT NULL,
    Id_Empleado INT NOT NULL,
    Id_Sede INT NULL,
    Id_TipoTrabajador INT NULL,
    Plani_CodEmple VARCHAR(10) NULL,
    Plani_NombresApellidos VARCHAR(150) NULL,
    Plani_Cargo VARCHAR(100) NULL,
    Plani_Categoria VARCHAR(150) NULL,
    Plani_sede VARCHAR(110) NULL,
    Plani_Regimen VARCHAR(50) NULL,
    Plani_EmpBasico DECIMAL(12,2) NOT NULL,
    Plani_Dias DECIMAL(12,2) NOT NULL,
    Plani_Basico DECIMAL(12,2) NOT NULL,
    Plani_IngFamiliar DECIMAL(12,2) NOT NULL,
    Plani_TotalNetoIngreso DECIMAL(12,2) NOT NULL,
    Plani_EgreQuinta DECIMAL(12,2) NOT NULL,
    Plani_EgreSnp DECIMAL(12,2) NOT NULL,
    Plani_EgreAporteAfpMonto DECIMAL(12,2) NOT NULL,
    Plani_EgreSeguroAfpMonto DECIMAL(12,2) NOT NULL,
    Plani_EgreComisionAfpMonto DECIMAL(12,2) NOT NULL,
    Plani_EgreAfpTotal DECIMAL(12,2) NOT NULL,
    Plani_EgrePrestamo DECIMAL(12,2) NOT NULL,
    Plani_DescuentoNoDeducible DECIMAL(12,2) NOT NULL,
    Plani_TotalEgreso DECIMAL(12,2) NOT NULL,
    Plani_AporteEsSalud DECIMAL(12,2) NOT NULL,
    Plani_EgreLey26272 DECIMAL(12,2) NOT NULL,
    Plani_TotalAporte DECIMAL(12,2) NOT NULL,
    Plani_NetoPagar DECIMAL(12,2) NOT NULL,
    Plani_Refrigerio DECIMAL(12,2) NOT NULL DEFAULT 0,
    Plani_EgreAdelantosQuincenas DECIMAL(12,2) NOT NULL DEFAULT 0,
    Plani_HorasTot DECIMAL(8,2) NULL,
    Plani_HorasDia DECIMAL(8,2) NULL,
    Plani_BasicoHoraNormal DECIMAL(12,2) NULL,
    Plani_HoraExtra1 DECIMAL(8,2) NULL,
    Plani_HoraExtra2 DECIMAL(8,2) NULL,
    Plani_HoraExtra3 DECIMAL(8,2) NULL,
    Plani_IngTotHoraMontoEx1 DECIMAL(12,2) NULL,
    Plani_IngTotHoraMontoEx2 DECIMAL(12,2) NULL,
    Plani_IngTotHoraMontoEx3 DECIMAL(12,2) NULL
);
GO

-- The calculation that both payrolls and the recalculation share. The workstation's lines are
-- replaced by one line for each worker of the company still on the payroll (of branch @Id_Sede,
-- worker @Id_Empleado and worker type @Id_TipoTrabajador of its last contract: 0 gives all) that has
-- a salary by @FAl:
-- - the basic pay is that salary for @Dias days of 30 a month; where the worker has an attendance
--   summary of the month (and week @Semana: Planilla.InformePlanilla), for the days it worked
--   (Info_diasTra: the days absent are not paid), less its minutes late at the summary's hourly rate
--   (Info_ImporteHoraTra); its overtime is paid at that rate with the surcharges of Peru's law
--   (D.S. 007-2002-TR): HoraExtra1 +25% (the first two hours of a day), HoraExtra2 +35% (the hours after
--   them), HoraExtra3 +100% (on a rest day or holiday), and is income subject to the pension and EsSalud;
-- - the worker's active pay items of the month (those of the month and those with no month) add up by
--   their group: income (class 1; group 2, the allowances, also apart), deductions (group 7), the
--   worker's contributions and taxes (group 6) and the employer's other contributions (group 8);
-- - the pension deduction goes on the basic pay and the income items subject to it (Per_SNP or
--   Per_Afp), at the rates of the worker's scheme for the month (Planilla.Comision): a scheme of the
--   SNP (Id_TipoRegimen 1) takes Comi_Monto percent; an AFP takes the contribution (Comi_Aporte), the
--   insurance premium (Comi_Seguro, on no more than Comi_Tope) and its commission (Comi_Monto);
-- - the loan instalments of the month of the worker's loans in force with the discount on, and the
--   worker's advances of the month (Planilla.AdelantoQuincena);
-- - the fifth-category tax: the month's retention of the year's projection (PWR_Proyectar_Quinta_Categoria,
--   unless the company's configuration turns Confi_Calcular5Ta off) plus the tax items (group 6);
-- - the refreshment: the worker's amount of the item the configuration names Id_Refrigerio (already
--   counted in the income);
-- - EsSalud, the employer's health contribution: 9% (Ley 26790) of the basic pay and the income items
--   subject to it (Per_EsSaludSegReg).
-- @ReturnValue is the number of lines.
CREATE PROCEDURE Planilla.PWR_Calcular_Lineas_Planilla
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
    @Id_TipoTrabajador INT,
    @Maquina VARCHAR(150),
    @Tipo VARCHAR(20),
    @Dias DECIMAL(12,2),
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    DECLARE @Refrigerio INT, @Calcular5Ta BIT = 1;
    SELECT @Refrigerio = Id_Refrigerio, @Calcular5Ta = Confi_Calcular5Ta FROM Planilla.Configuracion WHERE Id_Empresa = @Id_Empresa;
    IF @Calcular5Ta = 1
        EXEC Planilla.PWR_Proyectar_Quinta_Categoria @Anio = @Ejercicio, @Id_Empresa = @Id_Empresa, @Todos = 1, @Id_TipoTrabajador = 0,
            @Id_Sede = 0;
    DELETE FROM Planilla.Planilla WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina;
    INSERT INTO Planilla.Planilla (Plani_Tipo, Plani_Maquina, Id_Empresa, Plani_Anio, Plani_Mes, Plani_Semana, Plani_FechaProceso,
        Plani_FechaPago, Plani_FDel, Plani_FAl, Plani_TipoCalculo, Id_Empleado, Id_Sede, Id_TipoTrabajador, Plani_CodEmple,
        Plani_NombresApellidos, Plani_Cargo, Plani_Categoria, Plani_sede, Plani_Regimen, Plani_EmpBasico, Plani_Dias, Plani_Basico,
        Plani_IngFamiliar, Plani_TotalNetoIngreso, Plani_EgreQuinta, Plani_EgreSnp, Plani_EgreAporteAfpMonto,
        Plani_EgreSeguroAfpMonto, Plani_EgreComisionAfpMonto, Plani_EgreAfpTotal, Plani_EgrePrestamo, Plani_DescuentoNoDeducible,
        Plani_TotalEgreso, Plani_AporteEsSalud, Plani_EgreLey26272, Plani_TotalAporte, Plani_NetoPagar, Plani_Refrigerio,
        Plani_EgreAdelantosQuincenas, Plani_HorasTot, Plani_HorasDia, Plani_BasicoHoraNormal, Plani_HoraExtra1, Plani_HoraExtra2,
        Plani_HoraExtra3, Plani_IngTotHoraMontoEx1, Plani_IngTotHoraMontoEx2, Plani_IngTotHoraMontoEx3)
    SELECT @Tipo, @Maquina, @Id_Empresa, @Ejercicio, @Mes, @Semana, @FechaProceso, @Fechapago, @FDel, @FAl, @TipoCalculo,
        y.ID, y.Id_Sede, y.Id_TipoTrabajador, y.Emple_Cod, y.Nombres, y.Car_Descrip, y.Categoria, y.Sed_Descripcion,
        y.Reg_DesCorto, y.Sueldo, y.Dias, y.Basico, y.Asignaciones, y.Basico + y.Ingresos, y.Tributos + y.Quinta, y.Snp, y.Aporte, y.Seguro,
        y.Comision, y.Aporte + y.Seguro + y.Comision, y.Prestamo, y.Descuentos,
        y.Tributos + y.Quinta + y.Snp + y.Aporte + y.Seguro + y.Comision + y.Prestamo + y.Descuentos + y.Adelantos,
        y.EsSalud, y.Aportes, y.EsSalud + y.Aportes,
        y.Basico + y.Ingresos - (y.Tributos + y.Quinta + y.Snp + y.Aporte + y.Seguro + y.Comision + y.Prestamo + y.Descuentos + y.Adelantos),
        y.Refrigerio, y.Adelantos, y.Infor_NroHoraTra, ROUND(y.Infor_NroHoraTra / NULLIF(y.Dias, 0), 2), y.Info_ImporteHoraTra, y.HoraExtra1,
        y.HoraExtra2, y.HoraExtra3, y.Extra1, y.Extra2, y.Extra3
    FROM (SELECT x.*,
            CASE WHEN x.Id_TipoRegimen = 1 THEN ROUND((x.Basico + x.AfectoSnp) * x.Comi_Monto / 100, 2) ELSE 0 END AS Snp,
            CASE WHEN x.Id_TipoRegimen = 2 THEN ROUND((x.Basico + x.AfectoAfp) * x.Comi_Aporte / 100, 2) ELSE 0 END AS Aporte,
            CASE WHEN x.Id_TipoRegimen = 2 THEN ROUND(CASE WHEN x.Comi_Tope > 0 AND x.Basico + x.AfectoAfp > x.Comi_Tope
                THEN x.Comi_Tope ELSE x.Basico + x.AfectoAfp END * x.Comi_Seguro / 100, 2) ELSE 0 END AS Seguro,
            CASE WHEN x.Id_TipoRegimen = 2 THEN ROUND((x.Basico + x.AfectoAfp) * x.Comi_Monto / 100, 2) ELSE 0 END AS Comision,
            ROUND((x.Basico + x.AfectoEsSalud) * 0.09, 2) AS EsSalud
        FROM (SELECT e.ID, e.Id_Sede, k.Id_TipoTrabajador, e.Emple_Cod,
                CONCAT(e.Emple_ApePat, ' ', e.Emple_ApeMat, ', ', e.Emple_Nombres) AS Nombres, g.Car_Descrip,
                ca.Nombre AS Categoria, d.Sed_Descripcion, r.Reg_DesCorto, r.Id_TipoRegimen, s.Suel_Monto AS Sueldo,
                CASE WHEN i.ID IS NULL THEN @Dias ELSE i.Info_diasTra END AS Dias,
                ROUND(s.Suel_Monto * CASE WHEN i.ID IS NULL THEN @Dias ELSE i.Info_diasTra END / 30.0, 2)
                    - ISNULL(ROUND(i.Info_MinuTar * i.Info_ImporteHoraTra / 60.0, 2), 0) AS Basico,
                i.Infor_NroHoraTra, i.Info_ImporteHoraTra, i.HoraExtra1, i.HoraExtra2, i.HoraExtra3, i.Extra1, i.Extra2, i.Extra3,
                ISNULL(c.Comi_Monto, 0) AS Comi_Monto, ISNULL(c.Comi_Aporte, 0) AS Comi_Aporte,
                ISNULL(c.Comi_Seguro, 0) AS Comi_Seguro, ISNULL(c.Comi_Tope, 0) AS Comi_Tope,
                ISNULL(t.Ingresos, 0) + ISNULL(i.Extras, 0) AS Ingresos, ISNULL(t.Asignaciones, 0) AS Asignaciones,
                ISNULL(t.AfectoAfp, 0) + ISNULL(i.Extras, 0) AS AfectoAfp, ISNULL(t.AfectoSnp, 0) + ISNULL(i.Extras, 0) AS AfectoSnp,
                ISNULL(t.AfectoEsSalud, 0) + ISNULL(i.Extras, 0) AS AfectoEsSalud, ISNULL(t.Descuentos, 0) AS Descuentos,
                ISNULL(t.Tributos, 0) AS Tributos, ISNULL(t.Aportes, 0) AS Aportes, ISNULL(pr.Cuotas, 0) AS Prestamo,
                ISNULL(t.Refrigerio, 0) AS Refrigerio, ISNULL(a.Adelantos, 0) AS Adelantos,
                CASE WHEN @Calcular5Ta = 1 AND q.Desde <= @Mes THEN q.Cuota ELSE 0 END AS Quinta
            FROM Planilla.Empleado e
            INNER JOIN Planilla.SueldoEmpleado s ON s.ID = (SELECT MAX(s1.ID) FROM Planilla.SueldoEmpleado s1
                WHERE s1.Id_Empleado = e.ID AND s1.Suel_FechaAumento = (SELECT MAX(s2.Suel_FechaAumento)
                    FROM Planilla.SueldoEmpleado s2 WHERE s2.Id_Empleado = e.ID AND s2.Suel_FechaAumento <= @FAl))
            LEFT JOIN Planilla.ContratoPersonal k ON k.ID = (SELECT MAX(k1.ID) FROM Planilla.ContratoPersonal k1 WHERE k1.Id_Empleado = e.ID)
            LEFT JOIN Planilla.Cargo g ON g.ID = e.Id_Cargo
            LEFT JOIN Empresa.Catalogo ca ON ca.Opcion = 9 AND ca.Codigo = e.Id_Categoria
            LEFT JOIN Planilla.Sede d ON d.ID = e.Id_Sede
            LEFT JOIN Planilla.RegimenPensionario r ON r.ID = e.Id_RegPensionario
            LEFT JOIN Planilla.Comision c ON c.ID = (SELECT MAX(c1.ID) FROM Planilla.Comision c1
                WHERE c1.Id_RegPensionario = e.Id_RegPensionario AND c1.Id_Periodo = @Mes AND c1.Comi_Anio = @Ejercicio)
            LEFT JOIN (SELECT pt.Id_Empleado,
                    SUM(CASE WHEN tp.TipPer_Clase = 1 THEN pt.Perci_Monto ELSE 0 END) AS Ingresos,
                    SUM(CASE WHEN p.Id_TipoPercibo = 2 THEN pt.Perci_Monto ELSE 0 END) AS Asignaciones,
                    SUM(CASE WHEN tp.TipPer_Clase = 1 AND p.Per_Afp = 1 THEN pt.Perci_Monto ELSE 0 END) AS AfectoAfp,
                    SUM(CASE WHEN tp.TipPer_Clase = 1 AND p.Per_SNP = 1 THEN pt.Perci_Monto ELSE 0 END) AS AfectoSnp,
                    SUM(CASE WHEN tp.TipPer_Clase = 1 AND p.Per_EsSaludSegReg = 1 THEN pt.Perci_Monto ELSE 0 END) AS AfectoEsSalud,
                    SUM(CASE WHEN p.Id_TipoPercibo = 7 THEN pt.Perci_Monto ELSE 0 END) AS Descuentos,
                    SUM(CASE WHEN p.Id_TipoPercibo = 6 THEN pt.Perci_Monto ELSE 0 END) AS Tributos,
                    SUM(CASE WHEN p.Id_TipoPercibo = 8 THEN pt.Perci_Monto ELSE 0 END) AS Aportes,
                    SUM(CASE WHEN p.ID = @Refrigerio THEN pt.Perci_Monto ELSE 0 END) AS Refrigerio
                FROM Planilla.PerciboTrabajador pt
                INNER JOIN Planilla.Percibo p ON p.ID = pt.Id_Percibo
                INNER JOIN Planilla.TipoPercibo tp ON tp.ID = p.Id_TipoPercibo
                WHERE p.Id_Empresa = @Id_Empresa AND p.Per_Estado = 1
                    AND (pt.Id_Periodo IS NULL OR (pt.Id_Periodo = @Mes AND pt.Anio = @Ejercicio))
                GROUP BY pt.Id_Empleado) t ON t.Id_Empleado = e.ID
            LEFT JOIN (SELECT pp.Id_Empleado, SUM(dd.Det_MontoCuota) AS Cuotas
                FROM Planilla.Prestamo pp
                INNER JOIN Planilla.PrestamoDetalle dd ON dd.Id_Prestamo = pp.ID
                WHERE pp.Pres_Estado = 1 AND pp.Pres_ActivarDscto = 1 AND dd.Det_Anio = @Ejercicio AND dd.Id_Periodo = @Mes
                GROUP BY pp.Id_Empleado) pr ON pr.Id_Empleado = e.ID
            LEFT JOIN (SELECT ad.Id_Empleado, SUM(ad.Adel_Monto) AS Adelantos FROM Planilla.AdelantoQuincena ad
                WHERE ad.Id_Periodo = @Mes AND ad.Adel_Anio = @Ejercicio GROUP BY ad.Id_Empleado) a ON a.Id_Empleado = e.ID
            LEFT JOIN (SELECT j.*, j.Extra1 + j.Extra2 + j.Extra3 AS Extras
                FROM (SELECT i1.ID, i1.Info_diasTra, i1.Info_MinuTar, i1.Infor_NroHoraTra, i1.Info_ImporteHoraTra, i1.HoraExtra1,
                        i1.HoraExtra2, i1.HoraExtra3, ROUND(i1.HoraExtra1 * i1.Info_ImporteHoraTra * 1.25, 2) AS Extra1,
                        ROUND(i1.HoraExtra2 * i1.Info_ImporteHoraTra * 1.35, 2) AS Extra2,
                        ROUND(i1.HoraExtra3 * i1.Info_ImporteHoraTra * 2, 2) AS Extra3
                    FROM Planilla.InformePlanilla i1) j) i
                ON i.ID = (SELECT MAX(i2.ID) FROM Planilla.InformePlanilla i2 WHERE i2.Id_Empleado = e.ID AND i2.Id_Empresa = @Id_Empresa
                    AND i2.Id_Periodo = @Mes AND i2.Info_Anio = @Ejercicio AND i2.Info_NroSemana = @Semana)
            LEFT JOIN Planilla.QuintaCategoria q ON q.Id_Empresa = @Id_Empresa AND q.Anio = @Ejercicio AND q.Id_Empleado = e.ID
            WHERE e.Id_Empresa = @Id_Empresa AND e.Emple_Cesado = 0
                AND (@Id_Sede = 0 OR e.Id_Sede = @Id_Sede)
                AND (@Id_Empleado = 0 OR e.ID = @Id_Empleado)
                AND (@Id_TipoTrabajador = 0 OR k.Id_TipoTrabajador = @Id_TipoTrabajador)) x) y;
    SET @ReturnValue = @@ROWCOUNT;
END
GO

-- The month's payroll: 30 days of basic pay.
CREATE PROCEDURE Planilla.PWR_Calcular_Planilla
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
    @Id_TipoTrabajador INT,
    @Maquina VARCHAR(150),
    @ReturnValue INT OUTPUT
AS
BEGIN
    EXEC Planilla.PWR_Calcular_Lineas_Planilla @Id_Empresa = @Id_Empresa, @Id_Sede = @Id_Sede, @FechaProceso = @FechaProceso,
        @Mes = @Mes, @Anio = @Anio, @Semana = @Semana, @Fechapago = @Fechapago, @FDel = @FDel, @FAl = @FAl,
        @TipoCalculo = @TipoCalculo, @Id_Empleado = @Id_Empleado, @Id_TipoTrabajador = @Id_TipoTrabajador, @Maquina = @Maquina,
        @Tipo = 'EMPLEADO', @Dias = 30, @ReturnValue = @ReturnValue OUTPUT;
END
GO

-- The workers paid by the days from @FDel to @FAl (a period of one month or running into the next).
CREATE PROCEDURE [Planilla].[PWR_Calcular_Planilla_Obrero]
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
    @Id_TipoTrabajador INT,
    @Maquina VARCHAR(150),
    @ReturnValue INT OUTPUT
AS
BEGIN
    DECLARE @DiasMes INT = CASE WHEN @FDel / 100 % 100 IN (4, 6, 9, 11) THEN 30
        WHEN @FDel / 100 % 100 = 2 THEN CASE WHEN @FDel / 10000 % 4 = 0 THEN 29 ELSE 28 END ELSE 31 END;
    DECLARE @Dias INT = CASE WHEN @FDel / 100 = @FAl / 100 THEN @FAl - @FDel + 1 ELSE @DiasMes - @FDel % 100 + 1 + @FAl % 100 END;
    EXEC Planilla.PWR_Calcular_Lineas_Planilla @Id_Empresa = @Id_Empresa, @Id_Sede = @Id_Sede, @FechaProceso = @FechaProceso,
        @Mes = @Mes, @Anio = @Anio, @Semana = @Semana, @Fechapago = @Fechapago, @FDel = @FDel, @FAl = @FAl,
        @TipoCalculo = @TipoCalculo, @Id_Empleado = @Id_Empleado, @Id_TipoTrabajador = @Id_TipoTrabajador, @Maquina = @Maquina,
        @Tipo = 'OBRERO', @Dias = @Dias, @ReturnValue = @ReturnValue OUTPUT;
END
GO

-- The workstation's last calculation. ID is the worker's ID. The hours come from the attendance summary
-- (NULL without one): Plani_THoras the overtime hours of the three bands, whole; each band its hours
-- and minutes, surcharge percent and amount.
CREATE PROCEDURE Planilla.PWR_Consultar_Proceso_Planilla
    @Maquina VARCHAR(120)
AS
BEGIN
    SELECT Id_Empleado AS ID, Plani_CodEmple, Plani_NombresApellidos, Plani_Cargo, Plani_Categoria, Plani_sede, Plani_EmpBasico,
        Plani_Basico, Plani_Dias, Plani_IngFamiliar, Plani_Refrigerio, Plani_TotalNetoIngreso, Plani_EgreAdelantosQuincenas,
        Plani_EgreQuinta, Plani_EgreSnp, Plani_EgreComisionAfpMonto, Plani_DescuentoNoDeducible, Plani_TotalAporte, Plani_NetoPagar,
        Plani_TotalEgreso, Plani_EgreSeguroAfpMonto, Plani_EgreAporteAfpMonto, Plani_EgreAfpTotal, Plani_Regimen,
        Plani_AporteEsSalud, Plani_EgrePrestamo, Plani_EgreLey26272, Plani_HorasTot, Plani_HorasDia,
        ROUND(Plani_EmpBasico / 30.0, 2) AS Plani_BasicoDia, CAST(Plani_HoraExtra1 + Plani_HoraExtra2 + Plani_HoraExtra3 AS INT) AS Plani_THoras,
        CAST(Plani_Dias AS INT) AS Plani_DiasLaborales,
        Plani_BasicoHoraNormal, CAST(Plani_HoraExtra1 AS INT) AS Plani_HoraTiempo,
        ROUND((Plani_HoraExtra1 - CAST(Plani_HoraExtra1 AS INT)) * 60, 0) AS Plani_MinutoTiempo,
        CASE WHEN Plani_HoraExtra1 IS NULL THEN NULL ELSE 25 END AS Plani_HePorc1, Plani_IngTotHoraMontoEx1,
        Plani_BasicoHoraNormal AS Plani_BasicoHoraNormal2, CAST(Plani_HoraExtra2 AS INT) AS Plani_HoraTiempo2,
        ROUND((Plani_HoraExtra2 - CAST(Plani_HoraExtra2 AS INT)) * 60, 0) AS Plani_MinutoTiempo2,
        CASE WHEN Plani_HoraExtra2 IS NULL THEN NULL ELSE 35 END AS Plani_HePorc2, Plani_IngTotHoraMontoEx2,
        Plani_BasicoHoraNormal AS Plani_BasicoHoraNormal3, CAST(Plani_HoraExtra3 AS INT) AS Plani_HoraTiempo3,
        ROUND((Plani_HoraExtra3 - CAST(Plani_HoraExtra3 AS INT)) * 60, 0) AS Plani_MinutoTiempo3,
        CASE WHEN Plani_HoraExtra3 IS NULL THEN NULL ELSE 100 END AS Plani_HePorc3, Plani_IngTotHoraMontoEx3
    FROM Planilla.Planilla
    WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina
    ORDER BY Plani_NombresApellidos, Id_Empleado;
END
GO

-- Sends the workstation's @Tipo payroll of the month to history @NombreTabla. @Error 0: sent;
-- 1: the workstation has no such payroll; 2: that history already holds the month's payroll (change it
-- with PWR_Recalcula_Planilla). The loan instalments of the month that the payroll deducted become paid
-- on its pay date, and their loans' balances what is still pending.
CREATE PROCEDURE Planilla.PWR_Envia_Historico_Planilla
    @NombreTabla VARCHAR(50),
    @Tipo VARCHAR(20),
    @Id_Empresa INT,
    @Anio VARCHAR(4),
    @Maquina VARCHAR(80),
    @Mes INT,
    @Error INT OUTPUT,
    @Mensaje VARCHAR(120) OUTPUT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    DECLARE @Filas INT = 0;
    DECLARE @FechaPago INT;
    SELECT @Filas = COUNT(*), @FechaPago = MAX(Plani_FechaPago) FROM Planilla.Planilla
    WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina AND Id_Empresa = @Id_Empresa AND Plani_Anio = @Ejercicio
        AND Plani_Mes = @Mes AND Plani_Tipo = @Tipo;
    IF @Filas = 0
    BEGIN
        SET @Error = 1;
        SET @Mensaje = 'No hay planilla calculada del periodo para enviar al historico.';
        RETURN;
    END
    IF EXISTS (SELECT ID FROM Planilla.Planilla WHERE Plani_Tabla = @NombreTabla AND Id_Empresa = @Id_Empresa
        AND Plani_Anio = @Ejercicio AND Plani_Mes = @Mes AND Plani_Tipo = @Tipo)
    BEGIN
        SET @Error = 2;
        SET @Mensaje = CONCAT('La planilla del periodo ya fue enviada a ', @NombreTabla, '.');
        RETURN;
    END
    UPDATE Planilla.PrestamoDetalle SET Det_Estado = 'PAGADO', Det_FecImporte = @FechaPago
    WHERE Det_Estado = 'PENDIENTE' AND Det_Anio = @Ejercicio AND Id_Periodo = @Mes
        AND Id_Prestamo IN (SELECT p.ID FROM Planilla.Prestamo p INNER JOIN Planilla.Planilla w ON w.Id_Empleado = p.Id_Empleado
            WHERE p.Pres_Estado = 1 AND p.Pres_ActivarDscto = 1 AND w.Plani_Tabla IS NULL AND w.Plani_Maquina = @Maquina
                AND w.Id_Empresa = @Id_Empresa AND w.Plani_Anio = @Ejercicio AND w.Plani_Mes = @Mes AND w.Plani_Tipo = @Tipo);
    UPDATE Planilla.Prestamo SET
        Pres_SaldoImporte = (SELECT ISNULL(SUM(d.Det_MontoCuota), 0) FROM Planilla.PrestamoDetalle d
            WHERE d.Id_Prestamo = Prestamo.ID AND d.Det_Estado = 'PENDIENTE'),
        Pres_SaldoCuota = (SELECT COUNT(*) FROM Planilla.PrestamoDetalle d WHERE d.Id_Prestamo = Prestamo.ID AND d.Det_Estado = 'PENDIENTE')
    WHERE ID IN (SELECT d.Id_Prestamo FROM Planilla.PrestamoDetalle d
        WHERE d.Det_Anio = @Ejercicio AND d.Id_Periodo = @Mes AND d.Det_Estado = 'PAGADO');
    UPDATE Planilla.Planilla SET Plani_Tabla = @NombreTabla
    WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina AND Id_Empresa = @Id_Empresa AND Plani_Anio = @Ejercicio
        AND Plani_Mes = @Mes AND Plani_Tipo = @Tipo;
    SET @Error = 0;
    SET @Mensaje = CONCAT('Se enviaron ', @Filas, ' trabajador(es) a ', @NombreTabla, '.');
END
GO

-- Calculates anew, from the data stored now, the lines of the month's @Tipo payroll in history
-- @NombreTabla (of calculation type @TipoCalculo, branch @Id_Sede and worker @Id_Empleado: 0 gives
-- all), with the dates and days they were calculated with, and puts the new lines in their place. The
-- calculation runs on the workstation, whose last calculation it replaces. @Error 0: recalculated;
-- 1: the history holds no such lines.
CREATE PROCEDURE Planilla.PWR_Recalcula_Planilla
    @NombreTabla VARCHAR(50),
    @Tipo VARCHAR(20),
    @Id_Empresa INT,
    @Anio VARCHAR(4),
    @Maquina VARCHAR(80),
    @Mes INT,
    @TipoCalculo INT,
    @Id_Sede INT,
    @Id_Empleado INT,
    @Error INT OUTPUT,
    @Mensaje VARCHAR(120) OUTPUT
AS
BEGIN
    DECLARE @Ejercicio INT = @Anio;
    DECLARE @Filas INT = 0;
    DECLARE @Semana INT, @FechaProceso INT, @FechaPago INT, @FDel INT, @FAl INT, @Calculo INT;
    DECLARE @Dias DECIMAL(12,2);
    SELECT @Filas = COUNT(*), @Semana = MAX(Plani_Semana), @FechaProceso = MAX(Plani_FechaProceso),
        @FechaPago = MAX(Plani_FechaPago), @FDel = MAX(Plani_FDel), @FAl = MAX(Plani_FAl), @Calculo = MAX(Plani_TipoCalculo),
        @Dias = MAX(Plani_Dias)
    FROM Planilla.Planilla
    WHERE Plani_Tabla = @NombreTabla AND Id_Empresa = @Id_Empresa AND Plani_Anio = @Ejercicio AND Plani_Mes = @Mes
        AND Plani_Tipo = @Tipo AND (@TipoCalculo = 0 OR Plani_TipoCalculo = @TipoCalculo)
        AND (@Id_Sede = 0 OR Id_Sede = @Id_Sede) AND (@Id_Empleado = 0 OR Id_Empleado = @Id_Empleado);
    IF @Filas = 0
    BEGIN
        SET @Error = 1;
        SET @Mensaje = CONCAT('No hay planilla del periodo en ', @NombreTabla, '.');
        RETURN;
    END
    EXEC Planilla.PWR_Calcular_Lineas_Planilla @Id_Empresa = @Id_Empresa, @Id_Sede = @Id_Sede, @FechaProceso = @FechaProceso,
        @Mes = @Mes, @Anio = @Anio, @Semana = @Semana, @Fechapago = @FechaPago, @FDel = @FDel, @FAl = @FAl,
        @TipoCalculo = @Calculo, @Id_Empleado = @Id_Empleado, @Id_TipoTrabajador = 0, @Maquina = @Maquina,
        @Tipo = @Tipo, @Dias = @Dias, @ReturnValue = @Filas OUTPUT;
    DELETE FROM Planilla.Planilla WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina
        AND Id_Empleado NOT IN (SELECT h.Id_Empleado FROM Planilla.Planilla h
            WHERE h.Plani_Tabla = @NombreTabla AND h.Id_Empresa = @Id_Empresa AND h.Plani_Anio = @Ejercicio AND h.Plani_Mes = @Mes
                AND h.Plani_Tipo = @Tipo AND (@TipoCalculo = 0 OR h.Plani_TipoCalculo = @TipoCalculo)
                AND (@Id_Sede = 0 OR h.Id_Sede = @Id_Sede) AND (@Id_Empleado = 0 OR h.Id_Empleado = @Id_Empleado));
    DELETE FROM Planilla.Planilla
    WHERE Plani_Tabla = @NombreTabla AND Id_Empresa = @Id_Empresa AND Plani_Anio = @Ejercicio AND Plani_Mes = @Mes
        AND Plani_Tipo = @Tipo AND (@TipoCalculo = 0 OR Plani_TipoCalculo = @TipoCalculo)
        AND (@Id_Sede = 0 OR Id_Sede = @Id_Sede) AND (@Id_Empleado = 0 OR Id_Empleado = @Id_Empleado)
        AND Id_Empleado IN (SELECT w.Id_Empleado FROM Planilla.Planilla w WHERE w.Plani_Tabla IS NULL AND w.Plani_Maquina = @Maquina);
    UPDATE Planilla.Planilla SET Plani_Tabla = @NombreTabla WHERE Plani_Tabla IS NULL AND Plani_Maquina = @Maquina;
    SET @Filas = @@ROWCOUNT;
    SET @Error = 0;
    SET @Mensaje = CONCAT('Se recalcularon ', @Filas, ' trabajador(es) de ', @NombreTabla, '.');
END
GO

-- The name, when some payroll was sent to a history of that name.
CREATE PROCEDURE Planilla.PWR_Verificar_Tabla
    @Tabla VARCHAR(80)
AS
BEGIN
    SELECT DISTINCT Plani_Tabla AS name FROM Planilla.Planilla WHERE Plani_Tabla = @Tabla;
END
GO

-- The payroll of month @Periodo in history @Tabla, of branch @Sede (0: all) and of the worker types
-- listed in @TipoTrabajador (ids separated by commas; '' or '0': all), under the report's title,
-- periodicity and user.
CREATE PROCEDURE Planilla.PWR_Consultar_Reporte_Planilla
    @Tabla VARCHAR(50),
    @Periodo INT,
    @Sede INT,
    @Periodicidad VARCHAR(50),
    @TipoTrabajador VARCHAR(100),
    @Id_Empresa INT,
    @Usuario VARCHAR(100),
    @Titulo VARCHAR(250)
AS
BEGIN
    SELECT @Titulo AS Titulo, @Periodicidad AS Periodicidad, @Usuario AS Usuario, h.Plani_Anio, o.Perio_Descrip, h.Plani_sede,
        h.Plani_CodEmple, h.Plani_NombresApellidos, h.Plani_Cargo, h.Plani_Regimen, h.Plani_Dias, h.Plani_EmpBasico, h.Plani_Basico,
        h.Plani_IngFamiliar, h.Plani_TotalNetoIngreso, h.Plani_EgreQuinta, h.Plani_EgreSnp, h.Plani_EgreAporteAfpMonto,
        h.Plani_EgreSeguroAfpMonto, h.Plani_EgreComisionAfpMonto, h.Plani_EgreAfpTotal, h.Plani_EgrePrestamo,
        h.Plani_DescuentoNoDeducible, h.Plani_TotalEgreso, h.Plani_AporteEsSalud, h.Plani_EgreLey26272, h.Plani_TotalAporte,
        h.Plani_NetoPagar
    FROM Planilla.Planilla h
    LEFT JOIN Planilla.Periodo o ON o.ID = h.Plani_Mes
    WHERE h.Plani_Tabla = @Tabla AND h.Id_Empresa = @Id_Empresa AND h.Plani_Mes = @Periodo AND (@Sede = 0 OR h.Id_Sede = @Sede)
        AND (ISNULL(@TipoTrabajador, '') IN ('', '0')
            OR CONCAT(',', REPLACE(@TipoTrabajador, ' ', ''), ',') LIKE CONCAT('%,', h.Id_TipoTrabajador, ',%'))
    ORDER BY h.Plani_sede, h.Plani_NombresApellidos, h.Id_Empleado;
END
GO

-- The pay slips of month @Id_Periodo in history @Tabla: one row per worker listed in @Id_Empleado (ids
-- separated by commas; '' or '0': all) whose line was of calculation type @Tipo (0: any).
CREATE PROCEDURE Planilla.PWR_Generar_Boleta_Trabajador
    @Tabla VARCHAR(80),
    @Id_Empleado VARCHAR(500),
    @Tipo INT,
    @Id_Empresa INT,
    @Id_Periodo INT
AS
BEGIN
    SELECT h.Id_Empleado, h.Plani_CodEmple, h.Plani_NombresApellidos, e.Emple_Dni, h.Plani_Cargo, h.Plani_Categoria, h.Plani_sede,
        h.Plani_Regimen, h.Plani_Anio, o.Perio_Descrip, h.Plani_FDel, h.Plani_FAl, h.Plani_FechaPago, h.Plani_Dias,
        h.Plani_EmpBasico, h.Plani_Basico, h.Plani_IngFamiliar, h.Plani_TotalNetoIngreso, h.Plani_EgreQuinta, h.Plani_EgreSnp,
        h.Plani_EgreAporteAfpMonto, h.Plani_EgreSeguroAfpMonto, h.Plani_EgreComisionAfpMonto, h.Plani_EgreAfpTotal,
        h.Plani_EgrePrestamo, h.Plani_DescuentoNoDeducible, h.Plani_TotalEgreso, h.Plani_AporteEsSalud, h.Plani_EgreLey26272,
        h.Plani_TotalAporte, h.Plani_NetoPagar
    FROM Planilla.Planilla h
    LEFT JOIN Planilla.Empleado e ON e.ID = h.Id_Empleado
    LEFT JOIN Planilla.Periodo o ON o.ID = h.Plani_Mes
    WHERE h.Plani_Tabla = @Tabla AND h.Id_Empresa = @Id_Empresa AND h.Plani_Mes = @Id_Periodo AND (@Tipo = 0 OR h.Plani_TipoCalculo = @Tipo)
        AND (ISNULL(@Id_Empleado, '') IN ('', '0')
            OR CONCAT(',', REPLACE(@Id_Empleado, ' ', ''), ',') LIKE CONCAT('%,', h.Id_Empleado, ',%'))
    ORDER BY h.Plani_NombresApellidos, h.Id_Empleado;
END
GO

-- The same pay slips one line of the slip per row: each income, deduction and employer's contribution
-- that is not 0, in the slip's order (Orden), with the net pay on every line.
CREATE PROCEDURE [Planilla].[PWR_Generar_Boleta_Trabajador_II]
    @Tabla VARCHAR(80),
    @Id_Empleado VARCHAR(500),
    @Tipo INT,
    @Id_Empresa INT,
    @Id_Periodo INT
AS
BEGIN
    WITH Linea AS (
        SELECT 1 AS Orden, 'INGRESOS' AS Grupo, 'REMUNERACION BASICA' AS Concepto
        UNION ALL SELECT 2, 'INGRESOS', 'ASIGNACIONES'
        UNION ALL SELECT 3, 'INGRESOS', 'OTROS INGRESOS'
        UNION ALL SELECT 4, 'DESCUENTOS', 'SISTEMA NACIONAL DE PENSIONES'
        UNION ALL SELECT 5, 'DESCUENTOS', 'AFP APORTE OBLIGATORIO'
        UNION ALL SELECT 6, 'DESCUENTOS', 'AFP PRIMA DE SEGURO'
        UNION ALL SELECT 7, 'DESCUENTOS', 'AFP COMISION'
        UNION ALL SELECT 8, 'DESCUENTOS', 'RENTA DE QUINTA CATEGORIA Y OTROS APORTES'
        UNION ALL SELECT 9, 'DESCUENTOS', 'PRESTAMOS'
        UNION ALL SELECT 10, 'DESCUENTOS', 'ADELANTOS'
        UNION ALL SELECT 11, 'DESCUENTOS', 'OTROS DESCUENTOS'
        UNION ALL SELECT 12, 'APORTES DEL EMPLEADOR', 'ESSALUD'
        UNION ALL SELECT 13, 'APORTES DEL EMPLEADOR', 'OTROS APORTES DEL EMPLEADOR')
    SELECT b.Id_Empleado, b.Plani_CodEmple, b.Plani_NombresApellidos, b.Plani_Anio, b.Perio_Descrip, b.Orden, b.Grupo, b.Concepto,
        b.Monto, b.Plani_NetoPagar
    FROM (SELECT h.Id_Empleado, h.Plani_CodEmple, h.Plani_NombresApellidos, h.Plani_Anio, o.Perio_Descrip, l.Orden, l.Grupo,
            l.Concepto, h.Plani_NetoPagar,
            CASE l.Orden WHEN 1 THEN h.Plani_Basico WHEN 2 THEN h.Plani_IngFamiliar
                WHEN 3 THEN h.Plani_TotalNetoIngreso - h.Plani_Basico - h.Plani_IngFamiliar WHEN 4 THEN h.Plani_EgreSnp
                WHEN 5 THEN h.Plani_EgreAporteAfpMonto WHEN 6 THEN h.Plani_EgreSeguroAfpMonto WHEN 7 THEN h.Plani_EgreComisionAfpMonto
                WHEN 8 THEN h.Plani_EgreQuinta WHEN 9 THEN h.Plani_EgrePrestamo WHEN 10 THEN h.Plani_EgreAdelantosQuincenas
                WHEN 11 THEN h.Plani_DescuentoNoDeducible WHEN 12 THEN h.Plani_AporteEsSalud ELSE h.Plani_EgreLey26272 END AS Monto
        FROM Planilla.Planilla h
        CROSS JOIN Linea l
        LEFT JOIN Planilla.Periodo o ON o.ID = h.Plani_Mes
        WHERE h.Plani_Tabla = @Tabla AND h.Id_Empresa = @Id_Empresa AND h.Plani_Mes = @Id_Periodo
            AND (@Tipo = 0 OR h.Plani_TipoCalculo = @Tipo)
            AND (ISNULL(@Id_Empleado, '') IN ('', '0')
                OR CONCAT(',', REPLACE(@Id_Empleado, ' ', ''), ',') LIKE CONCAT('%,', h.Id_Empleado, ',%'))) b
    WHERE b.Monto <> 0
    ORDER BY b.Plani_NombresApellidos, b.Id_Empleado, b.Orden;
END
GO

INSERT INTO Sistemas.Upgrade (ScriptName) VALUES ('007_Calculo.sql');
GO
