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
        private readonly DataAccess datos = DataAccessHelper.GetDataAccess();

        public PlanillaTest()
        {
            Globales.gEmpresaId = 9;
            Globales.gTipoEmpresa = 1;
            Globales.gAnio = "2030";
        }

        private static int Regimen(string desCorto)
        {
            return B.RegimenPensionario.Consultar_RegimenPensionario().Single(r => r.DesCorto == desCorto).ID;
        }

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
            return B.Empleado.Consultar_Id_Empleado(empleado.DNI, 9);
        }

        /// <summary>A pay item of the group, subject to the pension and EsSalud, given to the worker every month.</summary>
        private static Concepto Concepto(int trabajador, string grupo, decimal monto)
        {
            int percibo = B.Percibo.Insertar(new Percibo { Codigo = "T9" + grupo, Descripcion = "CONCEPTO " + grupo, TipoPercibo = grupo, Afp = true, SNP = true, EsSaludSegReg = true, Estado = new Item { Codigo = 1 } });
            Concepto concepto = new Concepto { Trabajador = new Item { Codigo = trabajador }, Percibos = new Item { Codigo = percibo }, Monto = monto };
            concepto.ID = B.Concepto.Insertar(concepto);
            return concepto;
        }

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
            string fin = DateTime.DaysInMonth(2030, mes) + "/" + mes.ToString("00") + "/2030";
            return datos.Insertar_Planilla(sede, fin, mes, "2030", 0, fin, "01/" + mes.ToString("00") + "/2030", fin, 1, 0, tipoTrabajador);
        }

        private List<RegistroPlanilla> Calculada()
        {
            return datos.Consultar_Proceso_Planilla(Environment.MachineName, "2030", 0);
        }

        private void Enviar(string tabla, int mes)
        {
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

            Assert.Equal(primero.ID, datos.Actualizar_Prestamo(primero));
            var lista = datos.Consultar_Prestamo().Where(p => p.Trabajador.ID == trabajador).ToList();
            Assert.Equal(new[] { primero.ID, segundo }, lista.Select(p => p.ID));
            Assert.Equal(new object[] { 800m, "AMPLIADO", "P9001", "PRUEBA PLANILLA, P9001", "01/02/2030", 3 },
                new object[] { lista[0].Importe, lista[0].Observaciones, lista[0].Trabajador.Codigo, lista[0].Trabajador.Nombre, lista[0].Fecha_Cobranza, lista[0].Nro_Cuotas_Fatantes });
            Assert.Equal(segundo, datos.Eliminar_Prestamo(new Prestamo { ID = segundo }));
            Assert.DoesNotContain(datos.Consultar_Prestamo(), p => p.ID == segundo);
            Assert.Equal(0, datos.Eliminar_Prestamo(new Prestamo { ID = segundo }));
        }

        [Fact]
        public void Prestamo_CronogramaUnaCuotaAlMesYLaUltimaConElResto()
        {
            Prestamo prestamo = Prestamo(0, 1000m, 3, 333.33m, "15/11/2030");
            prestamo.ID = datos.Insertar_Prestamo(prestamo);

            var cuotas = datos.Consultar_Detalle_Prestamo(prestamo.ID);
            Assert.Equal(new[] { "NOVIEMBRE 2030", "DICIEMBRE 2030", "ENERO 2031" }, cuotas.Select(c => c.namePeriodo + " " + c.Anio));
            Assert.Equal(new[] { 333.33m, 333.33m, 333.34m }, cuotas.Select(c => c.Monto));
            Assert.All(cuotas, c => Assert.Equal("PENDIENTE", c.Estado));
            prestamo.Nro_Cuotas = 2;
            prestamo.Importe_Cuota = 500m;
            datos.Actualizar_Prestamo(prestamo);
            Assert.Equal(new[] { 500m, 500m }, datos.Consultar_Detalle_Prestamo(prestamo.ID).Select(c => c.Monto));
        }

        [Fact]
        public void Prestamo_ReporteUnaFilaPorCuota()
        {
            int id = datos.Insertar_Prestamo(Prestamo(0, 400m, 2, 200m, "01/03/2030"));

            DataTable reporte = datos.Reporte_Prestamo(id);
            Assert.Equal(new[] { "MARZO", "ABRIL" }, reporte.Rows.Cast<DataRow>().Select(r => r["Perio_Descrip"]));
            Assert.All(reporte.Rows.Cast<DataRow>(), r => Assert.Equal(400m, Convert.ToDecimal(r["Pres_Importe"])));
        }

        [Fact]
        public void Prestamo_SinTrabajador_DevuelveCeroYDejaElError()
        {
            Assert.Equal(0, datos.Insertar_Prestamo(new Prestamo { Trabajador = null }));
            Assert.StartsWith("Configuracion.DSucursal.Actualizar_Contratos:", datos.Error);
        }

        [Fact]
        public void Calcular_Planilla_IngresosDescuentosPensionDelRegimenYEsSalud()
        {
            int integra = Regimen("INTEGRA"), onp = Regimen("ONP");
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = integra }, Periodo = new Item { Codigo = 6 }, Anio = 2030, Monto = 1.55m, Seguro = 1.70m, Aporte = 10m, Tope = 3200m });
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = onp }, Periodo = new Item { Codigo = 6 }, Anio = 2030, Monto = 13m });
            int afp = Trabajador("P9011", 901, 3000m, integra);
            int snp = Trabajador("P9012", 901, 2000m, onp);
            Concepto(afp, "1", 500m);
            Concepto(afp, "7", 100m);
            datos.Insertar_Prestamo(Prestamo(afp, 400m, 2, 200m, "01/06/2030"));

            Assert.Equal(2, Calcular(901, 6));
            var lineas = Calculada().ToDictionary(l => l.ID);
            RegistroPlanilla a = lineas[afp], s = lineas[snp];
            Assert.Equal(new[] { 3000m, 3500m, 350m, 54.40m, 54.25m, 458.65m, 0m, 200m, 100m, 758.65m, 2741.35m, 315m },
                new[] { a.Basico, a.TotalNetoIngresos, a.Aporte, a.Seguro, a.Comision, a.TotalAfp, a.SNP, a.Prestamo, a.Descuentos, a.TotalEgreso, a.TotalNeto, a.AporteEsSalud });
            Assert.Equal(new[] { 260m, 0m, 180m, 1740m }, new[] { s.SNP, s.TotalAfp, s.AporteEsSalud, s.TotalNeto });
            Assert.Equal(new[] { "INTEGRA", "ONP" }, new[] { a.Regimen, s.Regimen });
        }

        [Fact]
        public void Calcular_Planilla_Obrero_PagaLosDiasDelPeriodoDelTipoDeTrabajador()
        {
            int obrero = Trabajador("P9021", 902, 1500m, tipoTrabajador: 2);
            Trabajador("P9022", 902, 2000m, tipoTrabajador: 3);

            Assert.Equal(1, datos.Insertar_Planilla_Obrero(902, "03/07/2030", 6, "2030", 26, "03/07/2030", "27/06/2030", "03/07/2030", 1, 0, 2));
            RegistroPlanilla linea = Assert.Single(Calculada());
            Assert.Equal(obrero, linea.ID);
            Assert.Equal(new[] { 7m, 50m, 350m }, new[] { linea.Dias, linea.BasicoDia, linea.Basico });
        }

        [Fact]
        public void Envia_Planilla_Historico_UnaVezPorMesYPagaLasCuotas()
        {
            int trabajador = Trabajador("P9031", 903, 2000m);
            int prestamo = datos.Insertar_Prestamo(Prestamo(trabajador, 300m, 3, 100m, "01/07/2030"));
            Calcular(903, 7);
            int error = -1;

            Assert.StartsWith("Se enviaron 1 ", datos.Envia_Planilla_Historico("PLA_ENVIO", "EMPLEADO", "2030", 7, ref error));
            Assert.Equal(0, error);
            Assert.Equal("PLA_ENVIO", Assert.Single(B.Comun.Verificar_Tabla("pla_envio")).Nombre);
            Assert.Empty(B.Comun.Verificar_Tabla("PLA_OTRA"));
            Assert.Empty(Calculada());
            Assert.Equal(new[] { "PAGADO 31/07/2030", "PENDIENTE ", "PENDIENTE " }, datos.Consultar_Detalle_Prestamo(prestamo).Select(c => c.Estado + " " + c.Fecha_Importe));
            Assert.Equal(2, datos.Consultar_Prestamo().Single(p => p.ID == prestamo).Nro_Cuotas_Fatantes);
            datos.Envia_Planilla_Historico("PLA_ENVIO", "EMPLEADO", "2030", 7, ref error);
            Assert.Equal(1, error);
            Calcular(903, 7);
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
            B.Concepto.Insertar(concepto);
            int error = -1;

            Assert.StartsWith("Se recalcularon 1 ", datos.Recalcula_Planilla("PLA_RECALCULO", "EMPLEADO", "2030", 8, 0, 904, trabajador, ref error));
            Assert.Equal(0, error);
            DataTable boletas = datos.Boleta_Trabajador("PLA_RECALCULO", "", 0, 8);
            Assert.Equal(new[] { 2500m, 1000m }, new[] { trabajador, otro }.Select(id => Convert.ToDecimal(boletas.Select("Id_Empleado = " + id).Single()["Plani_TotalNetoIngreso"])));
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
            Assert.Equal(new[] { "SETIEMBRE", "SETIEMBRE" }, todos.Rows.Cast<DataRow>().Select(r => r["Perio_Descrip"]));
            Assert.Equal("PLANILLA DE SETIEMBRE", todos.Rows[0]["Titulo"]);
            DataRow fila = datos.Reporte_Planilla("PLA_REPORTE", 9, "MENSUAL", "OBREROS", 905, "2, 4").Rows.Cast<DataRow>().Single();
            Assert.Equal("P9051", fila["Plani_CodEmple"]);
            Assert.Empty(datos.Reporte_Planilla("PLA_REPORTE", 9, "MENSUAL", "OTRA SEDE", 906, "").Rows);
        }

        [Fact]
        public void Boleta_Trabajador_DeLosTrabajadoresPedidosYPorLineas()
        {
            int primero = Trabajador("P9061", 906, 1800m, Regimen("ONP"));
            int segundo = Trabajador("P9062", 906, 2400m);
            B.Comision.Insertar(new Comision { Regimen = new RegimenPensionario { ID = Regimen("ONP") }, Periodo = new Item { Codigo = 10 }, Anio = 2030, Monto = 13m });
            Calcular(906, 10);
            Enviar("PLA_BOLETA", 10);

            DataRow boleta = datos.Boleta_Trabajador("PLA_BOLETA", primero.ToString(), 1, 10).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "40909061", "OCTUBRE", 1566m }, new[] { boleta["Emple_Dni"], boleta["Perio_Descrip"], Convert.ToDecimal(boleta["Plani_NetoPagar"]) });
            Assert.Equal(2, datos.Boleta_Trabajador("PLA_BOLETA", primero + "," + segundo, 0, 10).Rows.Count);
            Assert.Empty(datos.Boleta_Trabajador("PLA_BOLETA", "", 2, 10).Rows);
            DataTable lineas = datos.Boleta_Trabajador_II("PLA_BOLETA", primero.ToString(), 0, 10);
            Assert.Equal(new[] { "REMUNERACION BASICA 1800.00", "SISTEMA NACIONAL DE PENSIONES 234.00", "ESSALUD 162.00" },
                lineas.Rows.Cast<DataRow>().Select(r => r["Concepto"] + " " + Convert.ToDecimal(r["Monto"])));
        }

        [Fact]
        public void Calcular_Planilla_EsSaludDeMedioCentimoRedondeaAlCentimoDeArriba()
        {
            int trabajador = Trabajador("P9181", 918, 4602.50m);

            Calcular(918, 11);
            RegistroPlanilla linea = Assert.Single(Calculada());
            Assert.Equal(new[] { trabajador, 414.23m, 4602.50m }, new[] { linea.ID, linea.AporteEsSalud, linea.TotalNeto });
        }
    }
}
