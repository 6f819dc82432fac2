/*
 * Represents a push notification message and parses its parameter string into a target type,
 * category, subcategory and object id. parseParams resets those fields before each parse. It
 * accepts only strings that split on '-' into exactly four parts, with the first part choosing
 * Event, Shop or Unknown.
 */
using System;
using System.Xml.Serialization;
using System.Net.Http;


namespace TaltaDex
{
    public class SKStoreLocatorNotification
    {
        public string message { get; set; }
        public SKStoreLocatorNotificationType type { get; set; }
        public string category { get; set; }
        public string subcategory { get; set; }
        public string objectId { get; set; }
        /// <summary>
        /// Gives 0 when objectId is empty or not an integer; for example "3" gives 3 and "MITTO"
        /// gives 0.
        /// </summary>
        public int objectIntegerId
        {
            get
            {
                int res = 0;
                if (!string.IsNullOrEmpty(objectId))
                {
                    int.TryParse(objectId, out res);
                }
                return res;
            }
        }
        
        public SKStoreLocatorNotification()
        {
            // Fields start as empty strings rather than null; type keeps the enum's default value.
            message = category = subcategory = objectId = "";

        }

        public SKStoreLocatorNotification(string message, string parameters = null)
        {
            this.message = message;
            parseParams(parameters);
        }

        /// <summary>
        /// For "Com_partner_event-3-MITTO-3" this gives Event, category "3", subcategory "MITTO"
        /// and objectId "3". A hyphen inside any part produces more than four pieces, so the whole
        /// string is rejected with false. An unknown prefix still returns true, with type Unknown.
        /// </summary>
        public bool parseParams(string pars)
        {
            //11:00 - 13:30 {} {Com_partner_event-3-MITTO-3} [A] 
            //Evento
            //Com_partner_event - category_id - subcategory1_code - code
            type = SKStoreLocatorNotificationType.Unknown;
            category = subcategory = objectId = "";
            if (!string.IsNullOrWhiteSpace(pars))
            {
                string[] split = pars.Split(new Char[] { '-' });
                if (split.Length == 4)
                {
                    if (split[0] != null)
                    {
                        if (split[0].Equals("Com_partner_event"))
                        {
                            type = SKStoreLocatorNotificationType.Event;
                        }
                        else if (split[0].Equals("Com_partner_shop"))
                        {
                            type = SKStoreLocatorNotificationType.Shop;
                        }
                    }
                    category = split[1];
                    subcategory = split[2];
                    objectId = split[3];
                    return true;
                }
            }
            return false;
        }
    }

}
