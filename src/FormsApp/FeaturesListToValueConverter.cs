/*
 * Shows the localized value of one feature from a list, with the parameter as the feature key. The
 * key is mapped to a CTID through Global.FeatureDecodeDictionary. When
 * Global.FeatureFormatDictionary has a formatter for the key, the value passes through it.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using DorviNor;
using TaltaDex;
using com.braratro.lorvelor.Models;

namespace FormsApp
{
    public class FeaturesListToValueConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            try
            { 
                List<Feature> features = value as List<Feature>;
                string key = parameter as string;
                var feature = GetFeatureWithKey(features, key);
                if (feature != null)
                {
                    // Keys with no formatter return ValueLoc unchanged.
                    Func<string, string> formatter = Global.FeatureFormatDictionary.GetValueOrDefault(key,null);
                    string returnValue = null;
                    if (formatter != null)
                    {
                        returnValue = formatter(feature.ValueLoc);
                    } else {
                        returnValue = feature.ValueLoc;
                    }
                    return returnValue;
                }
                // A key with no matching feature in the list shows as an empty string.
                return "";
            }
            catch (Exception exc)
            {
                SKLog.log(exc);
            }

            return "";
        }

        public static Feature GetFeatureWithKey(List<Feature> features, string key)
        {
            // Indexing the dictionary throws for an unknown key. Inside Convert that is logged and
            // yields an empty string.
            return GetFeatureWithId(features, Global.FeatureDecodeDictionary[key]);
        }

        public static Feature GetFeatureWithId(List<Feature> features, int id)
        {
            // Returns the first feature with the id, or null when none matches. A null list
            // throws.
            return features.Find((f) => f.CTID == id);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
