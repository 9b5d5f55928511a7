/*
 * Returns the attachment types for the given type id, fetched from the data layer without further
 * processing.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class AttachmentTypes
    {
        public static List<Lanmefen.Entities.General.AttachmentTypes> Consultar(int IdType)
        {
            return DataAccessHelper.GetDataAccess().Consultar_AttachmentTypes(IdType);
        }
    }
}
