/*
 * Casts an Application to App, and the "as" cast yields null for any other subclass.
 */
using Xamarin.Forms;

namespace SolsaNo.Helpers
{
    public static class ApplicationExtension
    {
        public static App AsApp(this Application application)
        {
            return application as App;
        }
    }
}
