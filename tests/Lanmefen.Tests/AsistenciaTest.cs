/*
 * Exercises the attendance maintenance methods of the business layer on the shared BaseDatos
 * database. Each test inserts its own rows, then updates, lists and deletes them. Update and
 * delete return the id they touched, or 0 when no row matched, and that 0 is how missing or
 * foreign rows are detected. The constructor sets company 8, and the tests that switch to 9 check
 * that another company's rows are neither listed nor changed. Clock-in and clock-out answer with
 * message strings rather than exceptions, and a failed data-access insert returns 0 and leaves its
 * text in Error.
 */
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
    /// Attendance (schema Asistencia and the attendance rows of Planilla): time clocks, their files and
    /// punches, schedule types and hours, non-working days, clock-in and clock-out, the attendance of a
    /// period and the fortnight advances. Workers are ids of our own choosing (880001...).
    /// </summary>
    [Collection("BaseDatos")]
    public class AsistenciaTest
    {
        public AsistenciaTest()
        {
            // xUnit makes a new instance per test, so each test starts at company 8 even after a
            // test that switched to 9 and left it there.
            Globales.gEmpresaId = 8;
        }

        private static Archivo_Reloj NuevoArchivo(int reloj, string inicio, string fin)
        {
            // No ID is set, so Insertar adds a new file. The processing date is the end date and
            // the user is 1.
            return new Archivo_Reloj { Id_Reloj = new Reloj { ID = reloj }, Id_Usuario = 1, Fecha_Inicio = inicio, Fecha_Fin = fin, Fecha_Proceso = fin };
        }

        [Fact]
        public void Reloj_InsertaActualizaConsultaYElimina()
        {
            int id = B.Relojes.Insertar(new Reloj { Descripcion = "RELOJ PORTERIA", Ruta = @"C:\Reloj\porteria.txt" });
            // A clock without a route, kept only to be deleted later.
            int otro = B.Relojes.Insertar(new Reloj { Descripcion = "RELOJ PLANTA" });

            Assert.Equal(id, B.Relojes.Actualizar(new Reloj { ID = id, Descripcion = "RELOJ INGRESO PRINCIPAL" }));
            var lista = B.Relojes.Consultar();
            // Codigo is the id zero-padded to three digits: id 7 gives "007", while an id over 999
            // keeps all its digits.
            Assert.Contains(lista, r => r.ID == id && r.Descripcion == "RELOJ INGRESO PRINCIPAL" && r.Codigo == id.ToString("000"));
            Assert.Contains(lista, r => r.ID == otro);
            Assert.Equal(otro, B.Relojes.Eliminar(new Reloj { ID = otro }));
            Assert.DoesNotContain(B.Relojes.Consultar(), r => r.ID == otro);
            // Deleting an id that is already gone matches nothing and returns 0.
            Assert.Equal(0, B.Relojes.Eliminar(new Reloj { ID = otro }));
        }

        [Fact]
        public void Reloj_EditadoDesdeLaListaConservaSuRuta()
        {
            int id = B.Relojes.Insertar(new Reloj { Descripcion = "RELOJ PORTERIA", Ruta = "/relojes/porteria.txt" });
            // The object read from the list carries the route, so saving it back keeps the path.
            Reloj leido = Assert.Single(B.Relojes.Consultar(), r => r.ID == id);
            Assert.Equal("/relojes/porteria.txt", leido.Ruta);

            leido.Descripcion = "RELOJ PORTERIA NORTE";
            Assert.Equal(id, B.Relojes.Actualizar(leido));
            Assert.Equal("/relojes/porteria.txt", Assert.Single(B.Relojes.Consultar(), r => r.ID == id).Ruta);
        }

        [Fact]
        public void TipoHorario_InsertaActualizaConsultaYElimina()
        {
            int id = B.TipoHorario.Insertar(new TipoHorario { Descripcion = "OFICINA" });
            int otro = B.TipoHorario.Insertar(new TipoHorario { Descripcion = "TURNO NOCHE" });

            Assert.Equal(id, B.TipoHorario.Actualizar(new TipoHorario { ID = id, Descripcion = "ADMINISTRATIVO" }));
            var lista = B.TipoHorario.Consultar();
            // As with clocks, Codigo is the id in three digits.
            Assert.Contains(lista, t => t.ID == id && t.Descripcion == "ADMINISTRATIVO" && t.Codigo == id.ToString("000"));
            Assert.Contains(lista, t => t.ID == otro);
            Assert.Equal(otro, B.TipoHorario.Eliminar(new TipoHorario { ID = otro }));
            Assert.DoesNotContain(B.TipoHorario.Consultar(), t => t.ID == otro);
        }

        [Fact]
        public void Horarios_SeListanPorDiaSeActualizanPorSuIdYSeVanConSuTipo()
        {
            int tipo = B.TipoHorario.Insertar(new TipoHorario { Descripcion = "LUNES A VIERNES" });

            // Tuesday goes in before Monday, and each insert reports 1.
            Assert.Equal(1, B.TipoHorario.Insertar_Horarios(new Horarios_Laborales { Id_TipoHorario = tipo, Dia = "MARTES", Orden = 2, Entrada = "08:00", Salida = "17:00", Tardanza = "08:10" }));
            Assert.Equal(1, B.TipoHorario.Insertar_Horarios(new Horarios_Laborales { Id_TipoHorario = tipo, Dia = "LUNES", Orden = 1, Entrada = "08:00", Salida = "17:00", Tardanza = "08:10" }));
            // Index 0 is Monday, listed first even though it was inserted second, in line with
            // Orden. The read object carries its id, so passing it back to Insertar_Horarios
            // changes that day instead of adding a third.
            Horarios_Laborales lunes = B.TipoHorario.Consultar_Horarios(tipo)[0];
            lunes.Entrada = "07:30";
            Assert.Equal(1, B.TipoHorario.Insertar_Horarios(lunes));

            var dias = B.TipoHorario.Consultar_Horarios(tipo);
            // Still two days, with Monday at its new entry time.
            Assert.Equal(new[] { "LUNES", "MARTES" }, dias.Select(d => d.Dia));
            Assert.Equal(new[] { "07:30", "08:00" }, dias.Select(d => d.Entrada));
            Assert.Equal(tipo, B.TipoHorario.Eliminar(new TipoHorario { ID = tipo }));
            // Deleting the type also leaves it with no hours.
            Assert.Empty(B.TipoHorario.Consultar_Horarios(tipo));
        }

        [Fact]
        public void DiasNoLaborables_InsertaActualizaConsultaYElimina_SoloEnSuEmpresa()
        {
            int id = B.DiasNoLaborables.Insertar(new Dias_No_Laborables { Descripcion = "DOMINGO" });
            int otro = B.DiasNoLaborables.Insertar(new Dias_No_Laborables { Descripcion = "FERIADO NACIONAL" });

            Assert.Equal(id, B.DiasNoLaborables.Actualizar(new Dias_No_Laborables { ID = id, Descripcion = "DOMINGO Y FERIADOS" }));
            Assert.Contains(B.DiasNoLaborables.Consultar(), d => d.ID == id && d.Descripcion == "DOMINGO Y FERIADOS" && d.Codigo == id.ToString("000"));
            // Under company 9, the company 8 row is not listed and cannot be deleted, so the
            // delete returns 0.
            Globales.gEmpresaId = 9;
            Assert.DoesNotContain(B.DiasNoLaborables.Consultar(), d => d.ID == id);
            Assert.Equal(0, B.DiasNoLaborables.Eliminar(new Dias_No_Laborables { ID = otro }));
            Globales.gEmpresaId = 8;
            // Back at company 8, the same delete succeeds and returns the id.
            Assert.Equal(otro, B.DiasNoLaborables.Eliminar(new Dias_No_Laborables { ID = otro }));
            Assert.DoesNotContain(B.DiasNoLaborables.Consultar(), d => d.ID == otro);
        }

        [Fact]
        public void ArchivosReloj_InsertaActualizaConsultaYElimina()
        {
            int reloj = B.Relojes.Insertar(new Reloj { Descripcion = "RELOJ ALMACEN" });
            Archivo_Reloj archivo = NuevoArchivo(reloj, "01/03/2024", "15/03/2024");
            int id = B.Archivos_Reloj.Insertar(archivo);
            int otro = B.Archivos_Reloj.Insertar(NuevoArchivo(reloj, "16/03/2024", "31/03/2024"));

            // Setting the id on the same object turns the next call into an update of the first
            // file.
            archivo.ID = id;
            archivo.Fecha_Fin = "14/03/2024";
            Assert.Equal(id, B.Archivos_Reloj.Actualizar(archivo));
            var lista = B.Archivos_Reloj.Consultar();
            Archivo_Reloj leido = Assert.Single(lista, a => a.ID == id);
            // The listing brings back the clock's id and description with each file.
            Assert.Equal(("01/03/2024", "14/03/2024", reloj, "RELOJ ALMACEN"), (leido.Fecha_Inicio, leido.Fecha_Fin, leido.Id_Reloj.ID, leido.Id_Reloj.Descripcion));
            Assert.Contains(lista, a => a.ID == otro);
            Assert.Equal(otro, B.Archivos_Reloj.Eliminar(new Archivo_Reloj { ID = otro }));
            Assert.DoesNotContain(B.Archivos_Reloj.Consultar(), a => a.ID == otro);
        }

        [Fact]
        public void ArchivosReloj_SinReloj_DevuelveCeroYDejaElError()
        {
            // Error lives on the DataAccess instance, so the check must read the same instance
            // that made the call.
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // With no clock, the insert returns 0 instead of throwing and leaves a message with
            // the prefix checked below.
            Assert.Equal(0, oDatos.Insertar_Archivos_Reloj(new Archivo_Reloj { Id_Reloj = null }));
            Assert.StartsWith("Configuracion.DSucursal.Insertar_Dia:", oDatos.Error);
        }

        [Fact]
        public void Temporal_GuardaLasMarcasDeUnArchivoYLasEliminaJuntas()
        {
            int archivo = B.Archivos_Reloj.Insertar(NuevoArchivo(B.Relojes.Insertar(new Reloj { Descripcion = "RELOJ OBRA" }), "01/04/2024", "30/04/2024"));

            foreach (string hora in new[] { "08:02", "17:05" })
                Assert.True(B.Relojes.Temporal(new Temporal_Reloj { Id_Archivo_Reloj = archivo, Numero_Doc = "40506070", Fecha_Marcacion = "01/04/2024", Hora_Marcacion = hora, Id_Empleado = 880001 }) > 0);
            // Deleting by file removes all of its marks and returns their count, 2 here. A second
            // call finds none and returns 0.
            Assert.Equal(2, B.Relojes.Eliminar_Archivo_Temporal(archivo));
            Assert.Equal(0, B.Relojes.Eliminar_Archivo_Temporal(archivo));
        }

        [Fact]
        public void IngresoYSalida_UnaVezPorDiaYLaSalidaSobreElIngreso()
        {
            var marca = new Temporal_Reloj { Id_Empleado = 880001, Fecha_Marcacion = "04/03/2024", Hora_Marcacion = "08:05", Mes = 3, Anio = "2024" };

            // A clock-out is refused while the day has no clock-in.
            Assert.Equal("EL TRABAJADOR NO TIENE UN INGRESO EN ESA FECHA", B.Relojes.Temporal_Ssalida(marca));
            Assert.Equal("INGRESO REGISTRADO A LAS 08:05", B.Relojes.Temporal_Ingreso(marca));
            // Only one clock-in is allowed per worker and date; the second gets the refusal
            // message.
            Assert.Equal("EL TRABAJADOR YA TIENE UN INGRESO EN ESA FECHA", B.Relojes.Temporal_Ingreso(marca));
            marca.Hora_Marcacion = "17:10";
            // Once the clock-in exists, the clock-out is accepted once with its new time, and a
            // second one for the date is refused.
            Assert.Equal("SALIDA REGISTRADA A LAS 17:10", B.Relojes.Temporal_Ssalida(marca));
            Assert.Equal("EL TRABAJADOR YA TIENE UNA SALIDA EN ESA FECHA", B.Relojes.Temporal_Ssalida(marca));
        }

        [Fact]
        public void ControlAsistencia_InsertaYActualizaLaFilaDeSuEmpresa()
        {
            var control = new E.ControlAsistencia
            {
                Trabajador = new Item { ID = 880002, Codigo = 2 }, Anio = 2024, Periodo = new Item { Codigo = 3 }, Periodicidad = new Item { Codigo = 1 },
                Fecha_Registro = "31/03/2024", Fecha_Inicio = "01/03/2024", Fecha_Fin = "31/03/2024", Dias_laborales = 26, Dias_Trabajador = 25, Dias_Falta = 1
            };

            // Insert returns the new row's id, kept on the object so that Actualizar targets it.
            control.ID = B.ControlAsistencia.Insertar(control);
            Assert.True(control.ID > 0);
            control.Dias_Trabajador = 26;
            control.Dias_Falta = 0;
            Assert.Equal(control.ID, B.ControlAsistencia.Actualizar(control));
            Globales.gEmpresaId = 9;
            // Under company 9 the same row is not updated and 0 comes back. The company is left at
            // 9 for the next constructor to reset.
            Assert.Equal(0, B.ControlAsistencia.Actualizar(control));
        }

        [Fact]
        public void Adelantos_InsertaYActualizaElDelTrabajadorEnElMes()
        {
            // Here ID holds the worker, not an advance row.
            var adelanto = new E.Adelantos { ID = 880003, Anio = "2024", Fecha = "15/03/2024", Monto = 500m, TipoAdelanto = new Item { Codigo = 1 }, Periodo = new Item { Codigo = 3 } };

            Assert.True(B.Adelantos.Insertar(adelanto) > 0);
            adelanto.Monto = 600m;
            // Update returns the worker's id, 880003, rather than a row id.
            Assert.Equal(880003, B.Adelantos.Actualizar(adelanto));
            adelanto.Periodo.Codigo = 4;
            // With period 4 there is no advance of that worker for the month, so nothing is
            // updated and 0 comes back.
            Assert.Equal(0, B.Adelantos.Actualizar(adelanto));
        }
    }
}
