/*
 * Holds a list of POI types shown together, with a command for taps on the group.
 */
using System.Collections.Generic;
using com.braratro.lorvelor.Models;
using System.Windows.Input;

namespace FormsApp.DataTypes
{
    public class PoiTypeGroup
    {
        public List<PoiType> Group { get; set; } = new List<PoiType>();

        public bool HasSingleItem
        {
            get
            {
                // A group counts as single unless it has at least two entries and the second one
                // has an ID. For example, a second entry with a null ID still counts as single.
                if(Group != null && Group.Count >= 2) 
                {
                    return !Group[1].ID.HasValue;
                }
                return true;
            }
        }

        public ICommand TappedCommand { get; set;}
    }
}
