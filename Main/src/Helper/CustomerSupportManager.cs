using System;
using System.IO;
using System.Windows;
using Common;

namespace Main.Helper
{
    /// <summary>
    /// Sends error reports to customer support's FTP drop, as the user's stored option says:
    /// never, after asking, or without asking (also when no option is stored).
    /// </summary>
    public static class CustomerSupportManager
    {
        public static void SendExceptionReport(string customerUserId, Exception exception, SendErrorReportsToCSEnum sendErrorReportsToCS)
        {
            if (sendErrorReportsToCS == SendErrorReportsToCSEnum.Never)
            {
                return;
            }
            if (sendErrorReportsToCS == SendErrorReportsToCSEnum.Prompt &&
                MessageBox.Show("An unexpected error occurred. Send an error report to customer support?", "Error report", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            string reportFileName = customerUserId + "_error_" + DateTime.Now.Ticks.ToString() + ".txt";
            string reportFilePath = Path.Combine(Path.GetTempPath(), reportFileName);
            File.WriteAllText(reportFilePath, exception.ToString());

            FTPClient ftpClient = new FTPClient(MainNonUIConstantsType.WL_FTP_ERROR_REPORTS_ADDR, MainNonUIConstantsType.WL_FTP_ERROR_REPORT_UN, MainNonUIConstantsType.WL_FTP_ERROR_REPORT_PWD);
            ftpClient.upload(reportFileName, reportFilePath);
        }
    }
}
