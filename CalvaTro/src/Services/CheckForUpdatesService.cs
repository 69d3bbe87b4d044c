/*
 * Asks a web endpoint for the latest build number of a product, language and evaluation flag, and
 * reports it asynchronously through the BuildData event. GetBuildNumberAsync starts the download
 * and returns at once, and the completion handler parses the response text and raises BuildData,
 * so subscribe before calling or the result is dropped.
 */
using System;
using System.Net;

namespace CalvaTro.Services
{
    public class CheckForUpdatesService
    {
        public void GetBuildNumberAsync(string productId, string langId, bool isEvaluation)
        {
            this.productId = productId;

            // The evaluation flag is sent as 1 or 0.
            string url = string.Format("http://updates.example/build/latestbuild.php?prodcode={0}&langid={1}&eval={2}",
                productId, langId, isEvaluation ? 1 : 0);

            WebClient webClient = new WebClient();

            webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);
            webClient.DownloadStringAsync(new Uri(url));
        }

        #region EVENT HANDLERS

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            int result = 0;

            // If the text is not an integer, or reading Result throws because the download failed,
            // result stays 0, which the code below treats as failure.
            try { result = Convert.ToInt32(e.Result); }
            catch { }

            // notify the output parameter of the build number:
            if (BuildData != null)
            {
                // A transport error takes precedence; otherwise a zero build number is reported
                // with the raw response text as the exception message, e.g. a response of "abc"
                // gives BuildData(0, Exception("abc")).
                if (e.Error != null)
                    BuildData(0, e.Error);
                else
                    BuildData(result, result == 0 ? new Exception(e.Result) : null);
            }
        }

        #endregion

        #region DELEGATES

        public delegate void BuildDataDelegate(int buildNumber, Exception error);
        #endregion

        #region INTERNAL VARIABLES

        private string productId;

        #endregion

        public event BuildDataDelegate BuildData;
    }
}
