/*
 * Each test builds a small payroll and checks a DataAccess declaration or export against figures
 * traced from what it inserted. Trabajador adds a worker, Afiliado adds a pension scheme with a
 * contract and salary, and Afiliados builds the set of four that the AFP and EsSalud tests share.
 * CalcularPlanilla has to run after the workers exist: it inserts the month's rates, runs the
 * payroll and may send it to a named history, which the AFP and EsSalud queries then read. Each
 * test sets Globales.gEmpresaId before inserting, because every worker takes its company and DNI
 * prefix from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Declaraciones;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Declarations and exports (schema Planilla, 009_Declaraciones.sql): AFP and EsSalud from the payroll
    /// history that the payroll run (007_Calculo.sql) calculates and sends, the AFPnet rows and the PDT
    /// exports. No Business facade wraps them: the calls go through DataAccessHelper.GetDataAccess(). The
    /// workers and their records are inserted with parameterized SQL; each test keeps them in a company
    /// of its own (1101...), its payrolls in year 2031.
    /// </summary>
    [Collection("BaseDatos")]
    public class DeclaracionesTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own DataAccess; its
        /// Error text is read after failing calls.
        /// </summary>
        private readonly DataAccess datos = DataAccessHelper.GetDataAccess();

        /// <summary>Inserts a row of the columns and values given in pairs; returns its ID.</summary>
        private static int Insertar(string tabla, params object[] columnasYValores)
        {
            // Entries alternate name, value, name, value; an odd count throws when i + 1 runs past
            // the end.
            var columnas = new List<string>();
            var valores = new List<object>();
            for (int i = 0; i < columnasYValores.Length; i += 2)
            {
                columnas.Add((string)columnasYValores[i]);
                valores.Add(columnasYValores[i + 1]);
            }
            // Values are passed in the same order as the generated names @p0, @p1..., so the pair
            // order fixes which value lands in which column. SCOPE_IDENTITY returns a decimal,
            // hence the conversion to int.
            return Convert.ToInt32(ServidorSql.Ejecutar(string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT SCOPE_IDENTITY();", tabla,
                string.Join(", ", columnas), string.Join(", ", columnas.Select((c, i) => "@p" + i))), valores.ToArray()));
        }

        /// <summary>A worker of the test's company with a DNI (company + surname); the columns given replace or add to these.</summary>
        private static int Trabajador(string paterno, params object[] columnas)
        {
            // Emple_Cod takes the first three letters, so a surname needs at least three
            // characters. The DNI joins company and surname, e.g. 1101 and "ROJAS" give
            // "1101ROJAS", which the tests later look for.
            var fila = new Dictionary<string, object>
            {
                { "Emple_Cod", paterno.Substring(0, 3) }, { "Emple_Nombres", "LUZ" }, { "Emple_ApePat", paterno }, { "Emple_ApeMat", "DECLARA" },
                { "Emple_Dni", Globales.gEmpresaId + paterno }, { "Id_TipoDocumento", 1 }, { "Emple_FIngreso", 20300101 },
                { "Id_Empresa", Globales.gEmpresaId }, { "Emple_Cesado", 0 }
            };
            // The indexer overwrites a default of the same name or adds a new column.
            for (int i = 0; i < columnas.Length; i += 2) fila[(string)columnas[i]] = columnas[i + 1];
            return Insertar("Planilla.Empleado", fila.SelectMany(c => new[] { c.Key, c.Value }).ToArray());
        }

        private static int Regimen(string desCorto)
        {
            // Several rows can share a short name; MIN(ID) picks the lowest one, so every call for
            // the same name gets the same ID.
            return Convert.ToInt32(ServidorSql.Ejecutar("SELECT MIN(ID) FROM Planilla.RegimenPensionario WHERE Reg_DesCorto = @p0", desCorto));
        }

        /// <summary>A worker in a pension scheme with a contract (its CUSPP) and a salary from the day it came in.</summary>
        private static int Afiliado(string paterno, string regimen, decimal sueldo, params object[] columnas)
        {
            // The scheme column joins the caller's columns and goes in first, so a caller passing
            // Id_RegPensionario again would overwrite it.
            int id = Trabajador(paterno, new object[] { "Id_RegPensionario", Regimen(regimen) }.Concat(columnas).ToArray());
            // Dates are yyyymmdd integers; contract and salary both start on the worker's default
            // entry date.
            Insertar("Planilla.ContratoPersonal", "Id_Empleado", id, "Cont_FecIng", 20300101, "Cont_Cuspp", "CU" + paterno);
            Insertar("Planilla.SueldoEmpleado", "Id_Empleado", id, "Suel_Monto", sueldo, "Suel_FechaAumento", 20300101);
            return id;
        }

        /// <summary>ARCE in the ONP, ROJAS and SOTO in INTEGRA, VEGA in PRIMA.</summary>
        private static int[] Afiliados()
        {
            return new[] { Afiliado("ARCE", "ONP", 1500m), Afiliado("ROJAS", "INTEGRA", 2000m), Afiliado("SOTO", "INTEGRA", 1000m), Afiliado("VEGA", "PRIMA", 3000m) };
        }

        /// <summary>Calculates the company's payroll of the month of 2031 (with the month's AFP rates) and, given a history, sends it there.</summary>
        private void CalcularPlanilla(int mes, string tabla)
        {
            // INTEGRA and PRIMA get a 10% contribution, 1.70% insurance and their own commission.
            // For ROJAS's 2000 that gives 200 + 34 + 31 = 265.
            foreach (var c in new[] { Tuple.Create("INTEGRA", 1.55m), Tuple.Create("PRIMA", 1.60m) })
                Insertar("Planilla.Comision", "Id_RegPensionario", Regimen(c.Item1), "Id_Periodo", mes, "Comi_Anio", 2031, "Comi_Monto", c.Item2,
                    "Comi_Tope", 10000m, "Comi_Seguro", 1.70m, "Comi_Aporte", 10m);
            // ONP gets only a 13% rate with a zero cap, and no insurance or contribution.
            Insertar("Planilla.Comision", "Id_RegPensionario", Regimen("ONP"), "Id_Periodo", mes, "Comi_Anio", 2031, "Comi_Monto", 13m, "Comi_Tope", 0m);
            // The month's last day in dd/MM/yyyy form, e.g. month 3 gives "31/03/2031"; the first
            // day is built the same way below.
            string fin = DateTime.DaysInMonth(2031, mes) + "/" + mes.ToString("00") + "/2031";
            // A result above 0 counts as success; on failure the assertion shows datos.Error.
            Assert.True(datos.Insertar_Planilla(0, fin, mes, "2031", 0, fin, "01/" + mes.ToString("00") + "/2031", fin, 1, 0, 0) > 0, datos.Error);
            // A null table leaves the month calculated but not sent, which the annual AFP test
            // uses for May.
            if (tabla == null) return;
            // Starting at -1 means a 0 afterwards can only come from the call writing it.
            int error = -1;
            datos.Envia_Planilla_Historico(tabla, "EMPLEADO", "2031", mes, ref error);
            Assert.Equal(0, error);
        }

        private static IEnumerable<int> Ids(DataTable tabla, string columna = "Id_Empleado")
        {
            return tabla.Rows.Cast<DataRow>().Select(f => Convert.ToInt32(f[columna]));
        }

        private static decimal[] Montos(DataRow fila, params string[] columnas)
        {
            return columnas.Select(c => Convert.ToDecimal(fila[c])).ToArray();
        }

        private static string[] Textos(DataRow fila, params string[] columnas)
        {
            return columnas.Select(c => Convert.ToString(fila[c])).ToArray();
        }

        /// <summary>
        /// Only the three AFP members come back, in ROJAS, SOTO, VEGA order; ARCE in the ONP is
        /// left out. Passing an AFP's ID instead of 0 keeps that fund's members only.
        /// </summary>
        [Fact]
        public void AFP_Mensual_ListaLosAfiliadosAUnaAfpConSusDescuentosYFiltraPorFondo()
        {
            Globales.gEmpresaId = 1101;
            int[] t = Afiliados();
            CalcularPlanilla(3, "DECLARA1101");

            DataTable afp = datos.Consultar_AFP_Mensual("DECLARA1101", 0);

            Assert.Equal(new[] { t[1], t[2], t[3] }, Ids(afp));
            Assert.Equal(new[] { "MARZO", "INTEGRA", "1101ROJAS", "CUROJAS" }, Textos(afp.Rows[0], "Perio_Descrip", "Reg_DesCorto", "Emple_Dni", "Cont_Cuspp"));
            Assert.Equal(new[] { 2000m, 200m, 34m, 31m, 265m }, Montos(afp.Rows[0], "Plani_TotalNetoIngreso", "Plani_EgreAporteAfpMonto",
                "Plani_EgreSeguroAfpMonto", "Plani_EgreComisionAfpMonto", "Plani_EgreAfpTotal"));
            Assert.Equal(new[] { t[1], t[2] }, Ids(datos.Consultar_AFP_Mensual("DECLARA1101", Regimen("INTEGRA"))));
        }

        /// <summary>
        /// INTEGRA sums ROJAS (2000) and SOTO (1000): 3000 income, 300 contribution, 51 insurance,
        /// 46.5 commission, 397.5 total. PRIMA has VEGA alone: 300 + 51 + 48 = 399.
        /// </summary>
        [Fact]
        public void AFP_MensualResumen_SumaLosDescuentosPorFondo()
        {
            Globales.gEmpresaId = 1102;
            Afiliados();
            CalcularPlanilla(3, "DECLARA1102");

            DataTable resumen = datos.Consultar_AFP_Mensual_Resumen("DECLARA1102", 0);

            Assert.Equal(new[] { "INTEGRA", "PRIMA" }, resumen.Rows.Cast<DataRow>().Select(f => f["Reg_DesCorto"]));
            Assert.Equal(new[] { 2m, 3000m, 300m, 51m, 46.5m, 397.5m }, Montos(resumen.Rows[0], "Trabajadores", "Plani_TotalNetoIngreso",
                "Plani_EgreAporteAfpMonto", "Plani_EgreSeguroAfpMonto", "Plani_EgreComisionAfpMonto", "Plani_EgreAfpTotal"));
            Assert.Equal(new[] { 1m, 399m }, Montos(resumen.Rows[1], "Trabajadores", "Plani_EgreAfpTotal"));
        }

        /// <summary>
        /// March and April are sent to the history and May is only calculated, so May reads 0 and
        /// ROJAS totals 265 + 265 = 530. A last argument of 1 widens the list to every AFP member,
        /// adding VEGA but still not ARCE.
        /// </summary>
        [Fact]
        public void AFP_Anual_SumaCadaMesEnviadoAlHistoricoDelFondoODeTodos()
        {
            Globales.gEmpresaId = 1103;
            int[] t = Afiliados();
            CalcularPlanilla(3, "DECLARA1103");
            CalcularPlanilla(4, "DECLARA1103");
            CalcularPlanilla(5, null);

            DataTable integra = datos.Consultar_AFP_Anual("2031", Regimen("INTEGRA"), 0);

            Assert.Equal(new[] { t[1], t[2] }, Ids(integra));
            Assert.Equal(new[] { 265m, 265m, 0m, 530m }, Montos(integra.Rows[0], "Marzo", "Abril", "Mayo", "Total"));
            Assert.Equal(new[] { t[1], t[2], t[3] }, Ids(datos.Consultar_AFP_Anual("2031", Regimen("INTEGRA"), 1)));
        }

        /// <summary>
        /// Months sent to two different histories are both summed. ARCE's 1500 gives 135 a month,
        /// 9%, and 270 over the two months; VEGA, the fourth row, has 3000, giving 540.
        /// </summary>
        [Fact]
        public void EsSalud_Anual_SumaElAporteDeCadaTrabajadorEnTodosLosHistoricos()
        {
            Globales.gEmpresaId = 1104;
            int[] t = Afiliados();
            CalcularPlanilla(3, "DECLARA1104A");
            CalcularPlanilla(4, "DECLARA1104B");

            DataTable essalud = datos.Consultar_EsSalud_Anual("2031");

            Assert.Equal(t, Ids(essalud));
            Assert.Equal(new[] { 135m, 135m, 0m, 270m }, Montos(essalud.Rows[0], "Marzo", "Abril", "Mayo", "Total"));
            Assert.Equal(540m, Convert.ToDecimal(essalud.Rows[3]["Total"]));
        }

        /// <summary>
        /// Needs no rows of its own: a year that is not a number returns an empty table and leaves
        /// in Error a message prefixed with the method's full name.
        /// </summary>
        [Fact]
        public void EsSalud_Anual_ConUnAnioQueNoEsNumero_DevuelveVacioYDejaElError()
        {
            Assert.Equal(0, datos.Consultar_EsSalud_Anual("AÑO").Rows.Count);
            Assert.StartsWith("Lanmefen.Data.SQLDataAccesLayer.Consultar_EsSalud_Anual:", datos.Error);
        }

        /// <summary>
        /// PAZ, in INTEGRA with document type 3 and an entry date in the declared March, is added
        /// to the shared four. An empty ID list selects every AFP member, sorted by surname and
        /// numbered from 1; the ONP member is left out. PAZ's type comes out as 4 and Inicio_RL as
        /// "S", while ROJAS, who came in during 2030, gets "N". A comma-separated list of worker
        /// IDs keeps only those workers.
        /// </summary>
        [Fact]
        public void Generar_AFP_NET_DaLasFilasDelArchivoDeLosAfiliadosAUnaAfpElegidos()
        {
            Globales.gEmpresaId = 1105;
            int[] t = Afiliados();
            int paz = Afiliado("PAZ", "INTEGRA", 1200m, "Id_TipoDocumento", 3, "Emple_FIngreso", 20310315);
            CalcularPlanilla(3, "NET1105");

            List<AFPNet> filas = datos.Generar_AFP_NET("", "NET1105");

            Assert.Equal(new[] { "1105PAZ", "1105ROJAS", "1105SOTO", "1105VEGA" }, filas.Select(f => f.DNI));
            Assert.Equal(new[] { 1, 2, 3, 4 }, filas.Select(f => f.ID));
            Assert.Equal(new object[] { 4, "S", 1200m }, new object[] { filas[0].Tipo_Doc, filas[0].Inicio_RL, filas[0].Total });
            AFPNet rojas = filas[1];
            Assert.Equal(new object[] { "CUROJAS", 0, "ROJAS", "DECLARA", "LUZ", 2000m, "21", 2000m, "S", "N", "N", "", 0, 0, 0, "N" },
                new object[] { rojas.CUSPP, rojas.Tipo_Doc, rojas.Paterno, rojas.Materno, rojas.Nombres, rojas.Total, rojas.AFP_Net, rojas.Basico,
                    rojas.RL, rojas.Inicio_RL, rojas.Fin_RL, rojas.Exception_Aport, rojas.Aport_V, rojas.Aport_A_SinFP, rojas.Aport_V_Emple, rojas.Tipo_Rubro });
            Assert.Equal(new[] { "1105PAZ", "1105VEGA" }, datos.Generar_AFP_NET(paz + "," + t[3], "NET1105").Select(f => f.DNI));
        }

        /// <summary>
        /// Ceased workers are left out. IDs become the codes the export needs, and the date turns
        /// from yyyymmdd into dd/MM/yyyy, e.g. 19900605 gives "05/06/1990". A worker with no birth
        /// date gets the empty string.
        /// </summary>
        [Fact]
        public void Exporta_Empleado_DaLosDatosPersonalesConSusCodigosSinLosCesados()
        {
            Globales.gEmpresaId = 1106;
            int cano = Trabajador("CANO", "Emple_FecNacim", 19900605, "Id_Pais", 1, "Id_Sexo", 2, "Id_Nacionalidad", 1, "Id_Via", 2,
                "Emple_NomVia", "LOS PINOS", "Id_Zona", 1, "Id_Ubigeo", 4);
            int diaz = Trabajador("DIAZ");
            Trabajador("ELIAS", "Emple_Cesado", 1);

            DataTable exportados = datos.Exporta_Empleado();

            Assert.Equal(new[] { cano, diaz }, Ids(exportados));
            Assert.Equal(new[] { "01", "1106CANO", "PER", "05/06/1990", "2", "PER", "02", "LOS PINOS", "01", "150122" }, Textos(exportados.Rows[0],
                "Tipo_Documento", "Nro_Documento", "Pais_Emisor", "Fecha_Nacimiento", "Sexo", "Nacionalidad", "Tipo_Via", "Nombre_Via", "Tipo_Zona", "Ubigeo"));
            Assert.Equal("", exportados.Rows[1]["Fecha_Nacimiento"]);
        }

        /// <summary>
        /// With two contracts and two salaries the export takes the later row of each: CUSPP
        /// "NUEVO" and salary 1300. Catalogue IDs come out as their codes, e.g. education level 3
        /// gives "07". GIL, with none of these columns, still appears.
        /// </summary>
        [Fact]
        public void Exporta_Trabajador_DaLosDatosLaboralesConElCusppYSueldoUltimos()
        {
            Globales.gEmpresaId = 1107;
            int faro = Trabajador("FARO", "Id_RegimenLaboral", 1, "Id_NivelEducativo", 3, "Id_Ocupacion", 1, "Id_TipoContrato", 1, "Emple_Sindicalizado", 1,
                "Id_Periodicidad", 1, "ID_Situacion", 1, "Id_SituacionEspecial", 1, "Id_TipoPago", 2, "Id_Categoria", 3);
            Insertar("Planilla.ContratoPersonal", "Id_Empleado", faro, "Cont_Cuspp", "VIEJO");
            Insertar("Planilla.ContratoPersonal", "Id_Empleado", faro, "Cont_Cuspp", "NUEVO");
            Insertar("Planilla.SueldoEmpleado", "Id_Empleado", faro, "Suel_Monto", 1000m);
            Insertar("Planilla.SueldoEmpleado", "Id_Empleado", faro, "Suel_Monto", 1300m);
            int gil = Trabajador("GIL");

            DataTable exportados = datos.Exporta_Trabajador();

            Assert.Equal(new[] { faro, gil }, Ids(exportados));
            Assert.Equal(new[] { "01", "07", "01", "NUEVO", "01", "1", "1", "1", "0", "2", "03" }, Textos(exportados.Rows[0], "Regimen_Laboral",
                "Situacion_Educativa", "Ocupacion", "Cuspp", "Tipo_Contrato", "Sindicalizado", "Periodicidad", "Situacion", "Situacion_Especial", "Tipo_Pago", "Categoria"));
            Assert.Equal(1300m, Convert.ToDecimal(exportados.Rows[0]["Remuneracion_Basica"]));
        }

        /// <summary>
        /// Each contract gives four rows, Tipo_Registro 1 to 4. The first contract, with an end
        /// reason, gets type-1 code "01"; the second has none and gets "". Health scheme 1 and 2
        /// give "00" and "01", and INTEGRA and ONP give "21" and "02". An end date of 0 comes out
        /// as an empty Fecha_Fin.
        /// </summary>
        [Fact]
        public void Exporta_Periodos_DaCuatroRegistrosPorContrato()
        {
            Globales.gEmpresaId = 1108;
            int huaman = Trabajador("HUAMAN", "Id_Pais", 1);
            Insertar("Planilla.ContratoPersonal", "Id_Empleado", huaman, "Cont_FecIng", 20300101, "Cont_FecFin", 20301231, "Id_MotivoFinPeriodo", 1,
                "Id_TipoTrabajador", 3, "Id_RegimenSalud", 1, "Id_RegPensionario", Regimen("INTEGRA"));
            Insertar("Planilla.ContratoPersonal", "Id_Empleado", huaman, "Cont_FecIng", 20310101, "Cont_FecFin", 0, "Id_TipoTrabajador", 3,
                "Id_RegimenSalud", 2, "Id_Eps", 1, "Id_RegPensionario", Regimen("ONP"));

            var filas = datos.Exporta_Periodos().Rows.Cast<DataRow>().ToList();

            Assert.Equal(new[] { 1, 2, 3, 4, 1, 2, 3, 4 }, filas.Select(f => Convert.ToInt32(f["Tipo_Registro"])));
            Assert.Equal(new[] { "01", "1108HUAMAN", "PER", "1", "01/01/2030", "31/12/2030" }, Textos(filas[0], "Tipo_Documento", "Nro_Documento",
                "Pais_Emisor", "Categoria", "Fecha_Inicio", "Fecha_Fin"));
            Assert.Equal(new[] { "01", "21", "00", "21", "", "21", "01", "02" }, filas.Select(f => Convert.ToString(f["Codigo"])));
            Assert.Equal(new[] { "01/01/2031", "", "1" }, Textos(filas[6], "Fecha_Inicio", "Fecha_Fin", "Eps"));
        }

        /// <summary>
        /// The company row is inserted with an explicit ID so the export can find the RUC of
        /// company 1109. KAPA has no sede and is left out.
        /// </summary>
        [Fact]
        public void Exporta_Establecimiento_DaElRucYLaSedeDeCadaTrabajadorConSede()
        {
            Globales.gEmpresaId = 1109;
            Insertar("Empresa.Empresa", "ID", 1109, "Emp_Nombre", "DECLARACIONES SAC", "Emp_Ruc", "20110911090");
            int sede = Insertar("Planilla.Sede", "Sed_Codigo", "0002", "Sed_Descripcion", "ANEXO 2", "ID_Empresa", 1109);
            int ibarra = Trabajador("IBARRA", "Id_Sede", sede);
            int jara = Trabajador("JARA", "Id_Sede", sede);
            Trabajador("KAPA");

            DataTable exportados = datos.Exporta_Establecimiento();

            Assert.Equal(new[] { ibarra, jara }, Ids(exportados));
            Assert.Equal(new[] { "01", "1109IBARRA", "20110911090", "0002" }, Textos(exportados.Rows[0], "Tipo_Documento", "Nro_Documento", "Ruc", "Codigo_Establecimiento"));
        }

        /// <summary>
        /// LUNA's two weeks add 96.25 + 96.25 = 192.5 ordinary hours, exported as 192 h 30 min.
        /// Overtime adds the first two overtime columns, 2 + 8 + 0.25 = 10.25, giving 10 h 15 min.
        /// </summary>
        [Fact]
        public void Exporta_JornadaLaboral_SumaLasHorasDelMesEnHorasYMinutos()
        {
            Globales.gEmpresaId = 1110;
            int luna = Trabajador("LUNA"), mora = Trabajador("MORA");
            foreach (var j in new[] { Tuple.Create(luna, 1, 96.25m, 2m, 0.25m), Tuple.Create(luna, 2, 96.25m, 8m, 0m), Tuple.Create(mora, 1, 160m, 0m, 0m) })
                Insertar("Planilla.InformePlanilla", "Id_Empresa", 1110, "Id_Empleado", j.Item1, "Id_Periodo", 5, "Id_Periodicidad", 3, "Info_Anio", 2031,
                    "Info_NroSemana", j.Item2, "Info_DiasLab", 0m, "Info_diasTra", 0m, "Info_DiasFalta", 0m, "Info_MinuTar", 0, "Info_Hors_Per", 0,
                    "Infor_NroHoraTra", j.Item3, "Info_ImporteHoraTra", 0m, "HoraExtra1", j.Item4, "HoraExtra2", j.Item5, "HoraExtra3", 0m);

            DataTable jornada = datos.Exporta_JornadaLaboral();

            Assert.Equal(new[] { luna, mora }, Ids(jornada));
            Assert.Equal(new[] { 2031m, 5m, 192m, 30m, 10m, 15m }, Montos(jornada.Rows[0], "Anio", "Periodo", "Horas_Ordinarias", "Minutos_Ordinarios",
                "Horas_Sobretiempo", "Minutos_Sobretiempo"));
            Assert.Equal(new[] { 160m, 0m, 0m, 0m }, Montos(jornada.Rows[1], "Horas_Ordinarias", "Minutos_Ordinarios", "Horas_Sobretiempo", "Minutos_Sobretiempo"));
        }

        [Fact]
        public void Exporta_Derechohabientes_Altas_DaLosActivosDeLaEmpresaConSuVinculoYDireccion()
        {
            Globales.gEmpresaId = 1111;
            int titular = Trabajador("NUÑEZ");
            Func<string, int, string, int> derechohabiente = (nombres, acredita, estado) => Insertar("Planilla.Derechohabiente", "Id_Empleado", titular,
                "Id_Empresa", 1111, "Dh_Nombres", nombres, "Dh_Apellido_Paterno", "NUÑEZ", "Dh_NroDocumento", "7" + acredita, "Id_TipoDocumento", 1,
                "Id_Emisor", "1", "Id_Sexo", 2, "Dh_FechaNacimiento", 20150310, "Id_AcreditaVinculo", acredita, "Dh_Estado", estado);
            int hija = derechohabiente("SOL", 1, "1"), esposa = derechohabiente("MAR", 2, "1");
            derechohabiente("ANTES", 3, "0");
            Insertar("Planilla.DireccionDerechohabiente", "Id_Derechohabiente", esposa, "Id_Via", 1, "Dir_NombreVia", "LIMA", "Id_Ubigeo", 5, "Dir_Activo", "1");
            // Switches the global back to company 1, so the export runs with company 1 current and
            // 1111 passed explicitly.
            Globales.gEmpresaId = 1;

            DataTable altas = datos.Exporta_Derechohabientes_Altas(1111);

            // The dependant with Dh_Estado "0" is left out. The document number joins "7" and the
            // vinculo code; a vinculo of 1 or 2 gives "01" or "02". Only the one with an active
            // address row gets a ubigeo code, so the other gets "".
            Assert.Equal(new[] { hija, esposa }, Ids(altas, "Id_Derechohabiente"));
            Assert.Equal(new[] { "01", "1111NUÑEZ", "01", "71", "PER", "10/03/2015", "2", "1", "01", "" }, Textos(altas.Rows[0], "Tipo_Documento_Titular",
                "Nro_Documento_Titular", "Tipo_Documento", "Nro_Documento", "Pais_Emisor", "Fecha_Nacimiento", "Sexo", "Vinculo", "Tipo_Documento_Vinculo", "Ubigeo"));
            Assert.Equal(new[] { "2", "02", "01", "LIMA", "150131" }, Textos(altas.Rows[1], "Vinculo", "Tipo_Documento_Vinculo", "Tipo_Via", "Nombre_Via", "Ubigeo"));
        }
    }
}
