using System;
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Start
{
    /// <summary>
    /// Starts SelvaVan as the phone's launcher does (see AppStarter) and prints the screen shown. The bank's API is
    /// the one SELVAVAN_API_ROOT names (examples/start.sh starts the stand-in server and sets it).
    /// </summary>
    static class Program
    {
        static int Main()
        {
            var screen = AppStarter.Start();
            Console.WriteLine("Screen shown: " + screen.GetType().Name);
            Console.WriteLine("Title: " + (screen as IBaseViewModel)?.Title);
            return 0;
        }
    }
}
