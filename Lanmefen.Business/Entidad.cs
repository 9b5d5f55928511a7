/*
 * Reads company records by id or by RUC through one shared data call, and updates a company after
 * first saving its attachment, so the new attachment id is already on the entity when it is
 * written.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    public class Entidad
    {
        public static List<Lanmefen.Entities.Entidad> Consultar_Entidad_By_Id(int iEmpresaId)
        {
            // Each lookup fills only its own argument and leaves the other at 0 or an empty
            // string.
            return DataAccessHelper.GetDataAccess().Consultar_Entidad(iEmpresaId, "");
        }

        public static List<Lanmefen.Entities.Entidad> Consultar_Entidad_By_Ruc(string sNroRuc)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Entidad(0, sNroRuc);
        }

        public static int Modificar(Lanmefen.Entities.Entidad oEntidad, Attachments oAttachments)
        {
            int i = 0;
            // With no attachment, the entity keeps whatever Id_Attachment it already holds.
            if(oAttachments != null)
            {
                i = DataAccessHelper.GetDataAccess().Maintenance_Attachments(oAttachments, 2);
                // Only a positive result is taken as the attachment id; otherwise the attachment
                // call's result is dropped, and the method returns what Modificar_Entidad returns.
                if (i > 0)
                {
                    oEntidad.Id_Attachment = i;
                }
            }
            i = DataAccessHelper.GetDataAccess().Modificar_Entidad(oEntidad);
            return i;
        }
    }
}
