/*
 * Two plain classes: Attachments carries one stored file with its name, extension, content type,
 * order and type number, and AttachmentTypes holds the allowed extensions, image size limits and
 * size limit for one type. FilePath is a byte array, not a path, and the constructor leaves it
 * null, so the content must be assigned before use. AttachmentTypes has no constructor, so its
 * strings start null.
 */
namespace Lanmefen.Entities.General
{
    public class Attachments
    {
        public long ID { get; set; }
        public string FileName { get; set; }
        public string Extention { get; set; }
        public byte[] FilePath { get; set; }
        public string ContentType { get; set; }
        public int ItemOrder { get; set; }
        public int AttachmentTypeId { get; set; }

        public Attachments()
        {
            this.ID = 0;
            this.FileName = string.Empty;
            this.Extention = string.Empty;
            this.ContentType = string.Empty;
            this.ItemOrder = 0;
            this.AttachmentTypeId = 0;
        }
    }
    public class AttachmentTypes
    {
        public int ID { get; set; }
        public string AllowedFilesExtension { get; set; }
        public string Name { get; set; }
        public int ImageMaxHeight { get; set; }
        public int ImageMaxWidth { get; set; }
        public bool IsImage { get; set; }
        public bool IsMandatory { get; set; }
        public int MaxSizeInMegabytes { get; set; }
    }
}
