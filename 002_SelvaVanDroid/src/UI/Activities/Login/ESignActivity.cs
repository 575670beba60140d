/*
 * Shows the e-sign disclosure screen in a window that ignores system UI. The toolbar title comes
 * from the view model. A view opens the disclosure link in an external viewer. The Up arrow
 * appears only when the user did not come from the dashboard. Pressing Home always closes the flow
 * and signs the user off through the view model.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;

using Android.Net;
using SelvaVan.Core.Extensions;
using Android.Content;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.UI.Activities.Login
{
    [Activity(
        Name = "selvavan.droid.activities.login.ESignActivity",
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public sealed class ESignActivity : AldevoActivity<ESignViewModel>
    {
        protected override bool HelpEnabled => false;

        protected override int LayoutResource => Resource.Layout.activity_esign;

        View PDFView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.WindowIgnoreSystemUI();

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>
                                       (Resource.Id.toolbar));

            // Users arriving from the dashboard get no Up arrow; the Home handling below stays in
            // place regardless.
            if (!ViewModel.NavigatedFromDashboard)
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            this.BindToolbarTitle<ESignViewModel>();
            PDFView = FindViewById(Resource.Id.view_as_pdf_actual);
            PDFView.Click += ClickViewAsPDF;
        }

        public void ClickViewAsPDF(object sender, EventArgs args)
        {
            // ActionView lets Android pick an app that can open the disclosure link.
            Android.Net.Uri data = Android.Net.Uri.Parse(ViewModel.ESignDisclosureLink);
            Intent i = new Intent (Intent.ActionView, data);
            StartActivity(i);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Routes the toolbar Home item to OnHomePressed, so it signs off instead of taking
                // the default navigation.
                return OnHomePressed();
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }

        public override bool OnHomePressed()
        {
            ViewModel.CloseAndSignOff();
            // Returning true marks the Home press as handled.
            return true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detached after base.OnDestroy; the PDFView reference is still held, so the
            // unsubscribe still works.
            PDFView.Click -= ClickViewAsPDF;
        }
    }
}
