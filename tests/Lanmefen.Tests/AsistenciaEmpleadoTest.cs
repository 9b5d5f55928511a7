/*
 * Checks the attendance and advance queries that join workers with their salaries and branches,
 * run against the database shared by the BaseDatos collection. Workers go in through raw
 * parameterized SQL in NuevoTrabajador, so each test picks its own salary, category, branch and
 * schedule type. Clock-ins go through Marcar. The constructor puts the global company at 8, the
 * same company the inserted rows carry, so the business-layer queries see them. Each test then
 * asserts which workers a query lists and which fields it fills for workers with and without a
 * saved row.
 */
using System;
using System.Data;
using System.Linq;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Asistencia;
using Xunit;
using B = Lanmefen.Business;
using E = Lanmefen.Entities.InformePlanilla;

namespace Lanmefen.Tests
{
    /// <summary>
    /// The attendance jobs that list workers (Planilla.Empleado of 005_Empleado.sql, their salaries and
    /// branches): the workers are inserted here with parameterized SQL.
    /// </summary>
    [Collection("BaseDatos")]
    public class AsistenciaEmpleadoTest
    {
        public AsistenciaEmpleadoTest()
        {
            // xUnit builds a new instance for every test, so this resets the company before each
            // one. The worker and branch inserts below hard-code company 8, and any other value
            // here would hide them from the queries.
            Globales.gEmpresaId = 8;
        }

        private static int Ejecutar(string sql, params object[] valores)
        {
            return Convert.ToInt32(ServidorSql.Ejecutar(sql, valores));
        }

        private static int NuevoTrabajador(string paterno, string dni, int categoria, decimal sueldo, int sede = 0, int tipoHorario = 0)
        {
            // Inserts an active worker (Emple_Cesado 0) of company 8. The DNI doubles as its code,
            // Emple_ApeMat is fixed at RUIZ and the name at ANA, with periodicity 1, entry
            // 20230101 and end 0. Queries show the name as paternal, RUIZ, ANA, so ALVA becomes
            // "ALVA RUIZ, ANA". Sede and schedule type are 0 when not passed.
            int id = Ejecutar("INSERT INTO Planilla.Empleado (Emple_Cod, Emple_Nombres, Emple_ApePat, Emple_ApeMat, Emple_Dni, Id_Empresa, Emple_Cesado, "
                + "Id_Categoria, Id_Periodicidad, Id_Sede, Id_TipoHorario, Emple_FIngreso, Emple_FCese) "
                + "VALUES (@p0, 'ANA', @p1, 'RUIZ', @p0, 8, 0, @p2, 1, @p3, @p4, 20230101, 0); SELECT SCOPE_IDENTITY();", dni, paterno, categoria, sede, tipoHorario);
            // A zero salary writes no SueldoEmpleado row at all. The ControlAsistencia test uses
            // such a worker to check that workers without a salary are left out.
            if (sueldo > 0) Ejecutar("INSERT INTO Planilla.SueldoEmpleado (Id_Empleado, Suel_Monto) VALUES (@p0, @p1); SELECT 0;", id, sueldo);
            return id;
        }

        private static void Marcar(int trabajador, string fecha, string hora)
        {
            // Month and year come from fixed dd/MM/yyyy positions: "05/05/2025" gives Substring(3,
            // 2) = "05", so Mes 5, and Substring(6) = "2025". Any other date format breaks the
            // parse or yields a wrong month.
            B.Relojes.Temporal_Ingreso(new Temporal_Reloj { Id_Empleado = trabajador, Fecha_Marcacion = fecha, Hora_Marcacion = hora, Mes = int.Parse(fecha.Substring(3, 2)), Anio = fecha.Substring(6) });
        }

        [Fact]
        public void Adelantos_ConsultarQuincena_ListaLosTrabajadoresDeLaCategoriaConSuAdelanto()
        {
            // A branch of company 8 whose description the advance row must report.
            int sede = Ejecutar("INSERT INTO Planilla.Sede (Sed_Descripcion, ID_Empresa) VALUES ('SEDE ICA', 8); SELECT SCOPE_IDENTITY();");
            int conAdelanto = NuevoTrabajador("ALVA", "41000001", 3, 1800m, sede);
            int sinAdelanto = NuevoTrabajador("BRAVO", "41000002", 3, 1500m, sede);
            // Category 2, while the query below asks for category 3, so this worker must not be
            // listed.
            int obrero = NuevoTrabajador("CAMPOS", "41000003", 2, 1200m, sede);
            // Only the first worker gets an advance: type 1, period 6 of 2025, dated inside the
            // fortnight.
            B.Adelantos.Insertar(new E.Adelantos { ID = conAdelanto, Anio = "2025", Fecha = "15/06/2025", Monto = 700m, TipoAdelanto = new Item { Codigo = 1 }, Periodo = new Item { Codigo = 6 } });

            var lista = B.Adelantos.Conultar_Quincena(6, 2025, 3);
            E.Adelantos uno = Assert.Single(lista, a => a.ID == conAdelanto);
            // The advance row carries the amount, its date and Estado 1. It also carries the
            // worker's salary in Trabajador.Saldo, the branch name, the full name and the DNI in
            // Trabajador.Tipo.
            Assert.Equal((700m, "15/06/2025", 1, 1800m, "SEDE ICA", "ALVA RUIZ, ANA", "41000001"), (uno.Monto, uno.Fecha, uno.Estado, uno.Trabajador.Saldo, uno.Sede.Descripcion, uno.Trabajador.Nombre, uno.Trabajador.Tipo));
            E.Adelantos otro = Assert.Single(lista, a => a.ID == sinAdelanto);
            // Workers of the category without an advance are still listed, with amount 0, an empty
            // date and Estado 0. Estado is what tells a saved advance from a placeholder.
            Assert.Equal((0m, "", 0), (otro.Monto, otro.Fecha, otro.Estado));
            Assert.DoesNotContain(lista, a => a.ID == obrero);
        }

        [Fact]
        public void ControlAsistencia_Consultar_ListaLosTrabajadoresConSueldoYSuFilaDelPeriodo()
        {
            int conFila = NuevoTrabajador("DIAZ", "42000001", 3, 2000m);
            int sinFila = NuevoTrabajador("ESPINOZA", "42000002", 3, 1900m);
            // No salary row, so the query must skip this worker even though it has the category.
            int sinSueldo = NuevoTrabajador("FLORES", "42000003", 3, 0m);
            // Insert returns the new row's id, which is compared later with the id the query
            // reports.
            int fila = B.ControlAsistencia.Insertar(new E.ControlAsistencia
            {
                Trabajador = new Item { ID = conFila }, Anio = 2025, Periodo = new Item { Codigo = 7 }, Periodicidad = new Item { Codigo = 1 },
                Fecha_Registro = "31/07/2025", Fecha_Inicio = "01/07/2025", Fecha_Fin = "31/07/2025", Dias_laborales = 26, Dias_Trabajador = 24.5m,
                Dias_Falta = 1.5m, Minutos_Tardanza = 35, Importe_Hora = 8.33m, Nro_Horas_Trabajadas = 196, Hora_Extra_1 = 2.5m
            });

            // Period 7 of 2025, category 3, periodicity 1, over the July dates; the last argument
            // is passed as 0.
            var lista = B.ControlAsistencia.Consultar(7, 2025, 3, 1, "01/07/2025", "31/07/2025", 0);
            E.ControlAsistencia uno = Assert.Single(lista, c => c.Trabajador.ID == conFila);
            // The saved row comes back with its id, Estado 1, the 2000 salary in Saldo and the DNI
            // as the integer Codigo.
            Assert.Equal((fila, 1, 2000m, "DIAZ RUIZ, ANA", 42000001), (uno.ID, uno.Estado, uno.Trabajador.Saldo, uno.Trabajador.Nombre, uno.Trabajador.Codigo));
            // Every saved figure reads back unchanged; the integer ones are compared as decimals.
            Assert.Equal((26m, 24.5m, 1.5m, 35m, 8.33m, 196m, 2.5m), (uno.Dias_laborales, uno.Dias_Trabajador, uno.Dias_Falta, uno.Minutos_Tardanza, uno.Importe_Hora, uno.Nro_Horas_Trabajadas, uno.Hora_Extra_1));
            E.ControlAsistencia vacio = Assert.Single(lista, c => c.Trabajador.ID == sinFila);
            // A salaried worker with no row for the period is listed with ID 0 and Estado 0.
            Assert.Equal((0, 0), (vacio.ID, vacio.Estado));
            Assert.DoesNotContain(lista, c => c.Trabajador.ID == sinSueldo);

            // The data-access query, given the same filters inside an entity, finds the same saved
            // row.
            var porFiltro = DataAccessHelper.GetDataAccess().Consultar_Asistencia(new E.ControlAsistencia
            {
                Anio = 2025, Periodo = new Item { Codigo = 7 }, Periodicidad = new Item { Codigo = 1 }, Fecha_Inicio = "01/07/2025", Fecha_Fin = "31/07/2025"
            });
            E.ControlAsistencia leido = Assert.Single(porFiltro, c => c.Trabajador.ID == conFila);
            Assert.Equal((fila, 1), (leido.ID, leido.Estado));

            // Edited from the list and saved, the row stays the worker's.
            uno.Anio = 2025; uno.Periodo = new Item { Codigo = 7 }; uno.Periodicidad = new Item { Codigo = 1 };
            uno.Fecha_Registro = "31/07/2025"; uno.Fecha_Inicio = "01/07/2025"; uno.Fecha_Fin = "31/07/2025"; uno.Dias_Trabajador = 25;
            // Actualizar returns the row id. The object read from the list still holds
            // Trabajador.ID, which keeps the row tied to the worker.
            Assert.Equal(fila, B.ControlAsistencia.Actualizar(uno));
            // Reading again shows the new 25 days on the same id rather than on a second row.
            E.ControlAsistencia editado = Assert.Single(B.ControlAsistencia.Consultar(7, 2025, 3, 1, "01/07/2025", "31/07/2025", 0), c => c.Trabajador.ID == conFila);
            Assert.Equal((fila, 25m), (editado.ID, editado.Dias_Trabajador));
        }

        [Fact]
        public void ControlAsistencia_Consultar_TodaPeriodicidad_DaLaFilaDelTrabajador()
        {
            int trabajador = NuevoTrabajador("GOMEZ", "42000004", 3, 2000m);
            int fila = B.ControlAsistencia.Insertar(new E.ControlAsistencia
            {
                Trabajador = new Item { ID = trabajador }, Anio = 2025, Periodo = new Item { Codigo = 8 }, Periodicidad = new Item { Codigo = 1 },
                Fecha_Registro = "31/08/2025", Fecha_Inicio = "01/08/2025", Fecha_Fin = "31/08/2025"
            });

            // Periodicity 0 in the query still returns the row saved with periodicity 1.
            E.ControlAsistencia uno = Assert.Single(B.ControlAsistencia.Consultar(8, 2025, 3, 0, "01/08/2025", "31/08/2025", 0), c => c.Trabajador.ID == trabajador);
            Assert.Equal((fila, 1), (uno.ID, uno.Estado));
        }

        [Fact]
        public void Marcaciones_CuentaLosDiasConIngresoDeCadaDocumentoEnElMes()
        {
            int uno = NuevoTrabajador("GARCIA", "43000001", 3, 1000m);
            int otro = NuevoTrabajador("HUAMAN", "43000002", 3, 1000m);
            // Two May days for the first worker; one May day and one June day for the second.
            Marcar(uno, "05/05/2025", "08:00");
            Marcar(uno, "06/05/2025", "08:01");
            Marcar(otro, "05/05/2025", "07:59");
            Marcar(otro, "02/06/2025", "07:58");

            // Counts, per worker document, the days of May 2025 with a clock-in: 2 for the first
            // worker and 1 for the second, whose June mark falls outside the month. The document
            // comes back as a number.
            var lista = B.Comun.Consultar_Marcaciones(5, 2025);
            Assert.Equal(2, Assert.Single(lista, m => m.empl_vDocumento == 43000001).asis_iDias);
            Marcaciones m2 = Assert.Single(lista, m => m.empl_vDocumento == 43000002);
            Assert.Equal((2025, 5, 1), (m2.asis_iAnio, m2.asis_iMes, m2.asis_iDias));
        }

        [Fact]
        public void ReporteTardanzas_SoloLosIngresosTrasLaToleranciaDelDia()
        {
            int tipo = B.TipoHorario.Insertar(new TipoHorario { Descripcion = "OFICINA TARDANZAS" });
            // Monday entry is 08:00 with tolerance to 08:10, and Tuesday 09:00 to 09:10; both
            // workers get this schedule type.
            B.TipoHorario.Insertar_Horarios(new Horarios_Laborales { Id_TipoHorario = tipo, Dia = "LUNES", Orden = 1, Entrada = "08:00", Tardanza = "08:10" });
            B.TipoHorario.Insertar_Horarios(new Horarios_Laborales { Id_TipoHorario = tipo, Dia = "MARTES", Orden = 2, Entrada = "09:00", Tardanza = "09:10" });
            int tarde = NuevoTrabajador("IBAÑEZ", "44000001", 3, 1000m, 0, tipo);
            int otro = NuevoTrabajador("JUAREZ", "44000002", 3, 1000m, 0, tipo);
            // 3 and 10 March 2025 are Mondays and 4 March is a Tuesday. Only the 08:25 Monday
            // entry passes 08:10: 08:55 on Tuesday is before 09:10, and 08:09 is within Monday's
            // tolerance.
            Marcar(tarde, "03/03/2025", "08:25");
            Marcar(tarde, "04/03/2025", "08:55");
            Marcar(tarde, "10/03/2025", "08:09");
            // A late Monday entry for the second worker, which must appear only when that worker
            // is in the id list.
            Marcar(otro, "03/03/2025", "08:30");

            // Workers are passed as a comma-separated string of ids.
            DataTable tabla = DataAccessHelper.GetDataAccess().Reporte_Tardanzas("01/03/2025", "31/03/2025", tarde.ToString());
            DataRow fila = Assert.Single(tabla.Rows.Cast<DataRow>());
            // Minutes are counted from the 08:00 entry, not from the tolerance, so 08:25 gives 25.
            Assert.Equal(("03/03/2025", "08:25", 25), ((string)fila["Fecha"], (string)fila["Hora_Ingreso"], Convert.ToInt32(fila["Minutos_Tardanza"])));
            Assert.Equal(2, DataAccessHelper.GetDataAccess().Reporte_Tardanzas("01/03/2025", "31/03/2025", tarde + "," + otro).Rows.Count);
            // A list longer than 50 characters still reaches its last worker.
            string lista = string.Join(",", Enumerable.Range(100000, 8)) + "," + tarde;
            // Ids 100000 to 100007 take 55 characters with their commas before the real id is
            // appended, and the one late entry still comes back.
            Assert.Single(DataAccessHelper.GetDataAccess().Reporte_Tardanzas("01/03/2025", "31/03/2025", lista).Rows.Cast<DataRow>());
        }
    }
}
