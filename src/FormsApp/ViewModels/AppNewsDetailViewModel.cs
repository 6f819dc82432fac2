/*
 * Receives a News item by navigation and exposes it as NewsDetail; the base class uses
 * MyBestObject to bookmark it.
 */
using com.braratro.lorvelor.Models;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// Detail of one news item, as handed over by the list; bookmarkable.
    /// </summary>
    public class AppNewsDetailViewModel : AppBaseViewModel
    {
        protected News newsDetail;
        public News NewsDetail
        {
            get { return newsDetail; }
            set
            {
                SetProperty(ref newsDetail, value);
                // IsBookmark depends on the current item, so bindings are told to re-read it on
                // every set.
                NotifyOfPropertyChange("IsBookmark");
            }
        }

        /// <summary>
        /// The base class bookmarks whatever this returns, here the current news item.
        /// </summary>
        protected override object MyBestObject()
        {
            return NewsDetail;
        }

        public override void OnParamReceived(object obj)
        {
            if (obj is News)
            {
                NewsDetail = (News)obj;
            }
        }
    }
}
