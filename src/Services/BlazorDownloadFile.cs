/*
 * Direct JavaScript interop binding for downloading a byte array as a named file.
 */
using System.Runtime.InteropServices.JavaScript;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public static partial class BlazorDownloadFile
    {
        [JSImport("BlazorDownloadFileFast")]
        public static partial void DownloadFileFast(string FileName, string MIMEType, byte[] Contents);
    }
}
