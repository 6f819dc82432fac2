/*
 * Defines callback contracts through which adapters, value pickers and web view clients hand work
 * to outside code, plus an enum for button image position. The grid and list delegates answer the
 * count, item, id and view questions an Android adapter asks. The header delegate answers them per
 * section and per SKIndexPath, and the web client contracts relay page and error events.
 */
using Android.Graphics;
using Android.Net.Http;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace SymeNia
{
    public enum SKButtonImagePosition
    {
        SKButtonImagePositionLeft = 0,
        SKButtonImagePositionRight = 1,
    }

    public interface SKGridAdapterDelegate
    {
        int GetItemsCount(GridView gridView);
        Java.Lang.Object GetItem(GridView gridView, int position);
        long GetItemId(GridView gridView, int position);
        /// <summary>
        /// convertView follows the Android adapter convention: it is a previously built view to
        /// reuse, or null when none is available.
        /// </summary>
        View GetView(GridView gridView, int position, View convertView, ViewGroup parent);
    }

    public interface SKListAdapterDelegate
    {
        int GetItemsCount(ListView listView);
        Java.Lang.Object GetItem(ListView listView, int position);
        long GetItemId(ListView listView, int position);
        /// <summary>
        /// Only the list delegate reports a view type for each position; the grid delegate has no
        /// such member.
        /// </summary>
        int GetItemViewType(ListView listView, int position);
        View GetView(ListView listView, int position, View convertView, ViewGroup parent);
    }

    public interface SKListHeaderAdapterDelegate
    {
        /// <summary>
        /// Every call receives the SKListHeaderAdapter, which lets one delegate serve several
        /// adapters; headers are addressed by section number and items by SKIndexPath.
        /// </summary>
        long GetSectionId(SKListHeaderAdapter adapter, int section);
        long GetItemId(SKListHeaderAdapter adapter, SKIndexPath indexPath);
        int GetSectionsCount(SKListHeaderAdapter adapter);
        int GetCountInSection(SKListHeaderAdapter adapter, int section);
        View GetViewForHeader(SKListHeaderAdapter adapter, int section, View convertView, ViewGroup parent);
        View GetViewForItem(SKListHeaderAdapter adapter, SKIndexPath indexPath, View convertView, ViewGroup parent);
        void ItemSelected(SKListHeaderAdapter adapter, SKIndexPath indexPath);
    }

    public interface SKValuePickerAdapterDelegate
    {
        void valuePickerAdapterCustomizeTextView(SKValuePickerAdapter adapter, TextView textView, ViewGroup parent, bool isDropDown);
    }

    public interface SKValuePickerDelegate
    {
        void valuePickerItemSelected(SKValuePicker valuePicker, SKValuePickerItem element, int atIndex);
    }

    public interface SKWebChromeClientListener
    {
        void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback);
    }

    /// <summary>
    /// Extends SKWebViewClientListener, so an implementer must also supply its three page and error
    /// callbacks, five methods in all.
    /// </summary>
    public interface SKWebViewClientDelegate : SKWebViewClientListener
    {
        bool ShouldOverrideUrlLoading(WebView view, string url);
        void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error);
    }

    public interface SKWebViewClientListener
    {
        void OnPageStarted(WebView view, string url, Bitmap favicon);
        void OnPageFinished(WebView view, string url);
        void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl);
    }
}
