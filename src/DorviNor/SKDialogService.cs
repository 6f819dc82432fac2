using System;
using System.Threading.Tasks;
using TaltaDex;
using TaltaDex.TaltaDex.interfaces;
using Xamarin.Forms;

namespace DorviNor
{
    /// <summary>
    /// Dialogs as Forms alerts of the current main page, shown on the main thread. One or two
    /// buttons give an alert (the first is the cancel button), more give an action sheet.
    /// </summary>
    public class SKDialogService : ISKDialogService
    {
        public Task<DialogResult> ShowDialog(string title, string message, params string[] buttons)
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                Page page = Application.Current.MainPage;
                int index = 0;
                if (buttons.Length > 2)
                    index = Array.IndexOf(buttons, await page.DisplayActionSheet(title + "\n" + message, null, null, buttons));
                else if (buttons.Length == 2)
                    index = await page.DisplayAlert(title, message, buttons[1], buttons[0]) ? 1 : 0;
                else
                    await page.DisplayAlert(title, message, buttons[0]);
                return new DialogResult { ButtonIndex = index, ButtonText = index >= 0 ? buttons[index] : null };
            });
        }

        /// <summary>
        /// A Forms alert cannot be closed from code, so the user dismisses it.
        /// </summary>
        public void ShowInfo(string message, TimeSpan? dismissTimer = null)
        {
            ShowDialog(SKLocalization.Instance.localizedString("alert.info"), message, SKLocalization.Instance.localizedString("alert.close"));
        }
    }
}
