/*
 * Drives page navigation over a fixed main NavigationPage and a current one, which becomes the
 * detail NavigationPage of a MasterDetailPage once it is pushed or gone back to. Navigate creates
 * pages by reflection, reuses an existing page of the same type unless duplicates are allowed, and
 * pushes through DoPushPage, which tells the outgoing and incoming view models. Root pages get a
 * new NavigationTag that later pushes inherit, so a tagged group can be moved or trimmed as one.
 * Parameters pass through FormsNavigationParams by page type. Several operations queue their stack
 * changes onto the main thread.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Linq;
using System.Collections;
using System.Reflection;
using TaltaDex;

namespace DorviNor
{
    public class GarveVelNavigationService : INavigationService
    {

        /// <summary>
        /// Stack given at construction; it is never reassigned and is the fallback whenever a
        /// detail stack is left.
        /// </summary>
        protected NavigationPage MainNavigationPage;
        /// <summary>
        /// Stack that pushes, pops and CurrentPage use: either MainNavigationPage or the detail
        /// NavigationPage of a MasterDetailPage.
        /// </summary>
        protected NavigationPage CurrentNavigationPage;
        /// <summary>
        /// Navigation of the last page pushed modally; PopModalAsync pops from it.
        /// </summary>
        protected INavigation CurrentModalNavigation;

        protected SKLog logger;

        /// <summary>
        /// Last tag handed to a root page; it starts at 0 and Navigate pre-increments it, so tags
        /// begin at 1 and 0 means untagged.
        /// </summary>
        public int CurrentNavigationTag { get; protected set; }

        public GarveVelNavigationService(NavigationPage navigationPage)
        {
            this.MainNavigationPage = navigationPage;
            this.CurrentNavigationPage = navigationPage;
            this.logger = new SKLog(this);
        }

        protected void PrintNavigation(NavigationPage page,string tag)
        {
        }
        protected void PrintStack()
        {
        }
        protected void UnBindPage(Page p)
        {
        }

        /// <summary>
        /// Pages are removed directly, without a pop animation and without NotifyModels.
        /// </summary>
        protected void RemovePage(NavigationPage nav, Xamarin.Forms.Page p)
        {
            UnBindPage(p);
            if (nav == null)
                return;
            nav.Navigation.RemovePage(p);
        }

        /// <summary>
        /// Keeps the first two pages of the current stack.
        /// </summary>
        public void PopToRoot()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                logger.idebug("PopToRoot");
                PrintStack();
                // Index t walks from the top down to 2, so indexes 0 and 1 survive; for five
                // pages, indexes 4, 3 and 2 go. This works on the current stack, which may be a
                // detail stack.
                for (int t = CurrentNavigationPage.Navigation.NavigationStack.Count - 1; t > 1; t--)
                {
                    RemovePage(CurrentNavigationPage,CurrentNavigationPage.Navigation.NavigationStack[t]);
                }
                PrintStack();
            });


        }

        public void ClearBackStack(int numberOfSteps = -1)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                logger.idebug(String.Format("ClearBackStack: STEPS {0}", numberOfSteps));
                PrintStack();
                // With -1 the main stack is trimmed from the bottom until one page is left; the
                // later steps then do nothing, since no count is below -1.
                if (numberOfSteps == -1)
                {
                    while (MainNavigationPage.Navigation.NavigationStack.Count > 1)
                    {
                        if (MainNavigationPage.Navigation.NavigationStack[0] == MainNavigationPage.CurrentPage)
                        {
                            RemovePage(MainNavigationPage, MainNavigationPage.Navigation.NavigationStack[1]);
                        }
                        RemovePage(MainNavigationPage, MainNavigationPage.Navigation.NavigationStack[0]);
                    }
                }
                // When as many steps as the inner stack holds or more are requested (it keeps its top
                // page), the excess is counted against the main stack and navigation falls back to it.
                if (CurrentNavigationPage != MainNavigationPage && numberOfSteps >= CurrentNavigationPage.Navigation.NavigationStack.Count)
                {
                    numberOfSteps = numberOfSteps - CurrentNavigationPage.Navigation.NavigationStack.Count;
                    CurrentNavigationPage = MainNavigationPage;
                }
                // Each step removes the page just below the top, so the top stays and that many
                // pages under it go: A,B,C,D with 2 steps removes C, then B, leaving A,D.
                for (int t = 0; t < numberOfSteps; t++)
                {
                    RemovePage(CurrentNavigationPage, CurrentNavigationPage.Navigation.NavigationStack[CurrentNavigationPage.Navigation.NavigationStack.Count - 2]);
                }
                PrintStack();
         });
        }


        protected void RemovePagesFromStack(NavigationPage navPage, Type pageType)
        {
            // Each removal is followed by a recursive call and an immediate return, so the loop
            // never keeps going over the stack it just changed; the calls end when no page except
            // the top has exactly this type.
            foreach (Page p in navPage.Navigation.NavigationStack)
            {
                if (p != navPage.CurrentPage && p.GetType() == pageType)
                {
                    this.RemovePage(navPage, p);
                    this.RemovePagesFromStack(navPage, pageType);
                    return;
                }
            } 
        }
        /// <summary>
        /// Only the exact type matches, so subclasses of pageType stay; the main stack is cleaned
        /// first, then the current one if it differs.
        /// </summary>
        public void RemovePagesFromStack(Type pageType)
        {
            this.RemovePagesFromStack(this.MainNavigationPage, pageType);
            if (this.CurrentNavigationPage != this.MainNavigationPage)
            {
                this.RemovePagesFromStack(this.CurrentNavigationPage, pageType);
            }
        }

        protected bool PageCanGoBack(Page page)
        {
            // A page without an SKPageViewModel can always be left; otherwise its model's CanClose
            // decides.
            SKPageViewModel model = page.BindingContext as SKPageViewModel;
            return (model == null || model.CanClose());
        }
        public bool CanGoBack {
            get
            {
                // A detail stack holding more than its root decides alone; otherwise the main
                // stack is checked, and a single page there gives false.
                if (CurrentNavigationPage != MainNavigationPage)
                {
                    if (CurrentNavigationPage.Navigation.NavigationStack.Count > 1)
                    {
                        return PageCanGoBack(CurrentNavigationPage.CurrentPage);
                    }
                }
                if (MainNavigationPage.Navigation.NavigationStack.Count > 1)
                {
                    return PageCanGoBack(MainNavigationPage.CurrentPage);
                }
                return false;
            }
        }
        public bool CanGoForward {
            get
            {
                return false;
            }
        }
        public Type CurrentSourcePageType {
            get
            {
                return CurrentNavigationPage.CurrentPage.GetType();
            }
        }
        /// <summary>
        /// Forward navigation is not kept: each read returns a new empty list.
        /// </summary>
        public IList<Object> ForwardStack {
            get
            {
                return new List<Object>();
            }
        }

        public object CurrentPage {
            get
            {
                return CurrentNavigationPage.CurrentPage;
            }
        }
        public void GoBack()
        {
            // CanGoBack is checked on the calling thread; the pop itself is queued to the main
            // thread.
            if (this.CanGoBack)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.DoGoBack();
                });
            }
        }

        public bool IsBusy { get; protected set; }
        /// <summary>
        /// When false, Navigate first looks for an existing page of the requested type and jumps to
        /// it rather than creating one.
        /// </summary>
        public bool AllowDuplicatesInNavigation { get; set; }

        /// <summary>
        /// The outgoing page is captured before the pop so both sides can be notified afterwards.
        /// Going back onto a side-menu page makes its detail navigation current again. A detail
        /// stack with only its root leaves the back step to the main stack, as CanGoBack does.
        /// </summary>
        protected async void DoGoBack()
        {
            logger.idebug("GOING BACK");
            this.PrintStack();
            if (CurrentNavigationPage != MainNavigationPage && CurrentNavigationPage.Navigation.NavigationStack.Count <= 1)
                CurrentNavigationPage = MainNavigationPage;
            Page outgoingPage = CurrentNavigationPage.CurrentPage;

            // The page is unbound before PopAsync, and IsBusy is true only while the pop is
            // awaited. Being async void, this method cannot be awaited, so code after a call to it
            // may run before the pop ends.
            this.UnBindPage(this.CurrentNavigationPage.CurrentPage);
            this.IsBusy = true;
            await this.CurrentNavigationPage.PopAsync();
            Page page = CurrentNavigationPage.CurrentPage;
            // The new top is the incoming page; the outgoing models are deactivated with close set
            // to true before it is activated.
            NotifyModels(page,outgoingPage,true);
            if (CurrentNavigationPage == MainNavigationPage && page is MasterDetailPage)
            {
                Page detail = ((MasterDetailPage)page).Detail;
                if (detail is NavigationPage)
                    CurrentNavigationPage = ((NavigationPage)detail);
            }
            this.IsBusy = false;
            this.PrintStack();

        }
        public void GoForward()
        {
        }
        public bool Navigate(Type sourcePageType)
        {
            return this.Navigate(sourcePageType, null);
        }
        /// <summary>
        /// Deactivation runs before activation. For a MasterDetailPage each side reaches the page's
        /// own model, the master's and the detail's; when the detail is a NavigationPage, both its
        /// model and its current page's model are called.
        /// </summary>
        protected void NotifyModels(Page ingoingPage, Page outgoingPage, bool close, bool preserveCustomer = true)
        {
          if (outgoingPage != null)
            {
                (outgoingPage.BindingContext as SKPageViewModel)?.OnDeactivate(close);

                if (outgoingPage is MasterDetailPage)
                {
                    MasterDetailPage mp = (MasterDetailPage)outgoingPage;
                    (mp.Master.BindingContext as SKPageViewModel)?.OnDeactivate(close);

                    Page detail = mp.Detail;
                    if (detail is NavigationPage)
                    {
                        (detail.BindingContext as SKPageViewModel)?.OnDeactivate(close);
                        detail = ((NavigationPage)detail).CurrentPage;
                    }
                    (detail.BindingContext as SKPageViewModel)?.OnDeactivate(close);
                }
            }
            if (ingoingPage != null)
            {
                (ingoingPage.BindingContext as SKPageViewModel)?.OnActivate();
                if (ingoingPage is MasterDetailPage)
                {
                    MasterDetailPage mp = (MasterDetailPage)ingoingPage;
                    (mp.Master.BindingContext as SKPageViewModel)?.OnActivate();

                    Page detail = mp.Detail;
                    if (detail is NavigationPage)
                    {
                        (detail.BindingContext as SKPageViewModel)?.OnActivate();
                        detail = ((NavigationPage)detail).CurrentPage;
                    }
                    (detail.BindingContext as SKPageViewModel)?.OnActivate();
                }
            }

        }

        /// <summary>
        /// Brings a tagged group to the top while keeping its order: all group pages are removed,
        /// the last one is pushed, then the others are inserted below it. Example: A,x1,B,x2 with
        /// tag x gives A,B,x1,x2. The pages go back onto the stack they came from, which becomes
        /// current.
        /// </summary>
        protected async void MoveOnTopAllPagesWithTag(NavigationPage navigation, int navigationTag)
        {
            List<SKContentPageBase> pagesToMove = new List<SKContentPageBase>();
            foreach (Page p in navigation.Navigation.NavigationStack)
            {
                if ((p is SKContentPageBase) && ((SKContentPageBase)p).NavigationTag == navigationTag) {
                    pagesToMove.Add((SKContentPageBase)p);
                }
            }
            if (pagesToMove.Count == 0)
                return;

            foreach (SKContentPageBase p in pagesToMove)
            {
                navigation.Navigation.RemovePage(p);
            }
            SKContentPageBase lastPage = pagesToMove.Last();
            this.CurrentNavigationPage = navigation;
            // DoPushPage notifies the view models and keeps the page's tag, since it is above 0;
            // the insertions below run only after the push completes, while the caller has already
            // returned.
            await this.DoPushPage(lastPage,true);
            pagesToMove.Remove(lastPage);
            foreach (SKContentPageBase p in pagesToMove)
            {
                navigation.Navigation.InsertPageBefore(p, lastPage);
            }
        }

        protected bool JumpToPageInStack(NavigationPage navigation, Type sourcePageType,bool root)
        {
            int count = 0;
            // count holds the index, from the bottom, of the page being examined.
            foreach (Page p in navigation.Navigation.NavigationStack)
            {
                if (p.GetType().Equals(sourcePageType))
                {
                    if (p is SKContentPageBase && ((SKContentPageBase)p).NavigationTag > 0)
                    {
                        // For a root request, a tagged page that didn't start its group is
                        // skipped, so the search goes on to a later page of this type.
                        if ((!((SKContentPageBase)p).IsRootNavigationPage) && root)
                        { count++; continue; }
                        // If the current top already belongs to this page's group, nothing moves.
                        if (((navigation.CurrentPage is SKContentPageBase
                            && ((SKContentPageBase)p).NavigationTag == ((SKContentPageBase)navigation.CurrentPage).NavigationTag)))
                            return true;
                        MoveOnTopAllPagesWithTag(navigation, ((SKContentPageBase)p).NavigationTag);
                        return true;
                    }
                    else
                    {
                        // pagesToRemove counts the pages above the match. For A,B,C,D with B at
                        // index 1 it is 2: the loop removes C, and DoGoBack pops D, so the models
                        // of D and B are notified. A match at the top gives 0 and changes nothing.
                        int pagesToRemove = navigation.Navigation.NavigationStack.Count - count - 1; //don't remove the ones we need
                        if (pagesToRemove > 0){
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                logger.idebug("Jumping to page: " + sourcePageType.ToString());
                                this.PrintStack();
                                for (int t = 1; t < pagesToRemove; t++)
                                {
                                    this.RemovePage(navigation, navigation.Navigation.NavigationStack[navigation.Navigation.NavigationStack.Count - 2]);
                                }
                                this.DoGoBack();
                            });
                        }
                        // True is returned before the queued removals run.
                        return true;

                    }
                }
                count++;
            }
            return false;
        }

        protected async Task DoPushPage(Page page,bool preserveCustomer=true)
        {
            SKPageViewModel pvm = page.BindingContext as SKPageViewModel;
            // A view model can force the push onto the main stack, leaving any detail stack.
            if(pvm != null && pvm.NeedsTobePresentedOnMainNavigation())
            {
                this.CurrentNavigationPage = this.MainNavigationPage;
            }
            Page outgoingPage = CurrentNavigationPage.CurrentPage;
            // An untagged content page pushed over a content page takes that page's tag and joins
            // its group.
            if (outgoingPage != null && page is SKContentPageBase && outgoingPage is SKContentPageBase && ((SKContentPageBase)page).NavigationTag <=0)
            {
                ((SKContentPageBase)page).NavigationTag = ((SKContentPageBase)outgoingPage).NavigationTag;
            }

  
            // A failed push is logged and swallowed: no model is notified and the caller sees no
            // error.
            try
            {
                await this.CurrentNavigationPage.PushAsync(page);
            }
            catch (Exception ex)
            {
                logger.ilog(ex);
                return;
            }
            
            // After a MasterDetailPage is pushed, its detail NavigationPage becomes current, so
            // later pushes land inside it.
            if (page is MasterDetailPage)
            {
                Page detail = ((MasterDetailPage)page).Detail;
                if (detail is NavigationPage)
                    CurrentNavigationPage = ((NavigationPage)detail);
            }
            this.NotifyModels(page,outgoingPage,false,preserveCustomer);
            this.logger.idebug("Pushed page: " + page.ToString());
            this.PrintStack();
        }
        public bool Navigate(Type sourcePageType, object parameter,bool root)
        {
            try
            {
                // The main stack is searched first; a hit there makes it current.
                if (!AllowDuplicatesInNavigation) {
                    if (JumpToPageInStack(MainNavigationPage, sourcePageType, root))
                    {
                        this.CurrentNavigationPage = MainNavigationPage;
                        return true;
                    }
                    if (MainNavigationPage != CurrentNavigationPage)
                    {
                        if (JumpToPageInStack(CurrentNavigationPage, sourcePageType, root))
                            return true;
                    }
                }
                // Stored before the page exists so that OnBindingContextChanged in
                // SKContentPageBase can take it.
                if (parameter != null)
                {
                    FormsNavigationParams.SetParameter(parameter, sourcePageType);
                }
                // The type needs a public parameterless constructor and must be a Page; any
                // exception here is logged and gives false.
                Page page = (Page)Activator.CreateInstance(sourcePageType);
                // Root pages get a fresh tag and start a new group: the first root page moves
                // CurrentNavigationTag from 0 to 1.
                if (page is SKContentPageBase && root)
                {
                    ((SKContentPageBase)page).NavigationTag = ++this.CurrentNavigationTag;
                    ((SKContentPageBase)page).IsRootNavigationPage = true;
                }

                // On an empty stack the push runs at once and blocks the calling thread; otherwise
                // it is queued to the main thread and not awaited, so true comes back before the
                // page appears.
                if (this.CurrentNavigationPage.Navigation.NavigationStack.Count == 0)
                {
                    this.DoPushPage(page, false).Wait();
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DoPushPage(page, false);
                    });
                }
            }
            catch (Exception ex)
            {
                logger.ilog(ex);
                return false;
            }

            return true;
        }

        public bool ResumeState()
        {
            return true;
        }
        public bool SuspendState()
        {
            return true;
        }

        public bool Navigate<T>(object parameter = null)
        {
            return Navigate(typeof(T), parameter);
        }
        public bool NavigateToViewModel(Type viewModelType, object parameter = null, bool root= false)
        {
            // The view model type needs a public parameterless GetPageType; for a static method
            // the service passed as target is ignored. A null or non-Type result gives false.
            Type sourcePageType = viewModelType.GetRuntimeMethod("GetPageType",new Type[] { }).Invoke(this,null) as Type;
            return sourcePageType!= null ? Navigate(sourcePageType, parameter, root) : false;
        }
        public bool NavigateToViewModel<T>(object parameter = null)
        {
            return NavigateToViewModel(typeof(T), parameter);
        }
        public bool NavigateToViewModelRoot<T>(object parameter = null)
        {
            return NavigateToViewModel(typeof(T), parameter,true);
        }
        public bool ChangeMenuStatus(bool open)
        {
            // Only a MasterDetailPage at the top of the main stack has a menu to open or close;
            // otherwise false.
            MasterDetailPage masterDetailPage = MainNavigationPage.CurrentPage as MasterDetailPage;
            if (masterDetailPage != null)
            {
                masterDetailPage.IsPresented = open;
                return true;
            }
            return false;
        }

        public bool Navigate(System.Type sourcePageType, object parameter) {
            return Navigate(sourcePageType, parameter,false);
        }

        public bool NavigateToViewModel(System.Type viewModelType, object parameter = null) {
            return NavigateToViewModel(viewModelType, parameter,false);
        }

        public bool NavigateToControllerAtIndex(int index) {


            if (CurrentPage is SKContentPageBase)
            {
                    int navigationTag = ((SKContentPageBase)CurrentPage).NavigationTag;
                    if (navigationTag > 0)
                    {
                        // index counts the current page's group from 1 and keeps that many pages.
                        // For A,g1,g2,g3 with index 1, count is 1 and stepsback is 2: the loop
                        // removes g2 and DoGoBack pops g3, leaving A,g1.
                        int count = 0;
                        foreach (Page p in CurrentNavigationPage.Navigation.NavigationStack)
                        {
                            if (p is SKContentPageBase && ((SKContentPageBase)p).NavigationTag == navigationTag) {
                                int stepsback = CurrentNavigationPage.Navigation.NavigationStack.Count - count-index;
                                for (int t=1;t < stepsback; t++)
                                {
                                    this.RemovePage(CurrentNavigationPage, CurrentNavigationPage.Navigation.NavigationStack[CurrentNavigationPage.Navigation.NavigationStack.Count - 2]);
                                }
                                this.DoGoBack();
                                return true;

                            }
                            count++;
                        }
                    }
            }
            
            
            // True is also returned when the current page is untagged or not a content page, and
            // nothing moved.
            return true;
        }
        public bool NavigateModal(Type sourcePageType)
        {
            return this.NavigateModal(sourcePageType, null);
        }
        public bool NavigateModal<T>(object parameter = null)
        {
            return this.NavigateModal(typeof(T), parameter);
        }
        public bool NavigateModal(Type sourcePageType, object parameter)
        {
            return NavigateModal(sourcePageType, parameter, false);
        }
        public bool NavigateModal(Type sourcePageType, object parameter, bool root)
        {
            try
            {
                if (parameter != null)
                {
                    FormsNavigationParams.SetParameter(parameter, sourcePageType);
                }


                Page page = (Page)Activator.CreateInstance(sourcePageType);
                // Modal pages are marked as roots but get no tag.
                if (page is SKContentPageBase) {
                    ((SKContentPageBase)page).IsModalPage= true;
                    ((SKContentPageBase)page).IsRootNavigationPage = true;
                }
                // The pushed page's own Navigation is kept for PopModalAsync; the push is neither
                // awaited nor queued to the main thread.
                this.CurrentModalNavigation = page.Navigation;
                this.CurrentNavigationPage.Navigation.PushModalAsync(page);
            }
            catch (Exception ex)
            {
                logger.ilog(ex);
                return false;
            }

            return true;
        }
 

        public bool PopModalAsync()
        {
            if (this.CurrentModalNavigation != null && (this.CurrentModalNavigation.ModalStack.Count > 0))
            {
                // OnPopModal subscribers hear of the pop before it starts; the pop is not awaited,
                // so true only means one was requested.
                Xamarin.Forms.MessagingCenter.Send(this, "OnPopModal");
                this.CurrentModalNavigation.PopModalAsync();
                return true;
            }
            return false;
        }
    }

    public class FormsNavigationParams
    {
        /// <summary>
        /// Holds one pending parameter per page type, shared by every service through this static
        /// field.
        /// </summary>
        protected static Dictionary<Type, Object> parameters = new Dictionary<Type, object>();

        public static void SetParameter(object param, Type pageType)
        {
            // A newer parameter replaces one that was never taken.
            if (parameters.ContainsKey(pageType))
            {
                parameters.Remove(pageType);
            }
            parameters.Add(pageType, param);
        }

        public static object GetParameter(Type pageType)
        {
            // Taking a parameter removes it, so a second read for the same type gives null.
            if (parameters.ContainsKey(pageType))
            {
                object o = parameters[pageType];
                parameters.Remove(pageType);
                return o;
            }
            return null;

        }

    }
}
