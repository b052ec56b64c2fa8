/*
 * Holds one picture's ids and paths; UpdateLocalFromDataRow overwrites all five properties from a
 * DataRow.
 */
using System;
using System.Data;
using Common.DataObject;

namespace Main.DataObject
{
    /// <summary>
    /// One row of the Pictures table; PictureTitle is its Title column.
    /// </summary>
    public class PictureDOType : BaseDOType
    {
        public long PictureID { get; set; }
        public string LocalComputerName { get; set; }
        public string LocalPath { get; set; }
        public string UploadedPath { get; set; }
        public string PictureTitle { get; set; }

        public void UpdateLocalFromDataRow(DataRow dr)
        {
            // Convert.ToInt64 throws if PictureID is DBNull. The string columns use as instead, so
            // a DBNull in any of them gives null.
            PictureID = Convert.ToInt64(dr["PictureID"]);
            LocalComputerName = dr["LocalComputerName"] as string;
            LocalPath = dr["LocalPath"] as string;
            UploadedPath = dr["UploadedPath"] as string;
            PictureTitle = dr["Title"] as string;
        }
    }
}
