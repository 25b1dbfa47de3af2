/*
 * Adds a bindable SelectedItemBackgroundColor to the list cell, so a selected-row color can be set
 * from XAML or a binding; it defaults to Color.Default and binds two-way.
 */
using Xamarin.Forms;

namespace TelneNo.CustomViews
{
    public class CustomViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedItemBackgroundColorProperty =
                   BindableProperty.Create("SelectedItemBackgroundColor", typeof(Xamarin.Forms.Color),
                   typeof(CustomViewCell), Xamarin.Forms.Color.Default, BindingMode.TwoWay);

        public Xamarin.Forms.Color SelectedItemBackgroundColor
        {
            get { return (Xamarin.Forms.Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
    }
}
