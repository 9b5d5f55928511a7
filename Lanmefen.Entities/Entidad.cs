/*
 * Record that Respuesta creates empty in its constructor, combining text identifiers, an Igv
 * double, contact strings, int ids, a General.Ubigeo and a General.Attachments. The constructor
 * fills most members but not all of them. NombreCorto, Emp_Facebook, Emp_Twitter, Emp_Youtube,
 * Emp_Instagram and oAttachments stay null, and Id_OsePse and Id_TipoEmpresa stay at 0. Code that
 * reads those members on a new instance must handle null.
 */
namespace Lanmefen.Entities
{
    public class Entidad
    {
        public int                      ID                  { get; set; }
        public string                   NombreLargo         { get; set; }
        public string                   NombreCorto         { get; set; }
        /// <summary>
        /// Anio and Mes are strings, so they compare as text: "10" sorts before "9" unless the
        /// values are padded to the same length.
        /// </summary>
        public string                   Anio                { get; set; }
        public string                   Mes                 { get; set; }
        public string                   Ruc                 { get; set; }
        /// <summary>
        /// Igv is a double, unlike the decimal amounts used in the payroll types; C# has no
        /// implicit conversion between double and decimal, so combining them needs an explicit
        /// cast.
        /// </summary>
        public double                   Igv                 { get; set; }
        public string                   Codigo              { get; set; }
        public string                   Direccion           { get; set; }
        public bool                     Logistics           { get; set; }
        public int                      Protecto            { get; set; }
        public General.Ubigeo           Ubigeo              { get; set; }
        public string                   Emp_Telefono        { get; set; }
        /// <summary>
        /// With JsonIgnore, Newtonsoft.Json skips Certificado both when writing and when reading
        /// JSON. Its value has to be set in code after deserialization, and it is left out of any
        /// JSON that Newtonsoft produces.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string                   Certificado         { get; set; }
        public string                   Clave               { get; set; }
        public string                   Resolucion          { get; set; }
        public string                   CorreoElectronico   { get; set; }
        public int                      Id_Servidor         { get; set; }
        public int                      Id_OsePse           { get; set; }
        public int                      Id_Attachment       { get; set; }
        public string                   Usuario_SOL         { get; set; }
        public string                   Password_SOL        { get; set; }
        public string                   Token               { get; set; }
        public string                   sTipoDoc            { get; set; }
        public string                   sWeSite             { get; set; }
        public string                   Emp_Direccion2      { get; set; }
        public string                   AuthToken           { get; set; }
        public string                   AccountSId          { get; set; }
        public int                      Id_Pais             { get; set; }
        public string                   CodPais             { get; set; }
        public string                   Emp_Facebook        { get; set; }
        public string                   Emp_Twitter         { get; set; }
        public string                   Emp_Youtube         { get; set; }
        public string                   Emp_Instagram       { get; set; }
        public General.Attachments      oAttachments        { get; set; }
        public string                   Name_Imagen         { get; set; }
        public string                   RepresentateLegal   { get; set; }
        public string                   DNIRepresentanteLegal{get;set;}
        public int                      Id_TipoEmpresa { get; set; }

        /// <summary>
        /// None of these assignments depends on another, so their order does not matter. The
        /// numeric and bool values listed equal their type defaults, so the real effect is to turn
        /// the listed strings from null into empty.
        /// </summary>
        public Entidad() {
            RepresentateLegal       = string.Empty;
            DNIRepresentanteLegal   = string.Empty;
            Name_Imagen             = string.Empty;
            Id_Attachment           = 0;
            CodPais                 = string.Empty;
            Id_Pais                 = 0;
            AuthToken               = string.Empty;
            AccountSId              = string.Empty;
            sTipoDoc                = string.Empty;
            sWeSite                 = string.Empty;
            Id_Servidor             = 0;
            Usuario_SOL             = string.Empty;
            Password_SOL            = string.Empty;
            Token                   = string.Empty;
            CorreoElectronico       = string.Empty;
            Resolucion              = string.Empty;
            Certificado             = string.Empty;
            Clave                   = string.Empty;
            Protecto                = 0;
            Direccion               = string.Empty;
            ID                      = 0;
            NombreLargo             = string.Empty;
            Anio                    = string.Empty;
            Mes                     = string.Empty;
            Ruc                     = string.Empty;
            Igv                     = 0;
            Codigo                  = string.Empty;
            Logistics               = false;
            // Ubigeo is created eagerly, so its members can be read on a new instance without a
            // null check, unlike oAttachments.
            Ubigeo = new General.Ubigeo();
            Emp_Telefono            = string.Empty;
            Emp_Direccion2          = string.Empty;
        }

    }
}
