/*
 * Base view model: Translate exposes SKLocalization as a read-only dictionary, IsBusy drives a
 * shared progress HUD, and the helpers hand work to DeviceHelper. TranslateDictionary remembers
 * the last language code it saw, so UpdateTranslations raises a change for Translate only after
 * the language switched.
 */
using System;
using System.Collections.Generic;
using TaltaDex;
using System.Dynamic;
using Plugin.Connectivity;

namespace DorviNor
{
    public class TranslateDictionary : IDictionary<string, string>
    {
        /// <summary>
        /// Captured when the dictionary is created, which is when the view model is built.
        /// </summary>
        protected string lastCulture = SKLocalization.Instance.currentLanguageCode;
        public TranslateDictionary() { }

        public bool Changed
        {
            get
            {
                // Reading has a side effect: it stores the current code, so after a language
                // switch the first read gives true and the next gives false.
                var b= (!lastCulture.Equals(SKLocalization.Instance.currentLanguageCode));
                lastCulture = SKLocalization.Instance.currentLanguageCode;
                return b;
            }
        }

        public string this[string key] { 
            get
            {
                // Every key goes to localizedString through TryGetValue, which always reports
                // success; the setter discards the value.
                string ret="";
                this.TryGetValue(key, out ret);
                return ret;
            } 
            set
            {
            }
        }
        /// <summary>
        /// Enumeration, counts and writes are empty stubs; only lookups and ContainsKey reach the
        /// localization.
        /// </summary>
        public ICollection<string> Keys => new List<string>();
        public ICollection<string> Values => new List<string>();
        public int Count => 0;
        public bool IsReadOnly => true;
        public void Add(string key, string value) { }
        public void Add(KeyValuePair<string, string> item) { }
        public void Clear() { }
        public bool Contains(KeyValuePair<string, string> item)
        {
            return ContainsKey(item.Key);
        }
        public bool ContainsKey(string key)
        {
            // A key counts as present when its localized text, with an empty fallback, is not
            // empty.
            return !string.IsNullOrEmpty(SKLocalization.Instance.localizedString(key, ""));
        }
        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) { }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return (new List<KeyValuePair<string, string>>()).GetEnumerator();
        }
        public bool Remove(string key) { return false; }
        public bool Remove(KeyValuePair<string, string> item) { return false; }
        public bool TryGetValue(string key, out string value)
        {
            value = SKLocalization.Instance.localizedString(key);
            return true;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    public abstract class SKViewModelBase : ObservableObject
    {
        public TranslateDictionary Translate { get; } = new TranslateDictionary();
        protected SKLog log;
        protected SKViewModelBase()
        {
            log = new SKLog(this);
        }

        protected bool IsNetworkAvailable 
        {
            get
            {
                // Reads the connectivity plugin's current state on every access.
                return CrossConnectivity.Current.IsConnected;
            }
        }

        protected void Defer(Action callback)
        {
            DeviceHelper.Defer(callback);
        }

        protected void Defer(int delay, Action callback, bool executeOnMainThread = false)
        {
            DeviceHelper.Defer(delay, callback, executeOnMainThread);
        }

        protected void ExecuteOnMainThread(Action action)
        {
            DeviceHelper.ExecuteOnMainThread(action);
        }

        private bool isBusy = false;
        public virtual bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // The HUD call is queued to the main thread and reads the field when it runs, so a
                // quick true then false both end with the latest state.
                SetProperty(ref isBusy, value);
                ExecuteOnMainThread(() =>
                {
                    if (isBusy)
                    {
                        TaltaDex.UI.SKProgressHud.SharedInstance.Show(true);
                    }
                    else
                    {
                        TaltaDex.UI.SKProgressHud.SharedInstance.Hide(true);
                    }
                });
            }
        }


        protected string toastMessage = null;
        public string ToastMessage
        {
            get
            {
                return toastMessage;
            }
            private set
            {
                this.SetProperty(ref toastMessage, value);
                if (!string.IsNullOrEmpty(toastMessage))
                {
                    ExecuteOnMainThread(() =>
                    {
                    });
                }
            }
        }
        private string title = string.Empty;
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                this.SetProperty(ref title, value);
            }

        }

        /// <summary>
        /// Called from SKPageViewModel.OnActivate; Changed is read once per call, so its stored
        /// code moves on only here.
        /// </summary>
        public virtual void UpdateTranslations()
        {
            if (Translate.Changed)
            {
                this.OnTranslationChanged();
                this.NotifyOfPropertyChange<TranslateDictionary>(
                    () => this.Translate);
            }
        }

        /// <summary>
        /// Hooks for subclasses: OnTranslationChanged runs before the Translate change is raised,
        /// and OnParamReceived gets non-null navigation parameters from SKContentPageBase.
        /// </summary>
        public virtual void OnTranslationChanged() { }
        public virtual void OnParamReceived(object obj) { }

        public override void Dispose()
        {
            // Base disposal runs before the log line.
            base.Dispose();
            log.idebug("Disposing: " + ToString());
        }
    }
}
