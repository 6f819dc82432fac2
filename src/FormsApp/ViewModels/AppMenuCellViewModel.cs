/*
 * Holds what one home menu cell binds to: a title, an icon, a background image URL, the linked
 * document and the command to run on tap. The title and background come from the linked BomDoc
 * when one is present, and otherwise fall back to the constructor values.
 */
using System;
using System.Windows.Input;
using com.braratro.lorvelor.Models;
using DorviNor;

namespace FormsApp.ViewModels
{
    public class AppMenuCellViewModel : SKViewModelBase
    {
        //*********************************************************
        //       VARIABLES
        //*********************************************************
        protected string cellTitle;
        protected string cellIcon;

        //*********************************************************
        //       CONSTRUCTOR
        //*********************************************************
        public AppMenuCellViewModel(string title, string icon, BomDoc doc, ICommand tappedCommand = null, int index = 0)
        {
            cellTitle = title;
            cellIcon = icon;
            BomDocument = doc;
            TappedCommand = tappedCommand;
            Index = index;
        }

        //*********************************************************
        //       PROPERTIES
        //*********************************************************
        public string CellTitle
        {
            // When a document is set, its Title is returned and the stored title is ignored, so
            // the setter only has a visible effect while BomDocument is null.
            get { return BomDocument == null ? cellTitle : BomDocument.Title; }
            set { SetProperty(ref cellTitle, value); }
        }

        public string CellIcon
        {
            get { return cellIcon; }
            set { SetProperty(ref cellIcon, value); }
        }

        public string CellBgUrl
        {
            // Null when there is no document, no image list or an empty list; otherwise the first
            // image's FirstImageAvailable. It raises no change notification, so it reflects
            // BomDocument only when read.
            get { return BomDocument == null || BomDocument.Images == null || BomDocument.Images.Count <= 0 ?
                    null : BomDocument.Images[0].FirstImageAvailable;
            }
        }

        //*********************************************************
        //       COMMAND
        //*********************************************************
        public ICommand TappedCommand { get; protected set; }

        //*********************************************************
        //       SERVICES
        //*********************************************************

        public BomDoc BomDocument { get; set; }
        /// <summary>
        /// Only stored here; the home view model dispatches taps by list position instead.
        /// </summary>
        public int Index { get; set; }

    }
    
}
