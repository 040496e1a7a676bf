/*
 * Wraps one blocking WebRequest: the constructors chain from URL to method to form body, and
 * GetResponse then sends the request, reads the whole reply as text and records the status
 * description.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using UnityEngine;

namespace Valsaza.Lib
{
    public class HTTP
    {
        WebRequest request;
        Stream dataStream;

        string status;
        HttpWebRequest req;

        public HTTP(string url)
        {
            request = WebRequest.Create(url);
        }

        public HTTP(string url, string method) : this(url)
        {
            // Only the exact upper-case strings GET and POST are accepted; anything else throws
            // before any request is sent.
            if (method.Equals("GET") || method.Equals("POST"))
            {
                request.Method = method;
            }
            else
            {
                throw new Exception("Invalid Method Type");
            }
        }

        public HTTP(string url, string method, string data) : this(url, method)
        {
            // The body is UTF-8 encoded and written during construction, so ContentLength is the
            // byte count, not the character count; "a=é" gives 4.
            byte[] byteArray = Encoding.UTF8.GetBytes(data);

            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = byteArray.Length;
            dataStream = request.GetRequestStream();

            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string GetResponse() 
        {
            string responseFromServer;

            try {
				// Error status codes make WebRequest throw a WebException, so they land in the
				// catch, which returns the exception message as the result and leaves Status
				// unchanged.
				WebResponse response = request.GetResponse();
				this.Status = ((HttpWebResponse)response).StatusDescription;
				dataStream = response.GetResponseStream ();
				StreamReader reader = new StreamReader (dataStream);
            	
				responseFromServer = reader.ReadToEnd ();

				reader.Close ();
                dataStream.Close();
                response.Close();
				
            }
            catch (Exception ex) 
            {
                responseFromServer = ex.Message;
            }

            return responseFromServer;
        }
    }
}
