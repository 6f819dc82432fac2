/*
 * Picks the difficulty image for a list of features. It finds the feature whose CTID matches the
 * difficulty id in Global.FeatureDecodeDictionary and loads the embedded image named from that
 * feature's ValueLoc.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using DorviNor;
using TaltaDex;
using com.braratro.lorvelor.Models;

namespace FormsApp
{
    public class FeaturesListToDifficultyConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, string language)
        {
            try
            { 
                List<Feature> features = value as List<Feature>;
                var feature = FeaturesListToValueConverter.GetFeatureWithId(features, Global.FeatureDecodeDictionary["difficulty"]);
                // A null list or a missing difficulty feature throws here. The exception is logged
                // and null is returned, so no image is shown.
                return ImageResourceExtension.GetImageFromResource("Images.difficulty_" + feature.ValueLoc + ".png");
            }
            catch (Exception exc)
            {
                SKLog.log(exc);
            }

            return null;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }
}
