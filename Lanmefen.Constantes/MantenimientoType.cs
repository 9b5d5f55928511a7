namespace Lanmefen.Constantes
{
    /// <summary>
    /// @Opcion of Planilla.PWR_Empleado_Mat (1 inserts and 3 activates, as Insertar_Empleado and Activar_Empleado send them).
    /// </summary>
    public enum MantenimientoType
    {
        Editar = 2,
        Eliminar = 4,
        Fotografia = 5
    }
}
