namespace Lanmefen.Constantes
{
    /// <summary>
    /// @Opcion of Planilla.PRW_ValidarEmpleado: which field of the employee is checked.
    /// </summary>
    public enum ValidacionType
    {
        Codigo = 1,
        NDoc = 2
    }
}
