/*
 * Phone-number edit screen built on the shared single-field entry base. It adds a toolbar title
 * bound to the view model and an Up button.
 */
using Android.App;
using Android.OS;

using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.settings.EditPhoneNumberActivity",
        Theme = "@style/AppTheme",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait
    )]
    public class EditPhoneNumberActivity : StringFieldEntryActivity<EditPhoneNumberViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The title is bound rather than set once, so it follows later changes to the view
            // model's title.
            this.BindToolbarTitle<EditPhoneNumberViewModel>();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }


    }
}
