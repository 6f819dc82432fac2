/*
 * Drives the home screen: it builds six menu cells from the home category's documents and routes
 * taps on them, along with the info and user buttons, to the matching pages through the shared
 * navigation service. A tap's meaning comes from the cell's position in MenuItems, so the order of
 * the Add calls must match the switch cases. Entries backed by a single document go through
 * OpenDocument, which fetches from the API, caches on success and falls back to the cache on
 * failure before it navigates or shows an alert. A session check decides between the login page
 * and the user-only pages.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using com.braratro.lorvelor;
using System.Windows.Input;
using Xamarin.Forms;
using FormsApp.Pages;

namespace FormsApp.ViewModels
{
    public class AppHomeViewModel : AppBaseViewModel
    {
        protected bool needsLogin;

        //*********************************************************
        //         COMMAND
        //*********************************************************

        public ICommand InfoCommand { get; protected set; }
        /// <summary>
        /// With a valid session, opens the registration page and passes it the current user;
        /// without one, opens the access page.
        /// </summary>
        public ICommand UserCommand { get; protected set; }
        public ICommand MenuCellTappedCommand { get; protected set; }

        public AppHomeViewModel()
        {
            InfoCommand = new Command(obj =>
            {
                OpenDocument(Global.DocumentInfoId);
            });

            UserCommand = new Command(obj =>
            {
                if (appI.IsSessionValid())
                    AppSingleton.Instance.NavigationService.Navigate<AppUserRegistrationPage>(appI.LorvelorUser);
                else
                    AppSingleton.Instance.NavigationService.Navigate<AppUserAccessPage>();
            });

            // Dispatch uses IndexOf on MenuItems, not the cell's Index, which is 0 for every cell,
            // so reordering the Add calls below changes what each tap does. A parameter that is
            // not a menu cell is ignored.
            MenuCellTappedCommand = new Command(obj =>
            {
                if (obj is AppMenuCellViewModel)
                {
                    AppMenuCellViewModel cell = obj as AppMenuCellViewModel;
                    int idx = MenuItems.IndexOf(cell);

                    switch (idx)
                    {
                        //Training
                        case 0:
                            AppSingleton.Instance.NavigationService.Navigate<AppRoadmapPage>(new AppNavigatorForm(AppRoadmapViewModel.RoadmapSearchBy.FOOT));
                            break;

                        //Bike
                        case 1:
                            AppSingleton.Instance.NavigationService.Navigate<AppRoadmapPage>(new AppNavigatorForm(AppRoadmapViewModel.RoadmapSearchBy.BIKE));
                            break;

                        //Trails
                        case 2:
                            // Unlike the Nature entry, the Regions page also receives the whole
                            // menu list along with the tapped cell's document.
                            AppNavigatorForm formRegions = new AppNavigatorForm()
                            {
                                MenuItems = MenuItems,
                                Document = cell.BomDocument,
                            };
                            AppSingleton.Instance.NavigationService.Navigate<AppRegionsPage>(formRegions);
                            break;

                        //Nature
                        case 3:
                            AppNavigatorForm formPoiCategory = new AppNavigatorForm()
                            {
                                Document = cell.BomDocument,
                            };
                            AppSingleton.Instance.NavigationService.Navigate<AppPoiCategoriesPage>(formPoiCategory);
                            break;

                        //BestApp
                        case 4:
                            OpenDocument(Global.DocumentProjectId);
                            break;

                        //MyBest
                        case 5:
                            // MyBest needs a session; without one the user goes to the access page
                            // instead.
                            if (appI.IsSessionValid())
                            {
                                AppNavigatorForm formBest = new AppNavigatorForm()
                                {
                                    MenuItems = MenuItems,
                                    Document = cell.BomDocument,
                                };
                                AppSingleton.Instance.NavigationService.Navigate<AppMyBestPage>(formBest);
                            }
                            else
                                AppSingleton.Instance.NavigationService.Navigate<AppUserAccessPage>();
                            break;

                        // A cell missing from MenuItems gives -1 and does nothing, as does any
                        // index above 5.
                        default: break;
                    }
                }
            });

            // CategoryHome must already be set and hold at least six documents, or construction
            // fails on the indexing below.
            IList<BomDoc> BomDocList = AppSingleton.Instance.CategoryHome.Documents;
            MenuItems = new List<AppMenuCellViewModel>();
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/trekking_light.png", BomDocList[0], MenuCellTappedCommand, 0));
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/bike_light.png", BomDocList[1], MenuCellTappedCommand, 0));
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/trails_light.png", BomDocList[2], MenuCellTappedCommand, 0));
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/nature_light.png", BomDocList[3], MenuCellTappedCommand, 0));
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/best_app_light.png", BomDocList[4], MenuCellTappedCommand, 0));
            MenuItems.Add(new AppMenuCellViewModel(string.Empty, "Images/bookmark_light.png", BomDocList[5], MenuCellTappedCommand, 0));
        }

        //*********************************************************
        //         BINDING
        //*********************************************************
        public bool IsUserLogged
        {
            get { return appI.IsSessionValid(); }
        }

        public bool NeedsLogin
        {
            get { return needsLogin; }
            set { SetProperty(ref needsLogin, value); }
        }

        public List<AppMenuCellViewModel> MenuItems { get; set; }

        /// <summary>
        /// The session can change while other pages are on top, so IsUserLogged is raised again
        /// each time this page becomes active.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            NotifyOfPropertyChange("IsUserLogged");
        }

        public async void OpenDocument(int docId)
        {
            IsBusy = true;
            DocResponse response = null;
            try
            {
                response = await new Doc(appI.apiClient).GetAsync(appI.lc, docId);
                // An error message in the response is turned into an exception, so API errors and
                // thrown failures share the cache fallback below.
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(response, typeof(Doc), AppSingleton.Instance.lc, docId);
            }
            catch (Exception e)
            {
                log.ilog(e);
                // The cache key of the Doc type, lc and docId matches the save above. A miss
                // becomes an error response carrying the exception message, so the alert branch
                // always has text.
                response = AppSingleton.Instance.GetCachedApiResponse<DocResponse>(typeof(Doc), AppSingleton.Instance.lc, docId);
                if (response == null)
                    response = new DocResponse() { ErrorMessage = e.Message };
            }
            if (response != null && string.IsNullOrEmpty(response.ErrorMessage))
            {
                AppNavigatorForm form = new AppNavigatorForm()
                {
                    Document = response.ResponseData,
                };
                AppSingleton.Instance.NavigationService.Navigate<AppBomDocumentPage>(form);
            }
            else
            {
                // The alert is not awaited, so IsBusy clears while it is still on screen.
                ShowErrorAlert(response?.ErrorMessage);
            }
            IsBusy = false;
        }

    }
}
