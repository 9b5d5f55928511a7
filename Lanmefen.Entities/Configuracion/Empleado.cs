/*
 * Gathers everything recorded about one Empleado: personal and contact text, date fields held as
 * strings, bank, cost-centre, branch, currency, pension and location objects, many coded choices
 * held as Item objects, and Reloj and TipoHorario settings. The constructor fills most strings
 * with empty text and every nested object with a fresh default instance, so code can read paths
 * such as Sede.Empresa or Regimen.TipoRegimen without null checks. Two read-only properties build
 * display text from the name parts and from Categoria. The Contrato and Sueldo lists and the
 * Emp_Cuspp string are not assigned by the constructor and stay null until a caller sets them.
 */
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.General;
using System;
using System.Collections.Generic;

namespace Lanmefen.Entities.Configuracion
{
    public class Empleado
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Materno { get; set; }
        public string Paterno { get; set; }
        public string Direccion { get; set; }
        public string Celular { get; set; }
        public string Telefono { get; set; }
        public string DNI { get; set; }
        public string Email { get; set; }
        public string Observaciones { get; set; }
        public string FechaNacimiento { get; set; }
        public string EsSalud { get; set; }
        public string CtaCTS { get; set; }
        public Banco BancoRemuneracion { get; set; }
        public Banco BancoCTS { get; set; }
        public string NroCuenta { get; set; }
        public string CuentaContable { get; set; }
        public string FIniVacaciones { get; set; }
        public string FFinVacaciones { get; set; }
        public string FechaCese { get; set; }
        public string FechaIngreso { get; set; }
        public string NroCtaRemuneraciones { get; set; }
        /// <summary>
        /// Autogenerado, AfectaSeguro and SueldoFijo are bool, whereas Afilia_Pension,
        /// Activar_Reloj, Emple_Sindicalizado and similar members below are int set to 0, so code
        /// that handles both kinds alike has to convert between them.
        /// </summary>
        public bool Autogenerado { get; set; }
        public string NroTarjeta { get; set; }
        public bool AfectaSeguro { get; set; }
        public string FechaIngRegimenPensionario { get; set; }
        public bool SueldoFijo { get; set; }
        public Item Cesado { get; set; }
        public Item MotivoCese { get; set; }
        public Cargo Cargo_Empleado { get; set; }
        public Item ID_Situacion { get; set; }
        public Item EPSID { get; set; }
        public Item TipoDocumento { get; set; }
        public Item Via { get; set; }
        public Item Zona { get; set; }
        public Ubigeo Ubigeo_Trabajador { get; set; }
        public Item EstadoCivil { get; set; }
        public Item Tipo_Trabajador { get; set; }
        public Item Nivel_Edicativo { get; set; }
        public Item Nacionalidad { get; set; }
        public Item ModalidadFormativa { get; set; }
        public Departamento DepartamentoID { get; set; }
        public Item Categoria { get; set; }
        public Item Turno { get; set; }
        public Sucursal Sede { get; set; }
        public Item TipoPago { get; set; }
        public Item Empresa { get; set; }
        public Item Ocupacion { get; set; }
        public RegimenPensionario Regimen { get; set; }
        public CentroCosto CCostos { get; set; }
        public Item Sexo { get; set; }
        public Moneda MonedaID { get; set; }
        public Item FinPeriodo { get; set; }
        public Item Liquidado { get; set; }
        public Item Pais { get; set; }
        public int Afilia_Pension { get; set; }
        public int Afiliado_EPS { get; set; }
        /// <summary>
        /// Neither list is created by the constructor, so on a new Empleado both are null and
        /// callers must assign them before Add or iteration. SueldoEmpleado's constructor builds a
        /// new Empleado, and because this constructor never builds a SueldoEmpleado, creating
        /// either object does not recurse.
        /// </summary>
        public List<ContratoPersonal> Contrato { get; set; }
        public List<SueldoEmpleado> Sueldo { get; set; }
        public Item TipoContrato { get; set; }
        public Item Periodicidad { get; set; }
        public Item MotivoFinPeriodo { get; set; }
        public int Empe_Comision { get; set; }
        public int Activar_Reloj { get; set; }
        public int Activar_Refrigerio { get; set; }
        /// <summary>
        /// The property and its type share the name TipoHorario; C# resolves new TipoHorario() in
        /// the constructor to the type, so the assignment there works as written.
        /// </summary>
        public TipoHorario TipoHorario { get; set; }
        public Reloj Reloj { get; set; }
        public string NombreVia { get; set; }
        public string Numero { get; set; }
        public string Interior { get; set; }
        public string NombreZona { get; set; }
        public string Referencia { get; set; }
        /// <summary>
        /// Computed on each read from the trimmed name parts in the order Paterno Materno, Nombre:
        /// Paterno " A", Materno "B " and Nombre "C" give "A B, C". With all three at their empty
        /// defaults it returns " , ", and if any part is set to null, Trim throws
        /// NullReferenceException.
        /// </summary>
        public string ApellidosNombres { get { return this.Paterno.Trim() + " " + this.Materno.Trim() + ", " + this.Nombre.Trim(); } }
        public int EstadoPlanilla { get; set; }
        public string Emp_Cuspp { get; set; }
        /// <summary>
        /// Joins Categoria.Codigo and Categoria.Nombre with " - " on each read, so Codigo 3 and
        /// Nombre "X" give "3 - X"; setting Categoria to null makes this getter throw
        /// NullReferenceException.
        /// </summary>
        public string NameCategoria { get { return this.Categoria.Codigo + " - " + this.Categoria.Nombre; } }
        /// <summary>
        /// Declared long, the same type as Attachments.ID; the constructor does not set it, so it
        /// starts at 0.
        /// </summary>
        public long Id_Attachment { get; set; }
        public int Id_SituacionEspecial { get; set; }
        public int Id_RegimenLaboral { get; set; }
        public int Id_RegimenAseguramiento { get; set; }
        public int Emple_Sindicalizado { get; set; }
        public int Emple_Discapacidad { get; set; }

        /// <summary>
        /// Each assignment sets an independent member and neither computed property is read here,
        /// so the order of the lines carries no dependency. Id_Attachment and Emple_Discapacidad
        /// are not assigned and keep their default of 0.
        /// </summary>
        public Empleado()
        {
            this.Emple_Sindicalizado = 0;
            this.Id_SituacionEspecial = 0;
            this.Id_RegimenAseguramiento = 0;
            this.Id_RegimenLaboral = 0;
            this.EstadoPlanilla = 0;
            this.NombreVia = string.Empty;
            this.NombreZona = string.Empty;
            this.Referencia = string.Empty;
            this.Numero = string.Empty;
            this.Interior = string.Empty;
            // Reloj and TipoHorario start as fresh instances whose ID is 0, so an employee without
            // these settings still holds non-null objects; test the ID, not null, to tell whether
            // a link is set.
            this.Reloj = new Reloj();
            this.TipoHorario = new TipoHorario();
            this.Activar_Refrigerio = 0;
            this.Activar_Reloj = 0;
            this.AfectaSeguro = false;
            this.Autogenerado = false;
            this.BancoCTS = new Banco();
            this.BancoRemuneracion = new Banco();
            this.Cargo_Empleado = new Cargo();
            this.Categoria = new Item();
            this.CCostos = new CentroCosto();
            this.Celular = string.Empty;
            this.Cesado = new Item();
            this.Codigo = string.Empty;
            this.CtaCTS = string.Empty;
            this.CuentaContable = string.Empty;
            this.DepartamentoID = new Departamento();
            this.Direccion = string.Empty;
            this.DNI = string.Empty;
            this.Email = string.Empty;
            this.Empresa = new Item();
            this.EPSID = new Item();
            this.EsSalud = string.Empty;
            this.EstadoCivil = new Item();
            this.FechaCese = string.Empty;
            this.FechaIngRegimenPensionario = string.Empty;
            this.FechaIngreso = string.Empty;
            this.FechaNacimiento = string.Empty;
            this.FFinVacaciones = string.Empty;
            this.FIniVacaciones = string.Empty;
            this.FinPeriodo = new Item();
            this.ID = 0;
            this.Materno = string.Empty;
            this.ModalidadFormativa = new Item();
            this.MonedaID = new Moneda();
            this.MotivoCese = new Item();
            this.Nacionalidad = new Item();
            this.Nivel_Edicativo = new Item();
            this.Nombre = string.Empty;
            this.NroCtaRemuneraciones = string.Empty;
            this.NroCuenta = string.Empty;
            this.NroTarjeta = string.Empty;
            this.Observaciones = string.Empty;
            this.Ocupacion = new Item();
            this.Paterno = string.Empty;
            this.Regimen = new RegimenPensionario();
            this.Sede = new Sucursal();
            this.Sexo = new Item();
            this.ID_Situacion = new Item();
            this.SueldoFijo = false;
            this.Telefono = string.Empty;
            this.Tipo_Trabajador = new Item();
            this.TipoDocumento = new Item();
            this.TipoPago = new Item();
            this.Turno = new Item();
            this.Ubigeo_Trabajador = new Ubigeo();
            this.Via = new Item();
            this.Zona = new Item();
            this.Liquidado = new Item();
            this.Pais = new Item();

            this.Afilia_Pension = 0;
            this.Afiliado_EPS = 0;
            this.TipoContrato = new Item();
            this.Periodicidad = new Item();
            this.MotivoFinPeriodo = new Item();
            this.Empe_Comision = 0;
        }
    }
}
