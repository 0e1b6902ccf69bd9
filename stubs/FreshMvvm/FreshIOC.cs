// Stands in for FreshMvvm's FreshIOC: the app-wide container.
using FreshTinyIoC;

namespace FreshMvvm
{
    public static class FreshIOC
    {
        public static FreshTinyIoCContainer Container => FreshTinyIoCContainer.Current;
    }
}
