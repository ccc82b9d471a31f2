/*
 * Returns the caller's address: the first entry of the X-Forwarded-For header when present, else
 * UserHostAddress, else REMOTE_ADDR.
 */
using System;
using System.Web;

namespace Infrastructure
{
    public class RequestHandler
    {
        public string GetIpAddress()
        {
            HttpContext context = HttpContext.Current;
            var ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ipAddress))
            {
                var addresses = ipAddress.Split(',');
                if (addresses.Length != 0)
                {
                    return addresses[0];
                }
            }
            else
            {
                if (context.Request.UserHostAddress.Length != 0)
                {
                    return context.Request.UserHostAddress;
                }
               
            }
            return context.Request.ServerVariables["REMOTE_ADDR"];

        }
    }
}
