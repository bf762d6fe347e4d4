/*
 * Holds a file's bytes and name together so a download can be passed around as one object.
 */
namespace AS.Core.Models
{
    public class DownloadedFile
    {
        public byte[] FileContent { get; set; }
        public string FileName { get; set; }
    }
}
