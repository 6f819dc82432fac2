/*
 * View model for the map screen: it exposes a NeedsLogin flag that notifies bindings and, on each
 * activation, runs UpdateMainInfos, which sets IsBusy and then clears it right away.
 */
using System.Net.Http;
using com.braratro.lorvelor.Models;
using com.braratro.lorvelor;

namespace FormsApp.ViewModels
{
    public class MapViewModel : AppBaseViewModel
    {
        protected bool needsLogin;

        public MapViewModel()
        {
        }

        //*********************************************************
        //         BINDING
        //*********************************************************

        public bool NeedsLogin
        {
            get { return needsLogin; }
            set { SetProperty(ref needsLogin, value); }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            UpdateMainInfos();
        }

        protected async void UpdateMainInfos()
        {
            IsBusy = true;
            IsBusy = false;
        }
    }
}
