/*
 * Holds a title, a description and an icon for an alert dialog. The constructor copies all three
 * into public fields as given, without checking them.
 */
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class AlertDialogParameters
    {
        public string Title;
        public string Description;
        public Image Icon;

        public AlertDialogParameters(string title, string description, Image icon)
        {
            Title = title;
            Description = description;
            Icon = icon;
        }
    }
}
