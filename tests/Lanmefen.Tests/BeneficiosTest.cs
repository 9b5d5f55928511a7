/*
 * Checks the benefit calculations of company 10 with company type 1. These cover fifth-category
 * retention and projection, gratificación calculation and storage, the CTS calculation and its
 * saved periods, the settlement, the service-time count and vacations. Trabajador creates a worker
 * with a contract and salary history through the business layer and finds its id by DNI, and
 * Concepto gives a worker a monthly pay item. The calculations then run over that branch, worker
 * type or worker and are checked against figures worked by hand, traced in the comments below.
 */
using System;
using System.Collections.Generic;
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

namespace Lanmefen.Tests
{
    /// <summary>
    /// Social benefits (schema Planilla): gratificaciones, CTS, the settlement, the fifth-category tax
    /// with its retention table, and vacations. The workers are of company 10, each test's in a branch
    /// (1001...) and worker type (101...) of its own.
    /// </summary>
    [Collection("BaseDatos")]
    public class BeneficiosTest
    {
        /// <summary>
        /// One DataAccess per test; its Error text is read from this same instance after a failed
        /// call.
        /// </summary>
        private readonly DataAccess datos = DataAccessHelper.GetDataAccess();

        public BeneficiosTest()
        {
            // Reset for every test, as xUnit creates a new instance each time.
            Globales.gEmpresaId = 10;
            Globales.gTipoEmpresa = 1;
        }

        /// <summary>A worker with its salaries (amount, from), each test's code, branch and worker type.</summary>
        private static int Trabajador(string codigo, int grupo, string ingreso, params object[] sueldos)
        {
            // The code sets the first name and the DNI: "B1011" gives DNI "41001011". The ONP
            // regime is looked up by its short name, and Single fails unless exactly one regime
            // matches.
            Empleado empleado = new Empleado
            {
                Codigo = codigo, Paterno = "PRUEBA", Materno = "BENEFICIO", Nombre = codigo, DNI = "4100" + codigo.Substring(1),
                FechaIngreso = ingreso, FechaNacimiento = "05/06/1990", TipoDocumento = new Item { Codigo = 1 },
                Categoria = new Item { Codigo = 3 }, Sede = new Sucursal { ID = 1000 + grupo },
                Regimen = new RegimenPensionario { ID = B.RegimenPensionario.Consultar_RegimenPensionario().Single(r => r.DesCorto == "ONP").ID },
                Contrato = new List<ContratoPersonal> { new ContratoPersonal { NroContrato = 1, Fecha_Ingreso = ingreso, Fecha_Cese = "", Id_TipoTrabajador = 100 + grupo } },
                Sueldo = new List<SueldoEmpleado>()
            };
            // sueldos holds (amount, date) pairs: 2000m, "01/01/2029", 2400m, "01/05/2030" gives
            // two salary rows. An odd count indexes past the end and throws, and each date must be
            // a string.
            for (int i = 0; i < sueldos.Length; i += 2)
                empleado.Sueldo.Add(new SueldoEmpleado { Monto = Convert.ToDecimal(sueldos[i]), Fecha_Aumento = (string)sueldos[i + 1] });
            // Mono's System.Transactions throws after the server has committed the scope (see README).
            Assert.Throws<TransactionAbortedException>(() => B.Empleado.Insertar(empleado, null));
            // The insert yields no id because it throws, so the worker is found again by DNI in
            // company 10.
            return B.Empleado.Consultar_Id_Empleado(empleado.DNI, 10);
        }

        /// <summary>A pay item of the group, subject to the fifth-category tax, given to the worker every month.</summary>
        private static void Concepto(int trabajador, string grupo, decimal monto)
        {
            // Each call creates a new pay item with code "B" plus the group and the group as its
            // type, marked for the fifth-category tax and active. It then assigns the item to the
            // worker, with Trabajador.Codigo carrying the worker id.
            int percibo = B.Percibo.Insertar(new Percibo { Codigo = "B" + grupo, Descripcion = "CONCEPTO " + grupo, TipoPercibo = grupo, Categoria5 = true, Estado = new Item { Codigo = 1 } });
            B.Concepto.Insertar(new Concepto { Trabajador = new Item { Codigo = trabajador }, Percibos = new Item { Codigo = percibo }, Monto = monto });
        }

        [Fact]
        public void Retenciones_GuardaActualizaYListaLosTrabajadoresDelTipo()
        {
            int primero = Trabajador("B1011", 1, "01/01/2029", 2000m, "01/01/2029");
            int segundo = Trabajador("B1012", 1, "01/01/2029", 2000m, "01/01/2029");
            Retenciones retencion = new Retenciones { Empleado = new Item { Codigo = primero }, Monto = 5000m, Monto_Retencion = 100m, Anio = 2030 };

            // With no ID, this saves a new retention and returns its id; the second call, with the
            // id set, returns the same id.
            retencion.ID = B.Calcular_Quinta_Categoria.Actualizar_Retenciones(retencion);
            retencion.Monto_Retencion = 150m;
            Assert.Equal(retencion.ID, B.Calcular_Quinta_Categoria.Actualizar_Retenciones(retencion));

            List<Retenciones> lista = B.Calcular_Quinta_Categoria.Consultar_Retenciones(2030, 101);
            // Every worker of type 101 is listed, with or without a retention.
            Assert.Equal(new[] { primero, segundo }, lista.Select(r => r.Empleado.Codigo));
            // The first worker carries the saved amounts and has its code in Empleado.Tipo.
            Assert.Equal(new object[] { retencion.ID, 5000m, 150m, "B1011" }, new object[] { lista[0].ID, lista[0].Monto, lista[0].Monto_Retencion, lista[0].Empleado.Tipo });
            // The second worker has no retention, shown as ID 0 and amount 0.
            Assert.Equal(new object[] { 0, 0m }, new object[] { lista[1].ID, lista[1].Monto });
            // In another year, the worker with a retention is listed with ID 0 as well.
            Assert.Equal(0, B.Calcular_Quinta_Categoria.Consultar_Retenciones(2031, 101)[0].ID);
        }

        [Fact]
        public void Proyeccion_QuintaCategoria_PorTramosDeUITConGratificacionesYRetenciones()
        {
            int alto = Trabajador("B1021", 2, "01/01/2029", 10000m, "01/01/2029");
            int nuevo = Trabajador("B1022", 2, "01/04/2030", 3000m, "01/04/2030");
            // Other income of 20000 and 1000 already retained in the year.
            B.Calcular_Quinta_Categoria.Actualizar_Retenciones(new Retenciones { Empleado = new Item { Codigo = alto }, Monto = 20000m, Monto_Retencion = 1000m, Anio = 2030 });

            // Projects 2030 for branch 1002.
            List<QuintaCategoria> lista = B.Calcular_Quinta_Categoria.Proyeccion(2030, 0, 0, 1002, 1);
            QuintaCategoria a = lista.Single(q => q.Empleado.Defecto == "B1021"), n = lista.Single(q => q.Empleado.Defecto == "B1022");
            // 14 pays and 20000 elsewhere, less 7 UIT of 5350 (2025, the last given): 122550, taxed 8%, 14% and 17%.
            Assert.Equal(new[] { 10000m, 20000m, 20000m, 140000m, 160000m, 122550m }, new[] { a.Mes_1, a.Mes_7, a.Mes_12, a.Total_Mes, a.TotalRemuneracion, a.Afecto });
            // Tranches of the 122550: 5 UIT (26750) at 8% is 2140, the next 15 UIT (80250) at 14%
            // is 11235, and the remaining 15550 at 17% is 2643.5, for 16018.5 in all. P_Mes_12
            // matches 16018.5 less the 1000 retained, divided by 12: 1251.54.
            Assert.Equal(new[] { 2140m, 11235m, 2643.5m, 0m, 16018.5m, 1251.54m }, new[] { a.UIT_5, a.UIT_20, a.UIT_35, a.UIT_45, a.TotalRenta, a.P_Mes_12 });
            // From April: half a gratificacion in July (April to June), a whole one in December; under 7 UIT.
            Assert.Equal(new[] { 0m, 3000m, 4500m, 6000m, 31500m, 0m, 0m }, new[] { n.Mes_3, n.Mes_4, n.Mes_7, n.Mes_12, n.Total_Mes, n.TotalRenta, n.P_Mes_4 });
        }

        [Fact]
        public void Calcular_Gratificacion_SueldoDeCadaMesYSoloMesesCompletos()
        {
            int antiguo = Trabajador("B1031", 3, "01/01/2029", 2000m, "01/01/2029", 2400m, "01/05/2030");
            int nuevo = Trabajador("B1032", 3, "02/03/2030", 1800m, "02/03/2030");

            // Branch 1003 for the January–June 2030 semester. Results are keyed by worker id, and
            // ToDictionary throws if a worker appears twice.
            var lista = datos.Calcular_Gratificacion(1003, "15/07/2030", 7, "2030", 0, "15/07/2030", "01/01/2030", "30/06/2030", 1, 0, 0).ToDictionary(g => g.Trabajador.ID);
            // n counts only April to June, so its Total of 900 is 1800 × 3 / 6.
            CalcularGratificacion a = lista[antiguo], n = lista[nuevo];
            // Each month takes the salary in force: 2000 to April and 2400 from May. The average
            // (4 × 2000 + 2 × 2400) / 6 = 2133.33 is paid whole for six complete months.
            Assert.Equal(new[] { 2400m, 2000m, 2000m, 2400m, 2133.33m, 2133.33m }, new[] { a.Basico, a.M1, a.M4, a.M5, a.Promedio, a.Total });
            // March does not count: the worker came in on its second day.
            Assert.Equal(new[] { 0m, 1800m, 1800m, 900m }, new[] { n.M3, n.M4, n.Promedio, n.Total });
        }

        [Fact]
        public void Insertar_Gratificacion_DejaLaPlanillaDelSemestreEnLaEstacion()
        {
            int trabajador = Trabajador("B1041", 4, "01/01/2029", 1000m, "01/01/2029");
            // The group-2 item of 102.50 is added to the salary in the gratificación.
            Concepto(trabajador, "2", 102.50m);

            // Branch 1004, December 2030; the call returns 1 here.
            Assert.Equal(1, datos.Insertar_Gratificacion(1004, "15/12/2030", 12, "2030", 0, "15/12/2030", 1, 0, 0, 0m));
            // Rows are read back by machine name, year and month.
            RegistroPlanilla linea = Assert.Single(datos.Consultar_Proceso_Gratificacion(Environment.MachineName, "2030", 12));
            // 180 days for the full semester. Basico 1102.50 is 1000 plus the 102.50 item, and SNP
            // is 0.
            Assert.Equal(new[] { 1000m, 180m, 1102.50m, 1102.50m, 0m }, new[] { linea.EmpBasico, linea.Dias, linea.Basico, linea.TotalNetoIngresos, linea.SNP });
            // Passing the worker and 1200 recalculates only that worker, on 1200 instead of its
            // salary.
            datos.Insertar_Gratificacion(1004, "15/12/2030", 12, "2030", 0, "15/12/2030", 1, trabajador, 0, 1200m);
            // Still one row, now 1200 + 102.50 = 1302.50, so the recalculation replaces the
            // earlier row.
            Assert.Equal(1302.50m, Assert.Single(datos.Consultar_Proceso_Gratificacion(Environment.MachineName, "2030", 12)).Basico);
        }

        [Fact]
        public void Consultar_Proceso_CTS_TiempoDelPeriodoRemuneracionYSextoDeGratificacion()
        {
            int antiguo = Trabajador("B1051", 5, "01/01/2029", 2000m, "01/01/2029");
            int nuevo = Trabajador("B1052", 5, "11/02/2030", 1500m, "11/02/2030");
            Concepto(antiguo, "2", 102.50m);

            // November 2029 to April 2030 for worker type 105.
            var lista = datos.Consultar_Proceso_CTS("2030-05", 0, "15/05/2030", "01/11/2029", "30/04/2030", 105, 3.75m).ToDictionary(c => c.Id_Empleado);
            CTS a = lista[antiguo], n = lista[nuevo];
            Assert.Equal(new[] { 6, 0, 6, 0 }, new[] { a.Mes_Laborales, a.Dias_Laborales, a.Total_Meses, a.Total_Dias });
            // 2102.50 is 2000 plus the 102.50 group-2 item, which also shows as
            // Asignacion_Familiar. 350.42 is 2102.50 / 6, giving a total of 2452.92, and six
            // months give 2452.92 × 6 / 12 = 1226.46. Total_CTS_D is that amount divided by the
            // 3.75 passed, 327.06.
            Assert.Equal(new[] { 2102.50m, 102.50m, 350.42m, 2452.92m, 1226.46m, 327.06m }, new[] { a.Promedio_Remuneracion, a.Asignacion_Familiar, a.Promedio_Gratificacion, a.Total_Promedio, a.Total_CTS_S, a.Total_CTS_D });
            // Entry on 11 February counts March and April, plus 20 days for February on a 30-day
            // month (30 − 11 + 1).
            Assert.Equal(new[] { 2, 20 }, new[] { n.Mes_Laborales, n.Dias_Laborales });
            // 83.33 matches a sixth of 1500 × 2 / 6. The total is (1500 + 83.33) / 12 × 2 plus
            // (1500 + 83.33) / 360 × 20, that is 263.89 + 87.96 = 351.85.
            Assert.Equal(new[] { 83.33m, 351.85m }, new[] { n.Promedio_Gratificacion, n.Total_CTS_S });
            Assert.Equal(new[] { "EMPLEADO", "30/04/2030" }, new[] { a.Categoria, a.Fecha_Fin });
        }

        [Fact]
        public void CTS_GuardaVerificaConsultaYAnulaElPeriodo()
        {
            // Employee ids 1 and 2 are plain numbers, and type 106 keeps the period apart from
            // other tests.
            CTS primero = new CTS { Id_Empleado = 1, Periodo = "2030-11", Fecha = "15/11/2030", Fecha_Inicio = "01/05/2030", Fecha_Fin = "31/10/2030", Tipo_Trabajador = 106, Mes_Laborales = 6, Total_CTS_S = 1000m, Categoria = "EMPLEADO" };
            CTS segundo = new CTS { Id_Empleado = 2, Periodo = "2030-11", Fecha = "15/11/2030", Fecha_Inicio = "01/05/2030", Fecha_Fin = "31/10/2030", Tipo_Trabajador = 106, Mes_Laborales = 3, Total_CTS_S = 500m, Categoria = "EMPLEADO" };

            primero.ID = datos.Insertar_CTS(primero);
            datos.Insertar_CTS(segundo);
            primero.Total_CTS_S = 1100m;
            // With its ID set, a second save updates that row and returns the same id.
            Assert.Equal(primero.ID, datos.Insertar_CTS(primero));
            // Counts the saved rows of the period and type: 2.
            Assert.Equal(2, datos.Verificar_CTS("2030-11", 106));

            // One entry per saved period, with its dates.
            CTS periodo = Assert.Single(datos.Consultar_Periodo_CTS(106));
            Assert.Equal(new[] { "2030-11", "15/11/2030", "01/05/2030", "31/10/2030" }, new[] { periodo.Periodo, periodo.Fecha, periodo.Fecha_Inicio, periodo.Fecha_Fin });
            Assert.Equal(new[] { 1100m, 500m }, datos.Consultar_Periodo_CTS("2030-11", "15/11/2030", 106).OrderBy(c => c.Id_Empleado).Select(c => c.Total_CTS_S));
            // The overload with a trailing 0 returns the same rows as a DataTable.
            Assert.Equal(2, datos.Consultar_Periodo_CTS("2030-11", "15/11/2030", 106, 0).Rows.Count);
            // Annulling returns the number of rows affected, 2, after which the period has none.
            Assert.Equal(2, datos.Anular_CTS("2030-11", 106));
            Assert.Equal(0, datos.Verificar_CTS("2030-11", 106));
        }

        [Fact]
        public void Insertar_CTS_GuardaElTotalPromedioConDecimales()
        {
            datos.Insertar_CTS(new CTS { Id_Empleado = 1, Periodo = "2030-11", Fecha = "15/11/2030", Tipo_Trabajador = 119, Total_Promedio = 8519.58m, Categoria = "EMPLEADO" });

            // Total_Promedio keeps its two decimals through the save and the read.
            Assert.Equal(8519.58m, Assert.Single(datos.Consultar_Periodo_CTS("2030-11", "15/11/2030", 119)).Total_Promedio);
        }

        [Fact]
        public void Consultar_Liquidacion_TiemposPendientesAlSueldoPromedioYAportes()
        {
            int trabajador = Trabajador("B1071", 7, "10/03/2029", 3000m, "10/03/2029", 3600m, "01/08/2031");
            Concepto(trabajador, "7", 50m);
            int onp = B.RegimenPensionario.Consultar_RegimenPensionario().Single(r => r.DesCorto == "ONP").ID;
            // ONP commission of 13 for period 9 of 2031, which feeds the settlement's
            // contributions.
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = onp }, Periodo = new Item { Codigo = 9 }, Anio = 2031, Monto = 13m });
            decimal promedio = 0;

            // promedio is passed by ref and set to the average salary.
            Liquidacion l = Assert.Single(datos.Consultar_Liquidacion(trabajador, "10/03/2029", "20/09/2031", 2, ref promedio));
            // Four months of 3000 and two of 3600.
            Assert.Equal(3200m, promedio);
            // 1 May to 20 September gives 4 months and 20 days: 3200 / 12 × 4 = 1066.67 and 3200 /
            // 360 × 20 = 177.78.
            Assert.Equal(new[] { 4m, 1066.67m, 20m, 177.78m }, new[] { l.CTS_Mes, l.CTS_MesTotal, l.CTS_Dia, l.CTS_DiaTotal });
            // From the 10 March anniversary: 6 months and 11 days, so 3200 / 12 × 6 = 1600 and
            // 3200 / 360 × 11 = 97.78.
            Assert.Equal(new[] { 6m, 1600m, 11m, 97.78m }, new[] { l.CTS_VacacionesMes, l.CTS_VacacionesMesTotal, l.CTS_VacacionesDia, l.CTS_VacacionesDiaTotal });
            // 18 days at 3200 / 30 give 1920.
            Assert.Equal(new[] { 0m, 18m, 1920m }, new[] { l.CTS_RemuneracionMes, l.CTS_RemuneracionDia, l.CTS_RemuneracionDiaTotal });
            // From July: 2 months and 20 days on a sixth of 3200, which is 533.33 a month, giving
            // 1066.67 and 355.56.
            Assert.Equal(new[] { 2m, 1066.67m, 20m, 355.56m }, new[] { l.CTS_GratificacionMes, l.CTS_GratificacionMesTotal, l.CTS_GratificacionDia, l.CTS_GratificacionDiaTotal });
            // 470.31 matches 13% of 3617.78, the 1920 for days plus the 1697.78 of vacations. The
            // group-7 item of 50 lands in Otros_Egresos.
            Assert.Equal(new[] { 470.31m, 0m, 50m }, new[] { l.Aportaciones, l.Retenciones, l.Otros_Egresos });
        }

        [Fact]
        public void Verificar_Tiempo_Servicios_MesesDeTreintaDiasHastaElUltimoDeFebrero()
        {
            Item tiempo = Assert.Single(datos.Verificar_Tiempo_Servicios("10/03/2029", "20/09/2031"));
            // 30 whole months and 11 days.
            Assert.Equal(new[] { 30m, 11m }, new[] { tiempo.Saldo, tiempo.Valor });
            // 28 February 2030 ends the month, so February counts as a whole month.
            Assert.Equal(new[] { 1m, 0m }, datos.Verificar_Tiempo_Servicios("01/02/2030", "28/02/2030").Select(t => new[] { t.Saldo, t.Valor }).Single());
            // 2028 is a leap year, so up to 28 February is 28 days rather than a month.
            Assert.Equal(new[] { 0m, 28m }, datos.Verificar_Tiempo_Servicios("01/02/2028", "28/02/2028").Select(t => new[] { t.Saldo, t.Valor }).Single());
        }

        [Fact]
        public void Vacaciones_InsertaActualizaAnulaEliminaYLista()
        {
            Vacaciones marzo = new Vacaciones { Anio = "2030", Mes_Periodo = "2029-2030", Fecha_Inicio = "01/03/2030", Fecha_Fin = "15/03/2030", Fecha_Retorno = "16/03/2030", Observaciones = "PRIMERA", Estado = true, Periodo = new Item { Codigo = 3 } };
            Vacaciones otra = new Vacaciones { Anio = "2030", Mes_Periodo = "2029-2030", Fecha_Inicio = "20/03/2030", Fecha_Fin = "25/03/2030", Fecha_Retorno = "26/03/2030", Observaciones = "SEGUNDA", Estado = true, Periodo = new Item { Codigo = 3 } };
            Vacaciones abril = new Vacaciones { Anio = "2030", Mes_Periodo = "2029-2030", Fecha_Inicio = "01/04/2030", Fecha_Fin = "05/04/2030", Fecha_Retorno = "06/04/2030", Observaciones = "TERCERA", Estado = true, Periodo = new Item { Codigo = 4 } };

            // Two vacations in March and one in April.
            marzo.ID = datos.Insertar_Vacaciones(marzo);
            otra.ID = datos.Insertar_Vacaciones(otra);
            datos.Insertar_Vacaciones(abril);
            marzo.Fecha_Fin = "17/03/2030";
            Assert.Equal(marzo.ID, datos.Actualizar_Vacaciones(marzo));
            // Eliminar returns the id but keeps the row, which is listed below as INACTIVO.
            Assert.Equal(otra.ID, datos.Eliminar_Vacaciones(otra));

            List<Vacaciones> lista = datos.Consultar_Vacaciones(3, 2030);
            Assert.Equal(new[] { "17/03/2030 ACTIVO MARZO", "25/03/2030 INACTIVO MARZO" }, lista.Select(v => v.Fecha_Fin + " " + v.NombreEstado + " " + v.Periodo.Nombre));
            // Months with vacations, April before March.
            Assert.Equal(new[] { "ABRIL 2030", "MARZO 2030" }, datos.Muestra_Vacaciones().Select(m => m.Descripcion + " " + m.Nombre));
            // Delete_Vacaciones removes the row, leaving only the first vacation in March.
            Assert.Equal(otra.ID, datos.Delete_Vacaciones(otra));
            Assert.Equal(new[] { marzo.ID }, datos.Consultar_Vacaciones(3, 2030).Select(v => v.ID));
        }

        [Fact]
        public void Vacaciones_SinTrabajador_DevuelveCeroYDejaElError()
        {
            // A null worker returns 0 instead of throwing, with the message left in Error.
            Assert.Equal(0, datos.Insertar_Vacaciones(new Vacaciones { Trabajador = null }));
            Assert.StartsWith("Configuracion.DSucursal.Insertar_Vacaciones:", datos.Error);
        }
    }
}
