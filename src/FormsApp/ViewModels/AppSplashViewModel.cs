/*
 * Loads the data the app needs before the home page, on each activation: first the category list,
 * then the home, region and my-best categories, each stored on AppSingleton. The steps run in
 * order, and each one runs only if no earlier step left an error message. Every fetch falls back
 * to the cached response when the API call fails. If an error remains, an error alert is shown
 * and, once it closes, the whole sequence starts again; otherwise the app navigates to the home
 * page, whose view model reads CategoryHome.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;

namespace FormsApp.ViewModels
{
    public class AppSplashViewModel : AppBaseViewModel
    {
        public AppSplashViewModel()
        {

        }

        public override void OnActivate()
        {
            base.OnActivate();
            UpdateMainInfos();
        }

        /// <summary>
        /// Does not throw for request or API failures. It returns the fresh response, which it also
        /// saves to the cache; failing that, the cached one; failing that, a new response carrying
        /// the exception message. Callers need only check ErrorMessage.
        /// </summary>
        protected async Task<CategoryResponse> GetCategoryResponse(int categoryId)
        {
            try
            {
                CategoryResponse response = await new CategoryOperations(AppSingleton.Instance.apiClient).Get1Async(AppSingleton.Instance.lc, categoryId);
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(response, typeof(CategoryOperations), AppSingleton.Instance.lc, categoryId);
                return response;
            }
            catch (Exception e)
            {
                CategoryResponse response = AppSingleton.Instance.GetCachedApiResponse<CategoryResponse>(typeof(CategoryOperations), AppSingleton.Instance.lc, categoryId);
                if (response == null)
                    response = new CategoryResponse() { ErrorMessage = e.Message };
                return response;
            }
        }

        protected async void UpdateMainInfos()
        {
            IsBusy = true;
            string errorMessage = null;
            //aggiorno lista categorie
            try
            {
                CategoryListResponse response = await new CategoryOperations(AppSingleton.Instance.apiClient).GetAsync(AppSingleton.Instance.lc);
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                AppSingleton.Instance.Categories = response.ResponseData;
                AppSingleton.Instance.SaveApiResponse<CategoryListResponse>(response, typeof(CategoryOperations), AppSingleton.Instance.lc);
            }
            catch (Exception e)
            {
                // The cache is only written after the error check passes, so a cached list
                // normally has an empty ErrorMessage and the chain continues. Without a cached
                // list, the exception message stops the later steps.
                CategoryListResponse response = AppSingleton.Instance.GetCachedApiResponse<CategoryListResponse>(typeof(CategoryOperations), AppSingleton.Instance.lc);
                if (response != null)
                {
                    AppSingleton.Instance.Categories = response.ResponseData;
                    errorMessage = response.ErrorMessage;
                }
                else
                    errorMessage = e.Message;
            }

            //aggiorno categoria per home
            if (string.IsNullOrEmpty(errorMessage))
            {
                // The category is assigned even when the response has an error; the error message
                // then stops the later steps.
                CategoryResponse response = await GetCategoryResponse(Global.CategoryHomeMenuId);
                AppSingleton.Instance.CategoryHome = response.ResponseData;
                errorMessage = response.ErrorMessage;
            }

            //aggiorno categoria per Regioni
            if (string.IsNullOrEmpty(errorMessage))
            {
                CategoryResponse response = await GetCategoryResponse(Global.CategoryRegionMenuId);
                AppSingleton.Instance.CategoryRegion = response.ResponseData;
                errorMessage = response.ErrorMessage;
            }

            //aggiorno categoria per my best
            if (string.IsNullOrEmpty(errorMessage))
            {
                CategoryResponse response = await GetCategoryResponse(Global.CategoryMyBestId);
                AppSingleton.Instance.CategoryMyBest = response.ResponseData;
                errorMessage = response.ErrorMessage;
            }

            IsBusy = false;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                //notifica di fallito aggiornamento
                await ShowErrorAlert(Translate["update_failed"], Translate["Retry"]);
                // The retry starts again from the category list, not from the failed step, and it
                // repeats after each failure until every step succeeds.
                UpdateMainInfos();
                return;
            }

            //tutti gli aggiornamenti sono stati OK
            AppSingleton.Instance.NavigationService.Navigate<Pages.AppHomePage>(null);

        }
    }
}
