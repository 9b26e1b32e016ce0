using System;
using System.IO;
using System.Net;

namespace Wassapp
{
    /// <summary>
    /// Uploads a picture, video or sound to the media server named by the settings; the URL it
    /// answers is what the media message carries.
    /// </summary>
    public class WAMedia
    {
        public event EventHandler<Hammock.FileProgressEventArgs> FileProgress;

        /// <summary>
        /// Returns the URL of the stored file, or null when the upload failed.
        /// </summary>
        public string UploadMedia(FileStream file)
        {
            string url = Properties.Settings.Default.MediaUrl + "?file=" + Uri.EscapeDataString(Path.GetFileName(file.Name));

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentLength = file.Length;
                request.AllowWriteStreamBuffering = false;

                using (Stream stream = request.GetRequestStream())
                {
                    byte[] buffer = new byte[8192];
                    long written = 0;
                    int read;
                    while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        stream.Write(buffer, 0, read);
                        written += read;
                        if (FileProgress != null)
                            FileProgress(this, new Hammock.FileProgressEventArgs() { BytesWritten = written, TotalBytes = file.Length });
                    }
                }

                using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
                    return new WARegResult(reader.ReadToEnd()).GetKey("url");
            }
            catch (WebException)
            {
                return null;
            }
        }
    }
}
