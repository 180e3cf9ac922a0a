/*
 * Wraps HttpWebRequest for plain text exchanges: Get sends a GET and returns the UTF-8 body,
 * turning any failure into a shown message and an empty string, while Post sends a UTF-8 JSON body
 * and returns the reply. The permission check reads its service answer through Get.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using CyvoZo;

namespace DalsaVia
{
    public class TBcsHttpClient
    {
        /// <summary>
        /// Returns an empty string when the request can't be created or the call throws; a 404, for
        /// example, makes GetResponse throw a WebException, so the caller gets "" instead of the
        /// error page.
        /// </summary>
        private string getResponse(string Url)
        {
            HttpWebRequest request = null;
            
            try { 
                request = (HttpWebRequest)HttpWebRequest.Create(Url);
            }
            catch (WebException ex)
            {
                bcs.appShowMessage("create错误:"+ex.Message);
                return "";
            }
            catch (Exception ex)
            {
                bcs.appShowMessage(ex.Message);
                return "";
            }
                              

            // No proxy is used, the connection is not kept alive for reuse, and gzip-compressed
            // replies are unpacked before being read.
            request.Proxy = null;
            request.KeepAlive = false;
            request.Method = "GET";
            request.AutomaticDecompression = DecompressionMethods.GZip;

            HttpWebResponse response=null;

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {

                bcs.appShowMessage("getResponse错误:" + ex.Message);
                return "";
            }
            catch (Exception ex)
            {
                bcs.appShowMessage(ex.Message);
                return "";
            }

            Stream s = response.GetResponseStream();
            StreamReader sReader = new StreamReader(s, Encoding.UTF8);
            string strRst = sReader.ReadToEnd();
            sReader.Close();
            s.Close();

            // The response is never null here, since a failed GetResponse already returned; Abort
            // releases the request once the body has been read.
            if (response != null)
                response.Close();
            if (request != null)
                request.Abort();
            return strRst;
        }

        /// <summary>
        /// The outer catch covers failures while reading the body, which getResponse does not
        /// catch, so Get also returns "" for those.
        /// </summary>
        public string Get(string Url)
        {
            try {
                string responseStr = getResponse(Url);
                return responseStr;
            }
            catch (Exception ex)    
            {
                bcs.appShowMessage(ex.Message);
                return "";
            }
        }


        /// <summary>
        /// Unlike Get, nothing here is caught: a failure to create, write or get a response throws
        /// to the caller. ContentLength is the UTF-8 byte count, not the string length, as one
        /// character can take several bytes.
        /// </summary>
        public string Post(string Url, string Data, string Referer)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.Referer = Referer;
            byte[] byteArray = Encoding.UTF8.GetBytes(Data);
            request.ContentType = "application/json; charset=UTF-8";
            request.ContentLength = byteArray.Length;
            Stream newStream = request.GetRequestStream();
            newStream.Write(byteArray, 0, byteArray.Length);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader sReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string strRst = sReader.ReadToEnd();
            sReader.Close();
            newStream.Close();

            if (response != null)
                response.Close();
            if (request != null)
                request.Abort();
            return strRst;
            
        }

    }
}
