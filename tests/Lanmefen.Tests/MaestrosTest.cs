/*
 * Tests the payroll catalogues of the business layer against the database. Each test runs under
 * company 6, company type 1 and year 2024, set in the constructor. Most tests insert rows, where
 * Insertar returns the new id, then update, search and delete. In these catalogues Actualizar and
 * Eliminar return the row id, or 0 when nothing was removed, while Inactivar and Activar return
 * rows changed. Pay-item tests create workers through NuevoEmpleado, which asserts the transaction
 * exception and finds each worker by document. Bonus tests use a fixed worker id and read their
 * lines back through Bonificacion_Detalle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Planilla;
using Xunit;
using B = Lanmefen.Business;
using E = Lanmefen.Entities.Configuracion;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Payroll master data (schema Planilla): cost centres, positions, departments, pay items, pension
    /// schemes and their commissions, the workers' pay items, benefits and bonuses. The workers of pay
    /// items are employees of company 6 (branches 1 and 2); those of bonuses are ids of our own choosing
    /// (900002).
    /// </summary>
    [Collection("BaseDatos")]
    public class MaestrosTest
    {
        /// <summary>
        /// A new instance per test resets these statics. The commission that the concept tests read
        /// is stored for 2024, the same year.
        /// </summary>
        public MaestrosTest()
        {
            Globales.gEmpresaId = 6;
            Globales.gTipoEmpresa = 1;
            Globales.gAnio = "2024";
        }

        /// <summary>
        /// Builds an active pay item. tipo is the pay-item type as a string, such as "2", "7", "6"
        /// or "8" in the listing test.
        /// </summary>
        private static E.Percibo NuevoPercibo(string codigo, string tipo, bool afp = false)
        {
            return new E.Percibo { Codigo = codigo, Descripcion = "CONCEPTO " + codigo, TipoPercibo = tipo, Afp = afp, Estado = new Item { Codigo = 1 } };
        }

        // Mono's System.Transactions throws after the server has committed the employee (see README),
        // so it is found by its document.
        private static int NuevoEmpleado(string codigo, string nombre, int sede, int regimen = 0)
        {
            // The document is "4100" plus the code without its first letter, so "E6001" gives
            // "41006001". sede selects branch 1 or 2, and regimen stays 0 unless a test needs a
            // pension scheme.
            var empleado = new E.Empleado
            {
                Codigo = codigo, Paterno = "RIOS", Materno = "PAZ", Nombre = nombre, DNI = "4100" + codigo.Substring(1),
                Sede = new Sucursal { ID = sede }, Regimen = new E.RegimenPensionario { ID = regimen },
                Contrato = new List<E.ContratoPersonal>(), Sueldo = new List<E.SueldoEmpleado>()
            };
            Assert.Throws<TransactionAbortedException>(() => B.Empleado.Insertar(empleado, null));
            // The lookup uses company 6, the company the constructor sets.
            return B.Empleado.Consultar_Id_Empleado(empleado.DNI, 6);
        }

        [Fact]
        public void CentroCosto_InsertaActualizaConsultaYElimina()
        {
            int id = B.CentroCostos.Insertar(new CentroCosto { Codigo = "CC01", Descripcion = "ADMINISTRACION" });
            int otro = B.CentroCostos.Insertar(new CentroCosto { Codigo = "CC02", Descripcion = "VENTAS" });

            // Actualizar returns the id it changed.
            Assert.Equal(id, B.CentroCostos.Actualizar(new CentroCosto { ID = id, Codigo = "CC01", Descripcion = "GERENCIA" }));
            var lista = B.CentroCostos.Consultar(new CentroCosto());
            Assert.Contains(lista, c => c.ID == id && c.Codigo == "CC01" && c.Descripcion == "GERENCIA");
            Assert.Contains(lista, c => c.ID == otro);
            Assert.Equal(otro, B.CentroCostos.Eliminar(new CentroCosto { ID = otro }));
            Assert.Empty(B.CentroCostos.Consultar(new CentroCosto { ID = otro }));
            // Deleting an id that is already gone returns 0.
            Assert.Equal(0, B.CentroCostos.Eliminar(new CentroCosto { ID = otro }));
        }

        [Fact]
        public void Cargo_InsertaActualizaConsultaYElimina()
        {
            int id = B.Cargo.Insertar(new E.Cargo { Codigo = "C01", Descripcion = "CONTADOR" });
            int otro = B.Cargo.Insertar(new E.Cargo { Codigo = "C02", Descripcion = "ASISTENTE CONTABLE" });

            Assert.Equal(id, B.Cargo.Actualizar(new E.Cargo { ID = id, Codigo = "C01", Descripcion = "CONTADOR GENERAL" }));
            // The description filter matches lower-case text found inside both descriptions,
            // CONTADOR GENERAL and ASISTENTE CONTABLE.
            Assert.Equal(new[] { id, otro }, B.Cargo.Consultar(new E.Cargo { Descripcion = "conta" }).Select(c => c.ID));
            Assert.Equal("CONTADOR GENERAL", Assert.Single(B.Cargo.Consultar(new E.Cargo { Codigo = "C01" })).Descripcion);
            Assert.Equal(otro, B.Cargo.Eliminar(new E.Cargo { ID = otro }));
            Assert.Empty(B.Cargo.Consultar(new E.Cargo { ID = otro }));
            Assert.Equal(0, B.Cargo.Eliminar(new E.Cargo { ID = otro }));
        }

        [Fact]
        public void Cargo_FiltraPorParteDeLaDescripcionOPorCodigoExacto()
        {
            B.Cargo.Insertar(new E.Cargo { Codigo = "F01", Descripcion = "OPERARIO DE ALMACEN" });
            B.Cargo.Insertar(new E.Cargo { Codigo = "F02", Descripcion = "JEFE DE ALMACEN" });

            // Case is ignored, and results are sorted by description, so JEFE comes before
            // OPERARIO although it was inserted second.
            Assert.Equal(new[] { "JEFE DE ALMACEN", "OPERARIO DE ALMACEN" }, B.Cargo.Consultar("Car_Descrip", "almacen", 0).Select(i => i.Nombre));
            // On the code column the whole code matches even in lower case, and Nombre holds the
            // code.
            Assert.Equal("F02", Assert.Single(B.Cargo.Consultar("Car_Cod", "f02", 1)).Nombre);
        }

        [Fact]
        public void Departamento_InsertaActualizaConsultaYElimina()
        {
            int id = B.Departamento.Insertar(new E.Departamento { Codigo = "D01", Descripcion = "LOGISTICA", NroCuenta = "6211" });
            int otro = B.Departamento.Insertar(new E.Departamento { Codigo = "D02", Descripcion = "PRODUCCION", NroCuenta = "6212" });

            Assert.Equal(id, B.Departamento.Actualizar(new E.Departamento { ID = id, Codigo = "D01", Descripcion = "LOGISTICA Y COMPRAS", NroCuenta = "6213" }));
            var lista = B.Departamento.Consultar(new E.Departamento());
            Assert.Contains(lista, d => d.ID == id && d.Descripcion == "LOGISTICA Y COMPRAS" && d.NroCuenta == "6213" && d.Codigo == "D01");
            Assert.Contains(lista, d => d.ID == otro);
            Assert.Equal(otro, B.Departamento.Eliminar(new E.Departamento { ID = otro }));
            Assert.Empty(B.Departamento.Consultar(new E.Departamento { ID = otro }));
        }

        [Fact]
        public void Departamento_FiltraPorCuentaExactaOPorParteDeLaDescripcion()
        {
            B.Departamento.Insertar(new E.Departamento { Codigo = "D11", Descripcion = "SISTEMAS", NroCuenta = "6291" });
            B.Departamento.Insertar(new E.Departamento { Codigo = "D12", Descripcion = "SOPORTE DE SISTEMAS", NroCuenta = "6292" });

            Assert.Equal(new[] { "SISTEMAS", "SOPORTE DE SISTEMAS" }, B.Departamento.Consultar("Dep_des", "sistemas", 0).Select(i => i.Nombre));
            // Only account 6292 matches, not 6291, and Nombre holds the account number.
            Assert.Equal("6292", Assert.Single(B.Departamento.Consultar("Dep_CuentaPlan", "6292", 1)).Nombre);
        }

        [Fact]
        public void Percibo_InsertaActualizaConsultaYElimina()
        {
            E.Percibo percibo = NuevoPercibo("P101", "3", afp: true);
            percibo.Porcentaje = true;
            percibo.MontoPorcentaje = 12.5m;
            percibo.Categoria5 = true;
            int id = B.Percibo.Insertar(percibo);
            int otro = B.Percibo.Insertar(NuevoPercibo("P102", "3"));

            E.Percibo leido = Assert.Single(B.Percibo.Consultar(id));
            // The flags read back as stored, and Monto, never set, reads false.
            Assert.True(leido.Porcentaje && leido.Afp && leido.Categoria5 && !leido.Monto);
            Assert.Equal(12.5m, leido.MontoPorcentaje);
            // State code 1 reads back as ACTIVO.
            Assert.Equal("ACTIVO", leido.Estado.Nombre);
            percibo.ID = id;
            percibo.Descripcion = "BONO POR PRODUCTIVIDAD";
            percibo.Estado = new Item { Codigo = 0 };
            Assert.Equal(id, B.Percibo.Actualizar(percibo));
            // After the update, the item is found among the inactive items of its type, with its
            // new description.
            Assert.Equal("BONO POR PRODUCTIVIDAD", Assert.Single(B.Percibo.Consultar(new E.Percibo { TipoPercibo = "3", Estado = new Item { Codigo = 0 } }), p => p.ID == id).Descripcion);
            Assert.Contains(B.Percibo.Consultar(new E.Percibo { TipoPercibo = "3", Estado = new Item { Codigo = 1 } }), p => p.ID == otro);
            Assert.Equal(id, B.Percibo.Eliminar(percibo));
            Assert.Empty(B.Percibo.Consultar(id));
        }

        [Fact]
        public void Percibo_InactivaYActivaPorSuId()
        {
            int id = B.Percibo.Insertar(NuevoPercibo("P201", "1"));

            // Inactivar and Activar return rows changed, and an id that does not exist changes
            // none and gives 0.
            Assert.Equal(1, B.Percibo.Inactivar(id));
            Assert.Equal("INACTIVO", Assert.Single(B.Percibo.Consultar(id)).Estado.Nombre);
            Assert.Equal(1, B.Percibo.Activar(id));
            Assert.Equal(1, Assert.Single(B.Percibo.Consultar(id)).Estado.Codigo);
            Assert.Equal(0, B.Percibo.Activar(-1));
        }

        [Fact]
        public void Percibo_ListaIngresosDescuentosYTributosSegunElTipo()
        {
            int ingreso = B.Percibo.Insertar(NuevoPercibo("P301", "2"));
            int descuento = B.Percibo.Insertar(NuevoPercibo("P302", "7"));
            int tributo = B.Percibo.Insertar(NuevoPercibo("P303", "6"));
            int aporte = B.Percibo.Insertar(NuevoPercibo("P304", "8"));

            Assert.Contains(B.Percibo.Consultar_Ingreso(), p => p.ID == ingreso);
            // Intersect keeps only this test's ids. Type 7 is listed as a discount, types 6 and 8
            // as tributes, and type 2 in neither list.
            Assert.Equal(new[] { descuento }, B.Percibo.Consultar_Descuento().Select(p => p.ID).Intersect(new[] { ingreso, descuento, tributo, aporte }));
            Assert.Equal(new[] { tributo, aporte }, B.Percibo.Consultar_Tributos().Select(p => p.ID).Intersect(new[] { ingreso, descuento, tributo, aporte }));
        }

        [Fact]
        public void Percibo_Comision_SoloLosActivosAfectosALaAfp()
        {
            int afecto = B.Percibo.Insertar(NuevoPercibo("P401", "1", afp: true));
            int inafecto = B.Percibo.Insertar(NuevoPercibo("P402", "1"));
            int inactivo = B.Percibo.Insertar(NuevoPercibo("P403", "1", afp: true));
            B.Percibo.Inactivar(inactivo);

            var lista = B.Percibo.Consultar_Percibo_Comision(1).Select(p => p.ID).ToList();

            // Only the active item with Afp set is listed, not the one without Afp or the inactive
            // one.
            Assert.Contains(afecto, lista);
            Assert.DoesNotContain(inafecto, lista);
            Assert.DoesNotContain(inactivo, lista);
        }

        [Fact]
        public void TipoPercibo_ListaLosGruposDeCadaClase()
        {
            // There are income groups 1 to 5, one discount group and the tribute groups of types 6
            // and 8, so Consultar_All counts 5 + 1 + 2 = 8.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, B.TipoPercibo.Consultar_Ingreso().Select(i => i.Codigo));
            Assert.Equal("DESCUENTOS AL TRABAJADOR", Assert.Single(B.TipoPercibo.Consultar_Descuento()).Nombre);
            Assert.Equal(new[] { "6", "8" }, B.TipoPercibo.Consultar_Tributo().Select(i => i.Tipo));
            Assert.Equal(8, B.TipoPercibo.Consultar_All().Count);
        }

        [Fact]
        public void RegimenPensionario_InsertaActualizaYConsulta()
        {
            var regimen = new E.RegimenPensionario { Codigo = "99", Descripcion = "SPP PRUEBA", DesCorto = "PRUEBA", Estado = true, TipoRegimen = new Item { Codigo = 2 } };
            int id = B.RegimenPensionario.Insertar(regimen);
            regimen.ID = id;
            // Estado false is sent on the update and must read back as false.
            regimen.Estado = false;

            Assert.Equal(id, B.RegimenPensionario.Actualizar(regimen));
            var todos = B.RegimenPensionario.Consultar_RegimenPensionario();
            // The seeded ONP scheme, code 02, belongs to the national pension system and is
            // active.
            Assert.Contains(todos, r => r.DesCorto == "ONP" && r.Codigo == "02" && r.TipoRegimen.Nombre == "SISTEMA NACIONAL DE PENSIONES" && r.Estado);
            E.RegimenPensionario leido = Assert.Single(B.RegimenPensionario.Consultar_RegimenPensionario(new E.RegimenPensionario { ID = id }));
            Assert.Equal("SPP PRUEBA", leido.Descripcion);
            Assert.Equal(2, leido.TipoRegimen.Codigo);
            Assert.Equal("SISTEMA PRIVADO DE PENSIONES", leido.TipoRegimen.Nombre);
            Assert.False(leido.Estado);
        }

        [Fact]
        public void Comision_MantieneLaDelMesYLosRegimenesSinComisionTomanIdsDesde100001()
        {
            // The seeded INTEGRA scheme is found by its short name.
            int integra = B.RegimenPensionario.Consultar_RegimenPensionario().Single(r => r.DesCorto == "INTEGRA").ID;
            var comision = new E.Comision { Monto = 1.55m, Tope = 10542.07m, Seguro = 1.37m, Regimen = new E.RegimenPensionario { ID = integra }, Periodo = new Item { Codigo = 5 }, Anio = 2031 };
            int id = B.Comision.Insertar(comision);
            comision.ID = id;
            comision.Monto = 1.60m;

            Assert.Equal(id, B.Comision.Actualizar(comision));
            // Month 5 of 2031 lists one row per scheme, and only INTEGRA has a saved commission.
            var mes = B.Comision.Consultar(new E.Comision { Periodo = new Item { Codigo = 5 }, Anio = 2031 });
            E.Comision leida = Assert.Single(mes, c => c.Regimen.ID == integra);
            Assert.Equal(id, leida.ID);
            Assert.Equal(new[] { 1.60m, 10542.07m, 1.37m }, new[] { leida.Monto, leida.Tope, leida.Seguro });
            Assert.Equal("INTEGRA", leida.Regimen.DesCorto);
            // Schemes without a commission that month still appear, with ids from 100001 and
            // amount 0.
            Assert.All(mes.Where(c => c.Regimen.ID != integra), c => Assert.True(c.ID >= 100001 && c.Monto == 0));
            Assert.Equal(id, Assert.Single(B.Comision.Consultar_By_ID(comision)).ID);
            Assert.Equal(id, B.Comision.Eliminar(comision));
            // After Eliminar, the lookup by id finds nothing.
            Assert.Empty(B.Comision.Consultar_By_ID(comision));
        }

        [Fact]
        public void Concepto_GuardaCambiaYEliminaYListaLosTrabajadoresDeLaSedeODeTodas()
        {
            int percibo = B.Percibo.Insertar(NuevoPercibo("P501", "2"));
            int ana = NuevoEmpleado("E6001", "ANA", 1);
            int beto = NuevoEmpleado("E6002", "BETO", 2);
            var deAna = new E.Concepto { Trabajador = new Item { Codigo = ana }, Percibos = new Item { Codigo = percibo }, Monto = 100m };
            deAna.ID = B.Concepto.Insertar(deAna);
            // A second worker, in branch 2, gets the same pay item.
            B.Concepto.Insertar(new E.Concepto { Trabajador = new Item { Codigo = beto }, Percibos = new Item { Codigo = percibo }, Monto = 80m });
            deAna.Monto = 120m;

            // Inserting an entity that already has an id updates its amount to 120 and returns the
            // same id.
            Assert.Equal(deAna.ID, B.Concepto.Insertar(deAna));
            // Consultar is limited to branch 1, so only the first worker's line appears.
            E.Concepto enSede = Assert.Single(B.Concepto.Consultar(1, percibo));
            // The worker item carries the worker id in Codigo, the surnames, a comma and the given
            // name in Nombre, and the worker code in Descripcion.
            Assert.Equal(new object[] { ana, "RIOS PAZ, ANA", "E6001", 120m }, new object[] { enSede.Trabajador.Codigo, enSede.Trabajador.Nombre, enSede.Trabajador.Descripcion, enSede.Monto });
            // Consultar_All covers both branches, in the order of the workers' ids.
            Assert.Equal(new[] { ana, beto }, B.Concepto.Consultar_All(percibo).Select(c => c.Trabajador.Codigo));
            Assert.Equal(deAna.ID, B.Concepto.Eliminar(deAna));
            Assert.Equal("RIOS PAZ, BETO", Assert.Single(B.Concepto.Consultar_All(percibo)).Trabajador.Nombre);
        }

        [Fact]
        public void Concepto_Periodo_SinMesValeParaTodosLosMesesYTraeElRegimenYSuComisionDelMes()
        {
            int percibo = B.Percibo.Insertar(NuevoPercibo("P502", "2"));
            int regimen = B.RegimenPensionario.Insertar(new E.RegimenPensionario { Codigo = "98", Descripcion = "SPP CONCEPTOS", DesCorto = "CONCEPTOS", Estado = true, TipoRegimen = new Item { Codigo = 2 } });
            B.Comision.Insertar(new E.Comision { Monto = 1.69m, Tope = 10542.07m, Regimen = new E.RegimenPensionario { ID = regimen }, Periodo = new Item { Codigo = 3 }, Anio = 2024 });
            // This worker is tied to the new pension scheme, which has a commission for month 3
            // only.
            int eva = NuevoEmpleado("E6003", "EVA", 1, regimen);
            int idFijo = B.Concepto.Insertar(new E.Concepto { Trabajador = new Item { Codigo = eva }, Percibos = new Item { Codigo = percibo }, Monto = 100m });
            // Temporal 1 with period 3 limits this line to March, while the line above has no
            // period.
            B.Concepto.Insertar(new E.Concepto { Trabajador = new Item { Codigo = eva }, Percibos = new Item { Codigo = percibo }, Monto = 60m, Temporal = 1, Id_Periodo = 3 });

            List<E.Concepto> marzo = B.Concepto.Consultar_Periodo(eva, 3);
            // March lists the fixed line and then the March line.
            Assert.Equal(new[] { 100m, 60m }, marzo.Select(c => c.Monto));
            // Regimen.Codigo carries the scheme id and Valor the commission of the month, 1.69 for
            // March.
            Assert.Equal(new object[] { regimen, "SPP CONCEPTOS", 1.69m }, new object[] { marzo[1].Regimen.Codigo, marzo[1].Regimen.Descripcion, marzo[1].Regimen.Valor });
            E.Concepto abril = Assert.Single(B.Concepto.Consultar_Periodo(eva, 4));
            // April lists only the fixed line, and with no commission saved for April, Valor is 0.
            Assert.Equal(new object[] { idFijo, "CONCEPTO P502", regimen, 0m }, new object[] { abril.ID, abril.Percibos.Descripcion, abril.Regimen.Codigo, abril.Regimen.Valor });
        }

        [Fact]
        public void Concepto_MontoConMasDecimalesQueSuColumna_SeGuardaRedondeado()
        {
            int percibo = B.Percibo.Insertar(NuevoPercibo("P503", "2"));
            int ciro = NuevoEmpleado("E6004", "CIRO", 1);
            B.Concepto.Insertar(new E.Concepto { Trabajador = new Item { Codigo = ciro }, Percibos = new Item { Codigo = percibo }, Monto = 33.337m });

            // The stored amount is rounded to two decimals, so 33.337 becomes 33.34.
            Assert.Equal(33.34m, Assert.Single(B.Concepto.Consultar_All(percibo)).Monto);
        }

        [Fact]
        public void Beneficios_ListaLosNoAnulados()
        {
            var lista = B.Beneficios.Consultar();

            // Benefit 0406 has calculation flag 1 and 0403 has 0, while 0404 is absent from the
            // list.
            Assert.Contains(lista, b => b.Bene_Codigo == "0406" && b.Bene_Calculo == 1);
            Assert.Contains(lista, b => b.Bene_Codigo == "0403" && b.Bene_Calculo == 0);
            Assert.DoesNotContain(lista, b => b.Bene_Codigo == "0404");
        }

        private static Bonificacion Cabecera(string observacion)
        {
            // Builds a header for worker 900002 in company 6, July 2024, benefit 1. The test never
            // creates this worker.
            return new Bonificacion { Boni_Periodo = "7", Boni_Anio = "2024", Boni_FechaIncio = "01/07/2024", Boni_FechaFin = "31/07/2024", Boni_Observacines = observacion, Id_Empleado = 900002, Id_Empresa = 6, Id_Beneficio = 1 };
        }

        private static Bonificacion_Detalle Detalle(decimal monto)
        {
            // Builds a detail line with the same worker, period, year and benefit as Cabecera;
            // only the amount varies per call.
            return new Bonificacion_Detalle { Boni_Monto = monto, Boni_Periodo = "7", Boni_Anio = "2024", Boni_Fecha = "15/07/2024", Id_Empleado = 900002, Id_Beneficios = 1 };
        }

        [Fact]
        public void Bonificacion_GuardaCabeceraYDetalleYLosActualiza()
        {
            // Mono's System.Transactions throws after the server has committed (see README).
            Assert.Throws<TransactionAbortedException>(() => B.Bonificacion.Insertar(Cabecera("PRIMERA"), Detalle(500m)));
            Assert.Throws<TransactionAbortedException>(() => B.Bonificacion.Insertar(Cabecera("SEGUNDA"), Detalle(300m)));

            // Detalle(0m) acts as the filter, and both lines come back, so its amount does not
            // narrow the search.
            var lineas = B.Bonificacion_Detalle.Consultar(Detalle(0m));
            Assert.Equal(new[] { 500m, 300m }, lineas.Select(l => l.Boni_Monto));
            // Each detail line carries its own date plus the start and end dates of its header.
            Assert.Equal(new[] { "15/07/2024", "01/07/2024", "31/07/2024" }, new[] { lineas[0].Boni_Fecha, lineas[0].Boni_FechaIncio, lineas[0].Boni_FechaFin });
            Assert.StartsWith("GRATIFICACIONES", lineas[0].Bene_Descripcion);
            Bonificacion cabecera = Cabecera("PRIMERA");
            // The header and line ids come from the read, so Actualizar changes the first bonus
            // instead of adding one.
            cabecera.ID = lineas[0].Id_Bonificacion;
            cabecera.Boni_FechaFin = "30/07/2024";
            Bonificacion_Detalle detalle = Detalle(650m);
            detalle.ID = lineas[0].ID;
            Assert.Throws<TransactionAbortedException>(() => B.Bonificacion.Actualizar(cabecera, detalle));
            lineas = B.Bonificacion_Detalle.Consultar(Detalle(0m));
            // Both the line amount and the header end date have changed, and the second bonus is
            // as it was.
            Assert.Equal(new[] { 650m, 300m }, lineas.Select(l => l.Boni_Monto));
            Assert.Equal("30/07/2024", lineas[0].Boni_FechaFin);
        }

        [Fact]
        public void Bonificacion_SiFallaElDetalleNoQuedaLaCabecera()
        {
            Bonificacion_Detalle detalle = Detalle(100m);
            // An empty year makes the detail insert fail after the header has been written.
            detalle.Boni_Anio = "";

            // The scope is left without Complete: the server rolls back and Mono throws (see README).
            Assert.Throws<ObjectDisposedException>(() => B.Bonificacion.Insertar(Cabecera("SIN DETALLE"), detalle));

            // No header with this note remains, so the header insert was undone along with the
            // failed detail.
            Assert.Equal(0, Convert.ToInt32(ServidorSql.Ejecutar("SELECT COUNT(*) FROM Planilla.Bonificacion WHERE Boni_Observacines = @p0", "SIN DETALLE")));
        }

        [Fact]
        public void Percibo_ConsultarSinEstado_DevuelveNullYDejaElError()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // A null state makes the query fail. It returns null and records the message in Error.
            Assert.Null(oDatos.Consultar_Percibo(new E.Percibo { Estado = null }));
            Assert.StartsWith("Configuracion.DPercibo.Consultar_Percibo:", oDatos.Error);
        }
    }
}
