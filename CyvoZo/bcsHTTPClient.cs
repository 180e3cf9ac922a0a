/*
 * Sends one HTTP request and returns the whole response body read as UTF-8 text. Get issues a GET
 * with no proxy and no keep-alive, and Post sends Data as a UTF-8 JSON body with an optional
 * Referer.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace CyvoZo
{
    class bcsHTTPClient
    {
        public static String Get(String Url)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(Url);
            request.Proxy = null;
            request.KeepAlive = false;
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            // Gzip-encoded responses are unpacked before the body is read.
            request.AutomaticDecompression = DecompressionMethods.GZip;
            // GetResponse throws WebException for error status codes and failed connections;
            // neither method catches it, so it reaches the caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            //获取页面响应流
            Stream resStream = response.GetResponseStream();
            StreamReader sr = new StreamReader(resStream, Encoding.UTF8);
            string text = sr.ReadToEnd();
            sr.Close();
            resStream.Close();
            if (response != null)
            {
                response.Close();
            }
            if (request != null)
            {
                request.Abort();
            }
            return (text);
        }
        public static String Post(String Url, String Data, String Referer = "")
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(Url);
            request.Method = "POST";
            request.Referer = Referer;
            byte[] SenData = Encoding.UTF8.GetBytes(Data);
            request.ContentType = "application/json; charset=UTF-8";
            // ContentLength is the byte count of the UTF-8 data, which differs from Data.Length
            // when Data holds non-ASCII characters.
            request.ContentLength = SenData.Length;
            Stream SenStream = request.GetRequestStream(); //创建用于写入请求的流对象 
            SenStream.Write(SenData, 0, SenData.Length);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader ResReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string text = ResReader.ReadToEnd();
            ResReader.Close();
            SenStream.Close();
            if (response != null)
            {
                response.Close();
            }
            if (request != null)
            {
                request.Abort();
            }
            return (text);
        }
    }
}
