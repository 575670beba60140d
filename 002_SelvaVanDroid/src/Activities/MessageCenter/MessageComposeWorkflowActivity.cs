/*
 * Hosts the message compose workflow on top of the workflow container base class, with a window
 * that resizes for the soft keyboard. The toolbar becomes the action bar, and its up button is
 * shown as a close icon. The shared background drawable is set on the window.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.MessageCenter
{
    [Activity (Theme = "@style/TransparentStatusBar"
        , ScreenOrientation = ScreenOrientation.Behind, WindowSoftInputMode = SoftInput.AdjustResize)]
    public sealed class MessageComposeWorkflowActivity : WorkflowContainerActivity<MessageComposeWorkflowViewModel>
    {
        protected override int LayoutResource => Resource.Layout.screen_messages_compose;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            SetSupportActionBar (FindViewById<Toolbar> (Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            SupportActionBar.SetHomeAsUpIndicator (Resource.Drawable.ic_close_white_24dp);

            this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);
        }
    }
}
