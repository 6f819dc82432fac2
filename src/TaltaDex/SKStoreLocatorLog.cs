/*
 * Holds one log entry for a service call: the service and its parameter, the user, position and
 * place, software version, result code and message, time and a sent flag, all as plain settable
 * properties.
 */
using System;

namespace TaltaDex
{
    public class SKStoreLocatorLog
    {
        public int rowid { get; set; }
        public string serviceName { get; set; }
        public string serviceParam { get; set; }
        public string username { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string country { get; set; }
        public string district { get; set; }
        public string city { get; set; }
        public string softVer { get; set; }
        public string resCode { get; set; }
        public string resMsg { get; set; }
        public DateTime? logTime { get; set; }
        public bool sended { get; set; }

        /// <summary>
        /// Null username, country, district, city, softVer, resCode and resMsg are stored as empty
        /// text via SKUtils.notNullObject; serviceName, serviceParam and logTime are kept as given,
        /// and rowid stays 0.
        /// </summary>
        public SKStoreLocatorLog(string serviceName, string serviceParam, string username, double latitude, double longitude, string country, string district, string city, string softVer, string resCode, string resMsg, DateTime? logTime, bool sended)
        {
            this.serviceName = serviceName;
            this.serviceParam = serviceParam;
            this.username = (string)SKUtils.notNullObject(username, "");
            this.latitude = latitude;
            this.longitude = longitude;
            this.country = (string)SKUtils.notNullObject(country, "");
            this.district = (string)SKUtils.notNullObject(district, "");
            this.city = (string)SKUtils.notNullObject(city, "");
            this.softVer = (string)SKUtils.notNullObject(softVer, "");
            this.resCode = (string)SKUtils.notNullObject(resCode, "");
            this.resMsg = (string)SKUtils.notNullObject(resMsg, "");
            this.logTime = logTime;
            this.sended = sended;
        }
        /// <summary>
        /// Only username is turned from null into empty text here; softVer is kept as given, and
        /// the fields not passed keep their defaults: null text, zero coordinates and sended false.
        /// </summary>
        public SKStoreLocatorLog(string serviceName, string serviceParam, string username, string softVer, DateTime? logTime)
        {
            this.serviceName = serviceName;
            this.serviceParam = serviceParam;
            this.username = (string)SKUtils.notNullObject(username, "");
            this.softVer = softVer;
            this.logTime = logTime;
        }
        public SKStoreLocatorLog()
        {
        }
    }
}
