/*
 * Address-editing form in portrait. It uses the FormActivity base with its own layout, takes its
 * toolbar title from the view model through a binding, and enables Up navigation.
 */
using Android.App;
using Android.OS;

using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Droid.Extensions;


namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
    [Activity(
       Name = "selvavan.droid.activities.dashboard.settings.EditAddressActivity",
       Theme = "@style/AppTheme",
       ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait
   )]
    public class EditAddressActivity : FormActivity<EditAddressViewModel>
    {
        protected override int LayoutResource => Resource.Layout.edit_address_form_activity;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The title is bound rather than set once, so it follows later changes to the view
            // model's title.
            this.BindToolbarTitle<EditAddressViewModel>();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

    }
}
