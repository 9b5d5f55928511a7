/*
 * Looks up attachments by id through the data-access object and returns its list as is.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Attachment
    {
        public static List<Attachments> Consultar(long IdAttachment)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Attachments(IdAttachment);
        }
    }
}
