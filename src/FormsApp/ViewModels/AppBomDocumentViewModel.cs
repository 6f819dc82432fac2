/*
 * Holds the document received through OnParamReceived for the page to bind, and opens tapped links
 * through LinkCommand.
 */
using System;
using System.Windows.Input;
using FormsApp.Core.Command;
using com.braratro.lorvelor.Models;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// A CMS document (title, HTML body, images and links), handed over in the form's Document.
    /// </summary>
    public class AppBomDocumentViewModel : AppBaseViewModel
    {
        protected BomDoc document;
        public BomDoc Document
        {
            get { return document; }
            set { SetProperty(ref document, value); }
        }

        public ICommand LinkCommand { get; protected set; }

        public AppBomDocumentViewModel()
        {
            // Only a non-empty string parameter is opened; new Uri throws on text that is not an
            // absolute URI.
            LinkCommand = new Command(obj =>
            {
                if (!string.IsNullOrEmpty(obj as string))
                    Device.OpenUri(new Uri((string)obj));
            });
        }

        public override void OnParamReceived(object obj)
        {
            // Any other parameter type is ignored and leaves Document unchanged.
            if (obj is AppNavigatorForm)
            {
                Document = ((AppNavigatorForm)obj).Document;
            }
        }
    }
}
