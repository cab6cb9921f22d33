/*
 * Builds the main page once at startup and keeps static references to the app and that page, so
 * GoToMainPage can show it again; on sleep, DataLoader is asked to save loaded data.
 */
using System.Runtime.CompilerServices;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calculator
{
    public partial class App : Xamarin.Forms.Application
    {
        private static App s_app;
        private static Page s_mainPage;

        public App()
        {
            InitializeComponent();
            s_app = this;
            // Runs after s_app is set and before MainPage is built.
            STallenixPlatform.InitRemain();
            s_mainPage = new MainPage();
            MainPage = s_mainPage;
        }

        public static void GoToMainPage()
        {
            s_app.MainPage = s_mainPage;
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            DataLoader.CheckSaveToDisk();
        }

        protected override void OnResume()
        {
        }
    }
}
