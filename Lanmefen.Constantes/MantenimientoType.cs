namespace Lanmefen.Constantes
{
    /// <summary>
    /// @Opcion of Planilla.PWR_Empleado_Mat (1 inserts and 3 activates, as SQLDataAccess.EmpleadoInsertarActivar.cs sends them).
    /// </summary>
    public enum MantenimientoType
    {
        Editar = 2,
        Eliminar = 4,
        Fotografia = 5
    }
}
