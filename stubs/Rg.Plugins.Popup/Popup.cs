// Stand-in for the Rg.Plugins.Popup library (popup pages shown over the app), which no registry
// here serves. Only the members the app calls. The phone shows PopupNavigation's stack below the
// page; nothing is animated.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions { Center }

    /// <summary>Holds what the XAML sets; the phone draws no animation.</summary>
    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public event EventHandler BackgroundClicked;

        public ScaleAnimation Animation { get; set; }

        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        static readonly PopupNavigation instance = new PopupNavigation();
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static PopupNavigation Instance => instance;

        /// <summary>The popups shown, bottom first.</summary>
        public IReadOnlyList<PopupPage> PopupStack => stack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // A page already shown stays where it is, once.
            if (!stack.Contains(page))
            {
                stack.Add(page);
                page.SendAppearing();
            }
            return Task.CompletedTask;
        }

        /// <summary>Removes this popup from wherever it is on the stack.</summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page))
            {
                throw new InvalidOperationException("The popup is not shown");
            }
            page.SendDisappearing();
            return Task.CompletedTask;
        }

        /// <summary>Pops the top popup; an empty stack does nothing.</summary>
        public Task PopAsync(bool animate = true)
        {
            if (stack.Count > 0)
            {
                var page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                page.SendDisappearing();
            }
            return Task.CompletedTask;
        }
    }
}
