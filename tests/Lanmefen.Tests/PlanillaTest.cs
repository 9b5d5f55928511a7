/*
 * Integration tests for the payroll and loans data layer that run against a live database. Helper
 * methods seed pension regimes, workers, pay items and loans through the business layer, then call
 * the data-access payroll calculation and check the per-worker lines it writes against hand-worked
 * figures. Later tests send the calculated payroll to a named history table and check
 * recalculation, reports and pay slips read from that table. Each test needs the static company
 * and year globals set by the constructor, and the shared collection keeps these database tests
 * from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Planilla;
using Xunit;
using B = Lanmefen.Business;
using E = Lanmefen.Entities.InformePlanilla;

namespace Lanmefen.Tests
{
    /// <summary>
    /// The payroll run (calculate, send to history, recalculate, report, pay slips) and the loans
    /// (schema Planilla). Each payroll test keeps its workers in a branch of its own (901...) and its
    /// history under a name of its own.
    /// </summary>
    [Collection("BaseDatos")]
    public class PlanillaTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own data-access
        /// object, whose Error property holds the last failure message.
        /// </summary>
        private readonly DataAccess datos = DataAccessHelper.GetDataAccess();

        /// <summary>
        /// These static globals are read by the business and data layers, so they must be set
        /// before any helper is called; every test runs in the same company and year.
        /// </summary>
        public PlanillaTest()
        {
            Globales.gEmpresaId = 9;
            Globales.gTipoEmpresa = 1;
            Globales.gAnio = "2030";
        }

        /// <summary>
        /// Single throws if the short name matches no regime or more than one, so a missing regime
        /// fails the test here rather than later.
        /// </summary>
        private static int Regimen(string desCorto)
        {
            return B.RegimenPensionario.Consultar_RegimenPensionario().Single(r => r.DesCorto == desCorto).ID;
        }

        /// <summary>
        /// Regimen 0 means the worker is inserted without a pension regime. The DNI is "4090" plus
        /// the code without its first letter, so P9061 gives 40909061; distinct codes give distinct
        /// DNIs, which the final lookup uses to find the new worker's id in company 9.
        /// </summary>
        private static int Trabajador(string codigo, int sede, decimal sueldo, int regimen = 0, int tipoTrabajador = 3)
        {
            Empleado empleado = new Empleado
            {
                Codigo = codigo, Paterno = "PRUEBA", Materno = "PLANILLA", Nombre = codigo, DNI = "4090" + codigo.Substring(1),
                FechaIngreso = "01/01/2030", FechaNacimiento = "05/06/1990", TipoDocumento = new Item { Codigo = 1 },
                Categoria = new Item { Codigo = 3 }, Sede = new Sucursal { ID = sede }, Regimen = new RegimenPensionario { ID = regimen },
                Contrato = new List<ContratoPersonal> { new ContratoPersonal { NroContrato = 1, Fecha_Ingreso = "01/01/2030", Fecha_Cese = "", Id_TipoTrabajador = tipoTrabajador } },
                Sueldo = new List<SueldoEmpleado> { new SueldoEmpleado { Monto = sueldo, Fecha_Aumento = "01/01/2030" } }
            };
            // Mono's System.Transactions throws after the server has committed the scope (see README).
            Assert.Throws<TransactionAbortedException>(() => B.Empleado.Insertar(empleado, null));
            // The id is read back by DNI because the insert call does not return it.
            return B.Empleado.Consultar_Id_Empleado(empleado.DNI, 9);
        }

        /// <summary>A pay item of the group, subject to the pension and EsSalud, given to the worker every month.</summary>
        private static Concepto Concepto(int trabajador, string grupo, decimal monto)
        {
            // The pay item's code and description are built from the group, and it is marked
            // subject to both pension systems and EsSalud.
            int percibo = B.Percibo.Insertar(new Percibo { Codigo = "T9" + grupo, Descripcion = "CONCEPTO " + grupo, TipoPercibo = grupo, Afp = true, SNP = true, EsSaludSegReg = true, Estado = new Item { Codigo = 1 } });
            Concepto concepto = new Concepto { Trabajador = new Item { Codigo = trabajador }, Percibos = new Item { Codigo = percibo }, Monto = monto };
            // The new id is stored on the returned item so a test can change its amount and save
            // it again, as the recalculation test does.
            concepto.ID = B.Concepto.Insertar(concepto);
            return concepto;
        }

        /// <summary>
        /// Only builds the loan and does not save it. The outstanding balance starts equal to the
        /// full amount, and the collection date sets the month of the first instalment.
        /// </summary>
        private static Prestamo Prestamo(int trabajador, decimal importe, int cuotas, decimal cuota, string cobranza)
        {
            return new Prestamo
            {
                Trabajador = new Empleado { ID = trabajador }, Importe = importe, Nro_Cuotas = cuotas, Importe_Cuota = cuota, Saldo_Importe = importe,
                Fecha_Registro = "01/01/2030", Fecha_Entrega = "02/01/2030", Fecha_Cobranza = cobranza, Moneda = new Moneda { ID = 1 },
                Forma_Entrega = new Item { Codigo = 1 }, Anio = "2030", Observaciones = "PRESTAMO " + importe
            };
        }

        private int Calcular(int sede, int mes, int tipoTrabajador = 0)
        {
            // The period runs from the first to the last day of the month; month 2 gives 28 days
            // and month 9 gives 30.
            string fin = DateTime.DaysInMonth(2030, mes) + "/" + mes.ToString("00") + "/2030";
            // The return value is the number of lines calculated, which the calculation test
            // checks against the number of workers in the branch.
            return datos.Insertar_Planilla(sede, fin, mes, "2030", 0, fin, "01/" + mes.ToString("00") + "/2030", fin, 1, 0, tipoTrabajador);
        }

        private List<RegistroPlanilla> Calculada()
        {
            // Calculated lines are read by machine name, so only this machine's pending run is
            // returned.
            return datos.Consultar_Proceso_Planilla(Environment.MachineName, "2030", 0);
        }

        private void Enviar(string tabla, int mes)
        {
            // Starts at -1 so that a call which never sets the error code also fails the assertion
            // below.
            int error = -1;
            datos.Envia_Planilla_Historico(tabla, "EMPLEADO", "2030", mes, ref error);
            Assert.Equal(0, error);
        }

        [Fact]
        public void Prestamo_InsertaActualizaConsultaYElimina()
        {
            int trabajador = Trabajador("P9001", 900, 1000m);
            Prestamo primero = Prestamo(trabajador, 600m, 3, 200m, "01/02/2030");
            primero.ID = datos.Insertar_Prestamo(primero);
            int segundo = datos.Insertar_Prestamo(Prestamo(trabajador, 300m, 1, 300m, "01/02/2030"));
            primero.Importe = 800m;
            primero.Nro_Cuotas_Fatantes = 3;
            primero.Observaciones = "AMPLIADO";

            // An update returns the loan's id, and 3 is passed as the number of instalments still
            // owed.
            Assert.Equal(primero.ID, datos.Actualizar_Prestamo(primero));
            var lista = datos.Consultar_Prestamo().Where(p => p.Trabajador.ID == trabajador).ToList();
            // Rows come back in insertion order, so the updated loan is first.
            Assert.Equal(new[] { primero.ID, segundo }, lista.Select(p => p.ID));
            // The worker's name is read back as paternal and maternal surname, a comma, then the
            // given name.
            Assert.Equal(new object[] { 800m, "AMPLIADO", "P9001", "PRUEBA PLANILLA, P9001", "01/02/2030", 3 },
                new object[] { lista[0].Importe, lista[0].Observaciones, lista[0].Trabajador.Codigo, lista[0].Trabajador.Nombre, lista[0].Fecha_Cobranza, lista[0].Nro_Cuotas_Fatantes });
            Assert.Equal(segundo, datos.Eliminar_Prestamo(new Prestamo { ID = segundo }));
            Assert.DoesNotContain(datos.Consultar_Prestamo(), p => p.ID == segundo);
            // Deleting an id that is already gone returns 0 instead of the id.
            Assert.Equal(0, datos.Eliminar_Prestamo(new Prestamo { ID = segundo }));
        }

        [Fact]
        public void Prestamo_CronogramaUnaCuotaAlMesYLaUltimaConElResto()
        {
            // Worker 0 is used because the schedule does not depend on the worker.
            Prestamo prestamo = Prestamo(0, 1000m, 3, 333.33m, "15/11/2030");
            prestamo.ID = datos.Insertar_Prestamo(prestamo);

            var cuotas = datos.Consultar_Detalle_Prestamo(prestamo.ID);
            // Instalments fall one month apart starting at the collection month, and the third
            // runs into the next year.
            Assert.Equal(new[] { "NOVIEMBRE 2030", "DICIEMBRE 2030", "ENERO 2031" }, cuotas.Select(c => c.namePeriodo + " " + c.Anio));
            // Three instalments of 333.33 sum to 999.99, so the last one carries the remainder:
            // 1000 - 666.66 = 333.34.
            Assert.Equal(new[] { 333.33m, 333.33m, 333.34m }, cuotas.Select(c => c.Monto));
            Assert.All(cuotas, c => Assert.Equal("PENDIENTE", c.Estado));
            prestamo.Nro_Cuotas = 2;
            prestamo.Importe_Cuota = 500m;
            // Updating the count and instalment amount rebuilds the schedule: two instalments of
            // 500.
            datos.Actualizar_Prestamo(prestamo);
            Assert.Equal(new[] { 500m, 500m }, datos.Consultar_Detalle_Prestamo(prestamo.ID).Select(c => c.Monto));
        }

        [Fact]
        public void Prestamo_ReporteUnaFilaPorCuota()
        {
            int id = datos.Insertar_Prestamo(Prestamo(0, 400m, 2, 200m, "01/03/2030"));

            DataTable reporte = datos.Reporte_Prestamo(id);
            // One row per instalment, and each repeats the full loan amount of 400 rather than the
            // instalment.
            Assert.Equal(new[] { "MARZO", "ABRIL" }, reporte.Rows.Cast<DataRow>().Select(r => r["Perio_Descrip"]));
            Assert.All(reporte.Rows.Cast<DataRow>(), r => Assert.Equal(400m, Convert.ToDecimal(r["Pres_Importe"])));
        }

        [Fact]
        public void Prestamo_SinTrabajador_DevuelveCeroYDejaElError()
        {
            Assert.Equal(0, datos.Insertar_Prestamo(new Prestamo { Trabajador = null }));
            // A loan with no worker is not saved; the call returns 0 and the failure message is
            // left in Error with this prefix.
            Assert.StartsWith("Configuracion.DSucursal.Actualizar_Contratos:", datos.Error);
        }

        [Fact]
        public void Calcular_Planilla_IngresosDescuentosPensionDelRegimenYEsSalud()
        {
            int integra = Regimen("INTEGRA"), onp = Regimen("ONP");
            // Commission 1.55%, insurance 1.70% and contribution 10% for month 6; the insurance is
            // charged on at most 3200 of pay.
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = integra }, Periodo = new Item { Codigo = 6 }, Anio = 2030, Monto = 1.55m, Seguro = 1.70m, Aporte = 10m, Tope = 3200m });
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = onp }, Periodo = new Item { Codigo = 6 }, Anio = 2030, Monto = 13m });
            int afp = Trabajador("P9011", 901, 3000m, integra);
            int snp = Trabajador("P9012", 901, 2000m, onp);
            Concepto(afp, "1", 500m);
            Concepto(afp, "7", 100m);
            datos.Insertar_Prestamo(Prestamo(afp, 400m, 2, 200m, "01/06/2030"));

            // Both workers of branch 901 get a line.
            Assert.Equal(2, Calcular(901, 6));
            var lineas = Calculada().ToDictionary(l => l.ID);
            RegistroPlanilla a = lineas[afp], s = lineas[snp];
            // The fifth-category retention of 3000 a month: (14 pays of 3000 - 7 UIT of 5350) x 8% / 12 = 30.33.
            Assert.Equal(new[] { 3000m, 3500m, 350m, 54.40m, 54.25m, 458.65m, 0m, 200m, 100m, 30.33m, 788.98m, 2711.02m, 315m },
                new[] { a.Basico, a.TotalNetoIngresos, a.Aporte, a.Seguro, a.Comision, a.TotalAfp, a.SNP, a.Prestamo, a.Descuentos, a.QuintaCategoria, a.TotalEgreso, a.TotalNeto, a.AporteEsSalud });
            // The other worker pays 13% of 2000 = 260 and no fund total; EsSalud 9% = 180 and net
            // 2000 - 260 = 1740.
            Assert.Equal(new[] { 260m, 0m, 180m, 1740m }, new[] { s.SNP, s.TotalAfp, s.AporteEsSalud, s.TotalNeto });
            Assert.Equal(new[] { "INTEGRA", "ONP" }, new[] { a.Regimen, s.Regimen });
        }

        [Fact]
        public void Calcular_Planilla_Obrero_PagaLosDiasDelPeriodoDelTipoDeTrabajador()
        {
            int obrero = Trabajador("P9021", 902, 1500m, tipoTrabajador: 2);
            Trabajador("P9022", 902, 2000m, tipoTrabajador: 3);

            // This run uses an explicit period and a final argument of worker type 2; only the
            // type-2 worker is expected back.
            Assert.Equal(1, datos.Insertar_Planilla_Obrero(902, "03/07/2030", 6, "2030", 26, "03/07/2030", "27/06/2030", "03/07/2030", 1, 0, 2));
            RegistroPlanilla linea = Assert.Single(Calculada());
            Assert.Equal(obrero, linea.ID);
            // The seven days of the period are paid at 1500 / 30 = 50 a day: 7 x 50 = 350.
            Assert.Equal(new[] { 7m, 50m, 350m }, new[] { linea.Dias, linea.BasicoDia, linea.Basico });
        }

        [Fact]
        public void Envia_Planilla_Historico_UnaVezPorMesYPagaLasCuotas()
        {
            int trabajador = Trabajador("P9031", 903, 2000m);
            int prestamo = datos.Insertar_Prestamo(Prestamo(trabajador, 300m, 3, 100m, "01/07/2030"));
            Calcular(903, 7);
            int error = -1;

            // The success message starts with the number of workers sent.
            Assert.StartsWith("Se enviaron 1 ", datos.Envia_Planilla_Historico("PLA_ENVIO", "EMPLEADO", "2030", 7, ref error));
            Assert.Equal(0, error);
            // The table lookup ignores case and reports the name in upper case as it was created.
            Assert.Equal("PLA_ENVIO", Assert.Single(B.Comun.Verificar_Tabla("pla_envio")).Nombre);
            Assert.Empty(B.Comun.Verificar_Tabla("PLA_OTRA"));
            // Sending clears the pending calculation for this machine.
            Assert.Empty(Calculada());
            // Only the first instalment is marked paid, with the last day of the sent month as its
            // paid date; the others stay pending with no date.
            Assert.Equal(new[] { "PAGADO 31/07/2030", "PENDIENTE ", "PENDIENTE " }, datos.Consultar_Detalle_Prestamo(prestamo).Select(c => c.Estado + " " + c.Fecha_Importe));
            Assert.Equal(2, datos.Consultar_Prestamo().Single(p => p.ID == prestamo).Nro_Cuotas_Fatantes);
            datos.Envia_Planilla_Historico("PLA_ENVIO", "EMPLEADO", "2030", 7, ref error);
            // Sending again with nothing calculated sets error 1.
            Assert.Equal(1, error);
            Calcular(903, 7);
            // Once a month has been sent to a history table, a new calculation for it is refused
            // with error 2.
            Assert.StartsWith("La planilla del periodo ya fue enviada", datos.Envia_Planilla_Historico("PLA_ENVIO", "EMPLEADO", "2030", 7, ref error));
            Assert.Equal(2, error);
        }

        [Fact]
        public void Recalcula_Planilla_ReemplazaLasLineasDelHistoricoConLosDatosActuales()
        {
            int trabajador = Trabajador("P9041", 904, 2000m);
            int otro = Trabajador("P9042", 904, 1000m);
            Concepto concepto = Concepto(trabajador, "1", 300m);
            Calcular(904, 8);
            Enviar("PLA_RECALCULO", 8);
            concepto.Monto = 500m;
            // Saving the item again with its id set raises its amount to 500 before the
            // recalculation.
            B.Concepto.Insertar(concepto);
            int error = -1;

            // Only the requested worker of branch 904 is recalculated from current data.
            Assert.StartsWith("Se recalcularon 1 ", datos.Recalcula_Planilla("PLA_RECALCULO", "EMPLEADO", "2030", 8, 0, 904, trabajador, ref error));
            Assert.Equal(0, error);
            DataTable boletas = datos.Boleta_Trabajador("PLA_RECALCULO", "", 0, 8);
            // The recalculated worker now has 2000 + 500 = 2500, while the other worker keeps the
            // 1000 written when the month was sent.
            Assert.Equal(new[] { 2500m, 1000m }, new[] { trabajador, otro }.Select(id => Convert.ToDecimal(boletas.Select("Id_Empleado = " + id).Single()["Plani_TotalNetoIngreso"])));
            // A history table that does not exist sets error 1.
            datos.Recalcula_Planilla("PLA_NINGUNA", "EMPLEADO", "2030", 8, 0, 0, 0, ref error);
            Assert.Equal(1, error);
        }

        [Fact]
        public void Reporte_Planilla_DelMesPorSedeYTiposDeTrabajador()
        {
            int obrero = Trabajador("P9051", 905, 1200m, tipoTrabajador: 2);
            Trabajador("P9052", 905, 2200m, tipoTrabajador: 3);
            Calcular(905, 9);
            Enviar("PLA_REPORTE", 9);

            DataTable todos = datos.Reporte_Planilla("PLA_REPORTE", 9, "MENSUAL", "PLANILLA DE SETIEMBRE", 905, "");
            // Without a worker-type filter both workers of branch 905 are listed, each with the
            // month's name.
            Assert.Equal(new[] { "SETIEMBRE", "SETIEMBRE" }, todos.Rows.Cast<DataRow>().Select(r => r["Perio_Descrip"]));
            Assert.Equal("PLANILLA DE SETIEMBRE", todos.Rows[0]["Titulo"]);
            // The worker-type filter is a comma-separated string; "2, 4" keeps only the type-2
            // worker.
            DataRow fila = datos.Reporte_Planilla("PLA_REPORTE", 9, "MENSUAL", "OBREROS", 905, "2, 4").Rows.Cast<DataRow>().Single();
            Assert.Equal("P9051", fila["Plani_CodEmple"]);
            // The history table holds no line for branch 906, so the report is empty.
            Assert.Empty(datos.Reporte_Planilla("PLA_REPORTE", 9, "MENSUAL", "OTRA SEDE", 906, "").Rows);
        }

        [Fact]
        public void Boleta_Trabajador_DeLosTrabajadoresPedidosYPorLineas()
        {
            int primero = Trabajador("P9061", 906, 1800m, Regimen("ONP"));
            int segundo = Trabajador("P9062", 906, 2400m);
            // The 13% rate for month 10 is registered after the first worker is created but before
            // the calculation.
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = Regimen("ONP") }, Periodo = new Item { Codigo = 10 }, Anio = 2030, Monto = 13m });
            Calcular(906, 10);
            Enviar("PLA_BOLETA", 10);

            DataRow boleta = datos.Boleta_Trabajador("PLA_BOLETA", primero.ToString(), 1, 10).Rows.Cast<DataRow>().Single();
            // Net pay 1800 less 13% (234) = 1566; the DNI comes from the helper's code rule.
            Assert.Equal(new object[] { "40909061", "OCTUBRE", 1566m }, new[] { boleta["Emple_Dni"], boleta["Perio_Descrip"], Convert.ToDecimal(boleta["Plani_NetoPagar"]) });
            // Several worker ids can be requested at once as a comma-separated list.
            Assert.Equal(2, datos.Boleta_Trabajador("PLA_BOLETA", primero + "," + segundo, 0, 10).Rows.Count);
            Assert.Empty(datos.Boleta_Trabajador("PLA_BOLETA", "", 2, 10).Rows);
            // This variant returns one row per pay item instead of one row per worker.
            DataTable lineas = datos.Boleta_Trabajador_II("PLA_BOLETA", primero.ToString(), 0, 10);
            // The second worker has no regime and is not requested, so only the first worker's
            // three items appear: basic pay, 13% pension and 9% EsSalud.
            Assert.Equal(new[] { "REMUNERACION BASICA 1800.00", "SISTEMA NACIONAL DE PENSIONES 234.00", "ESSALUD 162.00" },
                lineas.Rows.Cast<DataRow>().Select(r => r["Concepto"] + " " + Convert.ToDecimal(r["Monto"])));
        }

        [Fact]
        public void Calcular_Planilla_ConAsistenciaAdelantoYRefrigerio()
        {
            int trabajador = Trabajador("P9071", 907, 2400m);
            Concepto refrigerio = Concepto(trabajador, "1", 150m);
            // The group 1 item is set as the meal allowance and fifth-category calculation is
            // enabled, so it shows as its own column.
            B.Configuracion.Actualizar(new Lanmefen.Entities.Sistema.Configuracion { Refrigerio = refrigerio.Percibos.Codigo, CalcularCategoria5 = true });
            B.ControlAsistencia.Insertar(new E.ControlAsistencia
            {
                Trabajador = new Item { ID = trabajador }, Periodo = new Item { Codigo = 5 }, Periodicidad = new Item { Codigo = 1 }, Anio = 2030,
                Fecha_Registro = "31/05/2030", Fecha_Inicio = "01/05/2030", Fecha_Fin = "31/05/2030", Dias_laborales = 30, Dias_Trabajador = 28,
                Dias_Falta = 2, Minutos_Tardanza = 45, Importe_Hora = 10m, Nro_Horas_Trabajadas = 224, Hora_Extra_1 = 2, Hora_Extra_2 = 1.5m, Hora_Extra_3 = 8
            });
            B.Adelantos.Insertar(new E.Adelantos { ID = trabajador, Anio = "2030", Fecha = "15/05/2030", Monto = 500m, TipoAdelanto = new Item { Codigo = 1 }, Periodo = new Item { Codigo = 5 } });

            Calcular(907, 5);
            RegistroPlanilla l = Assert.Single(Calculada());
            // 28 days of 2400/30 = 2240, less 45 minutes late at 10.00 an hour = 7.50: 2232.50. Overtime at 10.00:
            // 2 h x 1.25 = 25.00, 1.5 h x 1.35 = 20.25, 8 h x 2 = 160.00. Income 2232.50 + 150 + 205.25 = 2587.75;
            // EsSalud 9% = 232.90; the advance of 500 is the only deduction (2400 a month owes no fifth-category tax).
            Assert.Equal(new[] { 28m, 2232.50m, 150m, 2587.75m, 500m, 0m, 500m, 2087.75m, 232.90m },
                new[] { l.Dias, l.Basico, l.Refrigerio, l.TotalNetoIngresos, l.AdelantoQuincena, l.QuintaCategoria, l.TotalEgreso, l.TotalNeto, l.AporteEsSalud });
            // 224 hours over 28 days gives 8 hours a day. Each overtime band is split into whole
            // hours and minutes (1.5 h is 1 h 30 min) with its surcharge percentage: 25, 35 and
            // 100.
            Assert.Equal(new[] { 224m, 8m, 10m, 2m, 0m, 25m, 25m, 10m, 1m, 30m, 35m, 20.25m, 10m, 8m, 0m, 100m, 160m },
                new[] { l.HorasTotal, l.HorasDias, l.Basico_Hora_Normal_1, l.Hora_Tiempo_1, l.Minuto_Tiempo_1, l.Basico_Porcentaje_Hora_1, l.Total_HE_1,
                    l.Basico_Hora_Normal_2, l.Hora_Tiempo_2, l.Minuto_Tiempo_2, l.Basico_Porcentaje_Hora_2, l.Total_HE_2,
                    l.Basico_Hora_Normal_3, l.Hora_Tiempo_3, l.Minuto_Tiempo_3, l.Basico_Porcentaje_Hora_3, l.Total_HE_3 });
            // Only the whole hours of each band are added: 2 + 1 + 8 = 11.
            Assert.Equal(11, l.TotalHoras);
            Enviar("PLA_ASISTENCIA", 5);
            DataTable boleta = datos.Boleta_Trabajador_II("PLA_ASISTENCIA", trabajador.ToString(), 0, 5);
            Assert.Equal(500m, Convert.ToDecimal(boleta.Select("Concepto = 'ADELANTOS'").Single()["Monto"]));
            // Income rows add and deduction rows subtract, while rows of any other group count as
            // zero; the result must equal the line's net pay.
            Assert.Equal(2087.75m, boleta.Rows.Cast<DataRow>().Sum(r => (r["Grupo"].Equals("INGRESOS") ? 1 : r["Grupo"].Equals("DESCUENTOS") ? -1 : 0) * Convert.ToDecimal(r["Monto"])));
        }

        [Fact]
        public void Calcular_Planilla_RetieneLaQuintaCategoriaDelMesSegunLaProyeccion()
        {
            int trabajador = Trabajador("P9081", 908, 12000m);
            // A group 6 item of 50 is added to the retention of the month.
            Concepto(trabajador, "6", 50m);

            Calcular(908, 11);
            RegistroPlanilla linea = Assert.Single(Calculada());
            // 14 pays of 12000 less 7 UIT of 5350: 130550, taxed 8% (2140), 14% (11235) and 17% (4003.50): 17378.50 / 12 = 1448.21,
            // with the tax item of 50.
            Assert.Equal(new[] { 1498.21m, 1498.21m, 10501.79m }, new[] { linea.QuintaCategoria, linea.TotalEgreso, linea.TotalNeto });
            // The projection for month 11 gives the monthly retention alone, without the 50 item:
            // 1498.21 - 50.
            Assert.Equal(1448.21m, B.Calcular_Quinta_Categoria.Proyeccion(2030, 0, 0, 908, 1).Single(q => q.Empleado.Defecto == "P9081").P_Mes_11);
        }

        [Fact]
        public void Calcular_Planilla_EsSaludDeMedioCentimoRedondeaAlCentimoDeArriba()
        {
            // 9% of 4602.50 is 414.225, exactly half a cent.
            Trabajador("P9181", 918, 4602.50m);

            Calcular(918, 11);
            RegistroPlanilla linea = Assert.Single(Calculada());
            // The half cent is rounded up to 414.23 instead of to the even cent 414.22.
            Assert.Equal(414.23m, linea.AporteEsSalud);
        }
    }
}
