/*
 * Uploads a local file to an FTP server over TLS with the credentials given at construction. Each
 * upload call builds a fresh request for host plus "/" plus the remote name, copies the file into
 * it, then reads the response to finish.
 */
using System.IO;
using System.Net;

namespace Main.Helper
{
    /// <summary>
    /// Uploads files to an FTP server with the given user name and password, over TLS.
    /// </summary>
    public class FTPClient
    {
        private string host;
        private string user;
        private string password;

        public FTPClient(string host, string user, string password)
        {
            this.host = host;
            this.user = user;
            this.password = password;
        }

        public void upload(string remoteFile, string localFile)
        {
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(host + "/" + remoteFile);
            ftpRequest.Credentials = new NetworkCredential(user, password);
            ftpRequest.EnableSsl = true;
            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            using (Stream ftpStream = ftpRequest.GetRequestStream())
            using (FileStream localFileStream = File.OpenRead(localFile))
            {
                localFileStream.CopyTo(ftpStream);
            }
            // The response is what reports server errors as a WebException.
            ftpRequest.GetResponse().Close();
        }
    }
}
