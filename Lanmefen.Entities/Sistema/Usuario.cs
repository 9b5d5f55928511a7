/*
 * Account record carried by Respuesta, which creates an empty one in its constructor. It groups
 * login strings for regular and Movil use, names, country data, a position and several int ids.
 * MailLogin_Encrypt and MailPassword_Encrypt are plain strings that callers set; this type does
 * not compute them from MailLogin or MailPassword.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Usuario
    {
        public string           MailLogin               { get; set; }
        public string           MailPassword            { get; set; }
        public string           MailLogin_Movil         { get; set; }
        public string           MailPassword_Movil      { get; set; }
        public string           Nombre                  { get; set; }
        public string           Nombre2                 { get; set; }
        public string           Estado                  { get; set; }
        public int              Id_Rol                  { get; set; }
        public int              ID                      { get; set; }
        public string           MailLogin_Encrypt       { get; set; }
        public string           MailPassword_Encrypt    { get; set; }
        public int              Id_Cuenta               { get; set; }
        public int              Id_Personal             { get; set; }
        public string           Apellido                { get; set; }
        public string           Apellido2               { get; set; }
        public int              Id_Pais                 { get; set; }
        public int              Id_Ubigeo               { get; set; }
        /// <summary>
        /// Latitud and Longitud are doubles starting at 0, so an unset position reads as 0,0 and
        /// cannot be told apart from a stored position at that point.
        /// </summary>
        public double           Latitud                 { get; set; }
        public double           Longitud                { get; set; }
        /// <summary>
        /// token is lower-case here, matching Identificador.token; member names are case-sensitive
        /// in C#.
        /// </summary>
        public string           token                   { get; set; }
        public int              Tipo_Movil              { get; set; }
        public string           Country_Code            { get; set; }
        public string           Name_Country            { get; set; }
        /// <summary>
        /// Costo is an int, so it cannot hold fractional values.
        /// </summary>
        public int              Costo                   { get; set; }
        public int              Id_Lista_Precios        { get; set; }
        public int              Id_Sede                 { get; set; }
        public string           Imagen                  { get; set; }
        public int              Id_Attachment           { get; set; }
        public string           Name_Rol                { get; set; }
        public int              Id_Perfil               { get; set; }

        /// <summary>
        /// Sets strings to empty and numbers to zero; Imagen gets "", the same value as
        /// string.Empty. Id_Lista_Precios and Id_Sede are not listed but still start at 0 as int
        /// defaults.
        /// </summary>
        public Usuario()
        {
            Id_Perfil               = 0;
            Id_Attachment           = 0;
            Name_Rol                = string.Empty;
            Imagen                  = "";
            Costo                   = 0;
            Name_Country            = string.Empty;
            Country_Code            = string.Empty;
            Tipo_Movil              = 0;
            token                   = string.Empty;
            Latitud                 = 0;
            Longitud                = 0;
            Id_Pais                 = 0;
            Id_Ubigeo               = 0;
            Apellido                = string.Empty;
            Apellido2               = string.Empty;
            Nombre2                 = string.Empty;
            MailLogin_Movil         = string.Empty;
            MailPassword_Movil      = string.Empty;
            MailLogin               = string.Empty;
            MailPassword            = string.Empty;
            Nombre                  = string.Empty;
            Estado                  = string.Empty;
            Id_Rol                  = 0;
            ID                      = 0;
            MailPassword_Encrypt    = string.Empty;
            MailLogin_Encrypt       = string.Empty;
            Id_Cuenta               = 0;
            Id_Personal             = 0;
        }
    }
}
