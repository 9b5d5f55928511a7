namespace Lanmefen.Notificaciones
{
    public class Enumerador
    {
        /// <summary>
        /// Kind of a Form_Alert notice; it sets the colour of the alert.
        /// </summary>
        public enum enmType
        {
            Success,
            Warning,
            Error,
            Info
        }
    }
}
