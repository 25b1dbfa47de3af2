/*
 * Shows a short text message as a popup page that removes itself after two seconds. Callers use
 * the shared instance and call showToast, which sets the label text, pushes the popup without
 * animation and starts the timed removal.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace TelneNo.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Toast : PopupPage
    {
        private Boolean isDismissed;
        static Toast instance;

        public static Toast shared
        {
            get
            {
                // Created on first access and reused afterwards, so every showToast call through
                // shared pushes the same page.
                if (instance == null)
                {
                    instance = new Toast();
                }
                return instance;
            }
        }
        public Toast()
        {
            InitializeComponent();
        }

        private Toast (string strText) {
            InitializeComponent();
            labelText.Text = strText;
            this.isDismissed = false;
            dismissToast();
        }

        ///<summary>
        ///This method call when want to show Toast
        /// </summary>
        public void showToast (string str) {
            labelText.Text = str;
            this.isDismissed = false;
            // Not awaited, so the two-second timer starts right away, while the push is still
            // running.
            PopupNavigation.Instance.PushAsync(instance, false);
            dismissToast();
        }

        /// <summary>
        /// This nethod called to dismiss the Toast
        /// </summary>
        private async void dismissToast () {
            await Task.Delay(2000);
            // After the delay, the page is removed only if isDismissed is still false and the page
            // is still on the popup stack, so a toast that is already closed is not removed a
            // second time.
            if (isDismissed != true && PopupNavigation.Instance.PopupStack.Contains(this))
            {
                // Removes this toast, without animation, whatever popup came above it meanwhile.
                await PopupNavigation.Instance.RemovePageAsync(this, false);
            }
        }

        void Handle_BackgroundClicked(object sender, System.EventArgs e)
        {
        }
    }
}
