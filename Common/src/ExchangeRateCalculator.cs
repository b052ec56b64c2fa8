using System;
using System.Text.RegularExpressions;
using System.Net;
using System.Globalization;



namespace Common
{
    public static class ExchangeRateCalculator
    {
        /// <summary>
        /// Currency codes are upper-cased, and the query reads "{amount}{FROM}=?{TO}": 1, "usd",
        /// "mxn" gives q=1USD%3D%3FMXN.
        /// </summary>
        public static decimal Convert(decimal amount, string fromCurrency, string toCurrency)
        {
            WebClient web = new WebClient();

            ///If you want to see the JSON results, just paste the last URL in a browser and press Enter.
            string url = string.Format(CultureInfo.InvariantCulture, "http://www.google.com/ig/calculator?hl=en&q={2}{0}%3D%3F{1}", fromCurrency.ToUpper(), toCurrency.ToUpper(), amount);

            string response = web.DownloadString(url);

            ///Sample output:
            ///{lhs: "1 U.S. dollar",rhs: "40.6704 Mexican pesos",error: "",icc: true}

            Regex regex = new Regex("rhs: \\\"(\\d*.\\d*)");
            Match match = regex.Match(response);

            // With no match the group is empty, and the conversion throws a FormatException.
            return System.Convert.ToDecimal(match.Groups[1].Value, CultureInfo.InvariantCulture);
        }
    }
}
