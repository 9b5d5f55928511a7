/*
 * Settings record of 65 properties: 60 are ints, MontoBasico and PorcetajeQuincena are decimals,
 * PorcentajeEPS is a double, and AutogeneraPersonal and CalcularCategoria5 are bools. The type
 * only stores values and gives no meaning to the ints, so whether each one is an id, a count or an
 * amount is decided by the code that reads it. The constructor gives each of the 65 a zero or
 * false value, so a new instance carries no usable setting until it is loaded.
 */
namespace Lanmefen.Entities.Sistema
{
    public class Configuracion
    {
        /// <summary>
        /// ID starts at 0 like every other int, so a zero ID on a loaded instance cannot be told
        /// apart from one that was never set.
        /// </summary>
        public int                  ID                  { get; set; }
        public int                  Remuneracion        { get; set; }
        public int                  Dominical           { get; set; }
        public int                  Familiar            { get; set; }
        public int                  Inafectos           { get; set; }
        public int                  Gratificacion       { get; set; }
        public int                  Afectos             { get; set; }
        public int                  SNP                 { get; set; }
        public int                  EsSalud             { get; set; }
        public int                  Judicial            { get; set; }
        public int                  EsSaludVida         { get; set; }
        public int                  Categoria5          { get; set; }
        public int                  OtrosDescuentos     { get; set; }
        public int                  IES                 { get; set; }
        public int                  SCTR                { get; set; }
        public int                  HorasLey            { get; set; }
        public int                  HoraMes             { get; set; }
        public int                  AFP                 { get; set; }
        /// <summary>
        /// Gratificacion1 and Gratificacion2 are separate ints beside Gratificacion; nothing in
        /// this type ties the three together.
        /// </summary>
        public int                  Gratificacion1      { get; set; }
        public int                  Gratificacion2      { get; set; }
        public int                  MesEscolaridad      { get; set; }
        public int                  Quiebre             { get; set; }
        /// <summary>
        /// Ley26504, Ley25981, Ley29351 and Ley26272 are plain ints spread through the declaration;
        /// keep their exact names when mapping values to them.
        /// </summary>
        public int                  Ley26504            { get; set; }
        public int                  Ley25981            { get; set; }
        public int                  BonoEspecial        { get; set; }
        public int                  Refrigerio          { get; set; }
        public int                  Reintegro           { get; set; }
        /// <summary>
        /// HoraSimple, HoraDoble and HoraTriple are independent ints; no multiplier is stored or
        /// applied in this type.
        /// </summary>
        public int                  HoraSimple          { get; set; }
        public int                  HoraDoble           { get; set; }
        public int                  HoraTriple          { get; set; }
        public int                  BonoNocturno        { get; set; }
        /// <summary>
        /// DiaMEs is spelled with a capital E; member lookup in C# is case-sensitive, so DiaMes
        /// would not bind to it.
        /// </summary>
        public int                  DiaMEs              { get; set; }
        public int                  DiaSemana           { get; set; }
        public int                  MesLaborable        { get; set; }
        public int                  Estable             { get; set; }
        public int                  BonoRendimiento     { get; set; }
        public int                  Subsidio            { get; set; }
        public int                  Subsidio_II         { get; set; }
        public int                  Prestamo            { get; set; }
        public int                  Movilidad           { get; set; }
        public decimal              MontoBasico         { get; set; }
        public int                  EPS                 { get; set; }
        public int                  Utilidad            { get; set; }
        public int                  Vacaciones          { get; set; }
        public int                  Artistas            { get; set; }
        public int                  SeguroAgrario       { get; set; }
        public int                  AseguraPension      { get; set; }
        public int                  DsctoNoDeducible    { get; set; }
        public int                  Tardanza            { get; set; }
        public int                  Inasistencia        { get; set; }
        public int                  CuotaSindical       { get; set; }
        public int                  SIS                 { get; set; }
        public int                  Ley29351            { get; set; }
        public int                  MovilidadSupeditada { get; set; }
        public int                  Ley26272            { get; set; }
        /// <summary>
        /// PorcentajeEPS is a double while PorcetajeQuincena is a decimal. C# has no implicit
        /// conversion between the two, so arithmetic that combines them needs an explicit cast, and
        /// the double side can carry binary rounding.
        /// </summary>
        public double               PorcentajeEPS       { get; set; }
        /// <summary>
        /// Both bools start false, so a fresh Configuracion has AutogeneraPersonal and
        /// CalcularCategoria5 off until loaded values turn them on.
        /// </summary>
        public bool                 AutogeneraPersonal  { get; set; }
        public bool                 CalcularCategoria5  { get; set; }
        public int                  Escolaridad         { get; set; }
        /// <summary>
        /// AFP, AFPComision and AFPSeguro are three separate ints, and the type keeps no relation
        /// between them.
        /// </summary>
        public int                  AFPComision         { get; set; }
        public int                  AFPSeguro { get; set; }
        /// <summary>
        /// The property is spelled PorcetajeQuincena, and code and any serialized data must use
        /// that exact spelling.
        /// </summary>
        public decimal              PorcetajeQuincena { get; set; }
        /// <summary>
        /// Moneda_Nacional and Moneda_Extranjera are ints, so they hold a number rather than a
        /// currency code string.
        /// </summary>
        public int Moneda_Nacional { get; set; }
        public int Moneda_Extranjera { get; set; }
        public int Feriados { get; set; }
        /// <summary>
        /// Every assignment below equals the type default (0, 0m, 0.0 or false), so a new instance
        /// is the same as one built without this constructor. A property added later still starts
        /// at its default even if it is not listed here.
        /// </summary>
        public Configuracion()
        {
            Feriados = 0;
            Subsidio_II = 0;
            Moneda_Nacional = 0;
            Moneda_Extranjera = 0;
            PorcetajeQuincena       =decimal.Zero;
            Afectos                 = 0;
            AFP                     = 0;
            Artistas                = 0;
            AseguraPension          = 0;
            AutogeneraPersonal      = false;
            BonoEspecial            = 0;
            BonoNocturno            = 0;
            BonoRendimiento         = 0;
            CalcularCategoria5      = false;
            Categoria5              = 0;
            CuotaSindical           = 0;
            DiaMEs                  = 0;
            DiaSemana               = 0;
            Dominical               = 0;
            DsctoNoDeducible        = 0;
            EPS                     = 0;
            EsSalud                 = 0;
            EsSaludVida             = 0;
            Estable                 = 0;
            Familiar                = 0;
            Gratificacion           = 0;
            Gratificacion1          = 0;
            Gratificacion2          = 0;
            HoraDoble               = 0;
            HoraMes                 = 0;
            HoraSimple              = 0;
            HorasLey                = 0;
            HoraTriple              = 0;
            ID                      = 0;
            IES                     = 0;
            Inafectos               = 0;
            Inasistencia            = 0;
            Judicial                = 0;
            Ley25981                = 0;
            Ley26272                = 0;
            Ley26504                = 0;
            Ley29351                = 0;
            MesEscolaridad          = 0;
            MesLaborable            = 0;
            MontoBasico             = decimal.Zero;
            Movilidad               = 0;
            MovilidadSupeditada     = 0;
            OtrosDescuentos         = 0;
            PorcentajeEPS           = 0;
            Prestamo                = 0;
            Quiebre                 = 0;
            Refrigerio              = 0;
            Reintegro               = 0;
            Remuneracion            = 0;
            SCTR                    = 0;
            SeguroAgrario           = 0;
            SIS                     = 0;
            SNP                     = 0;
            Subsidio                = 0;
            Tardanza                = 0;
            Utilidad                = 0;
            Vacaciones              = 0;
            Escolaridad             = 0;
            AFPComision             = 0;
            AFPSeguro               = 0;

        }
    }
}
