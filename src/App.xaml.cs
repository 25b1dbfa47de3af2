using TelneNo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelneNo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The login page signs in by itself when credentials were saved.
            MainPage = new MainPage();
        }
    }
}
