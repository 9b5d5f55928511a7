/*
 * Holds one dependant of an employee: identity document, names, birth date, sex, marital status,
 * contact data, how the link is proven, and a list of addresses. The constructor creates every
 * Item, the LargaDistancia and the address list, and sets every string to empty. A fresh instance
 * can therefore be read member by member without null checks.
 */
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Entities.Configuracion
{
    public class Derechohabiente
    {
        public int ID { get; set; }
        public Item TipoDocumento { get; set; }
        public string NumeroDocuemento { get; set; }
        public string Apellido_Paterno { get; set; }
        public string Apellido_Materno { get; set; }
        public string Nombres { get; set; }
        /// <summary>
        /// The birth date is a plain string, so any parsing and range checks happen wherever it is
        /// read.
        /// </summary>
        public string FechaNacimiento { get; set; }
        public Item AcreditaVinculo { get; set; }
        public Item Vinculo { get; set; }
        /// <summary>
        /// The employee is referenced only by its int key, unlike the other links, which are Item
        /// objects.
        /// </summary>
        public int Id_Empleado { get; set; }
        public Item PaisEmisor { get; set; }
        public Item MotivoBaja { get; set; }
        public Item Sexo { get; set; }
        public string DocumentoVinculo { get; set; }
        public string NroTelefono { get; set; }
        public LargaDistancia Codigos { get; set; }
        public string Email { get; set; }
        public Item Estado { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it or loop over it without a null check.
        /// An empty list means no address is loaded yet.
        /// </summary>
        public List<DireccionDerechohabiente> Direccion { get; set; }
        public Item EstadoCivil { get; set; }
        public string MesConsepcion { get; set; }
        public Derechohabiente()
        {
            ID = 0;
            TipoDocumento = new Item();
            NumeroDocuemento = string.Empty;
            Apellido_Paterno = string.Empty;
            Apellido_Materno = string.Empty;
            Nombres = string.Empty;
            FechaNacimiento = string.Empty;
            AcreditaVinculo = new Item();
            Vinculo = new Item();
            Id_Empleado = 0;
            PaisEmisor = new Item();
            MotivoBaja = new Item();
            Sexo = new Item();
            DocumentoVinculo = string.Empty;
            NroTelefono = string.Empty;
            Codigos = new LargaDistancia();
            Email = string.Empty;
            Estado = new Item();
            Direccion = new List<DireccionDerechohabiente>();
            EstadoCivil = new Item();
            MesConsepcion = string.Empty;
        }
    }
}
