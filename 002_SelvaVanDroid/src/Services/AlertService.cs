/*
 * Shows HTML-formatted message dialogs on the current top MvvmCross activity and tracks the ones
 * still open. Alert and AlertAsync post their work to the main looper, build the dialog there,
 * attach dismiss and cancel handlers that drop it from the shared _alerts list, and then add it.
 * AlertAsync also reports through a TaskCompletionSource whether OK was pressed. DismissAlerts
 * closes whatever is still tracked.
 */
using Android.OS;
using Android.Support.V7.App;
using Android.Content;
using Android.Text;
using System;
using System.Collections.Generic;
using Android.Text.Style;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using SelvaVan.Core.Services;
using System.Windows.Input;
using Java.Lang;
using Class = Java.Lang.Class;

namespace SelvaVan.Droid.Services
{
    public class AlertService : IAlertService
    {
        /// <summary>
        /// Bound to the main looper so dialog creation and the _alerts updates inside posted
        /// callbacks run on the UI thread, whichever thread the caller is on.
        /// </summary>
        private readonly Handler _mainThreadHandler;
        /// <summary>
        /// Dialogs shown and not yet closed; each is added after its handlers are attached and is
        /// removed by those handlers on dismiss or cancel.
        /// </summary>
        private readonly IList<AlertDialog> _alerts;

        public AlertService()
        {
            this._mainThreadHandler = new Handler(Looper.MainLooper);
            this._alerts = new List<AlertDialog>();
        }

        public void Alert(string title, string message, bool closeParent = false, ICommand closeParentAction = null)
        {
            _mainThreadHandler.Post(() =>
            {
                // A null message shows nothing, and a missing or finishing top activity also ends
                // the callback, since the dialog needs a live activity to attach to.
                if (message == null) return;

                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (activity == null || activity.IsFinishing) return;

                var dialog = new AlertDialog.Builder(activity)
                  .SetTitle(title ?? "")
                  .SetMessage(FixURLSpans(Html.FromHtml(message)))
                  .SetPositiveButton(Android.Resource.String.Ok, (s, e) =>
                  {
                      // With closeParent set, pressing OK also finishes the activity the dialog
                      // was shown on.
                      if (closeParent)
                      {
                          activity.Finish();
                      }
                  })
                  .Show();
                //For clicking links.
                dialog.FindViewById<Android.Widget.TextView>(Android.Resource.Id.Message).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
                dialog.DismissEvent += (sender, e) =>
                {
                    _alerts.Remove(sender as AlertDialog);
                };
                dialog.CancelEvent += (sender, e) =>
                {
                    _alerts.Remove(sender as AlertDialog);
                };
                _alerts.Add(dialog);
                dialog.Show();
            });
        }

        public async Task<bool> AlertAsync(string title, string message, bool allowSoftDismiss = true)
        {
            // tcs is completed by the posted callback; if that callback returns early, the
            // result is false.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            _mainThreadHandler.Post(() =>
            {
                if (message == null) { tcs.TrySetResult(false); return; }

                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (activity == null || activity.IsFinishing) { tcs.TrySetResult(false); return; }
                // allowSoftDismiss is passed to SetCancelable and decides whether back press may
                // cancel the dialog; a cancel settles the task with false.
                var dialog = new AlertDialog.Builder(activity)
                  .SetTitle(title ?? "")
                  .SetMessage(FixURLSpans(Html.FromHtml(message)))
                  .SetPositiveButton(Android.Resource.String.Ok, (s, e) =>
                  {
                      // TrySetResult keeps only the first result, so the dismiss that follows this
                      // click cannot turn true into false.
                      tcs?.TrySetResult(true);
                  })
                  .SetCancelable(allowSoftDismiss)
                  .Show();
                //For clicking links.
                dialog.FindViewById<Android.Widget.TextView>(Android.Resource.Id.Message).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
                dialog.DismissEvent += (sender, e) =>
                {
                    tcs?.TrySetResult(false);
                    _alerts.Remove(sender as AlertDialog);
                };
                dialog.CancelEvent += (sender, e) =>
                {
                    tcs?.TrySetResult(false);
                    _alerts.Remove(sender as AlertDialog);
                };
                _alerts.Add(dialog);
                dialog.Show();
            });
            //Android requires some small timeout between dismissing and reshowing
            await Task.Delay(500);
            var result = await (tcs?.Task ?? Task.FromResult(false));
            return result;
        }

        /// <summary>
        /// Copies the HTML into a mutable SpannableString and swaps every URLSpan for a
        /// FixedHttpSpan over the same start and end, so the visible text stays the same and only
        /// the link target changes.
        /// </summary>
        public SpannableString FixURLSpans(ISpanned spannedText)
        {
            SpannableString ss = new SpannableString(spannedText);
            if (spannedText == null)
            {
                return ss;
            }
            var urlSpans = ss.GetSpans(0, ss.Length(), Class.FromType(typeof(URLSpan)));
            foreach (var span1 in urlSpans)
            {
                int start = ss.GetSpanStart(span1);
                int end = ss.GetSpanEnd(span1);
                ss.RemoveSpan(span1);
                var span2 = new FixedHttpSpan(((URLSpan)span1).URL);
                ss.SetSpan(span2, start, end, 0);
            }
            return ss;
        }

        public void DismissAlerts()
        {
            // Works on a snapshot because Dismiss leads to DismissEvent, whose handler removes
            // entries from _alerts; the copy keeps the loop independent of those removals.
            var currentAlerts = new AlertDialog[_alerts.Count];
            _alerts.CopyTo(currentAlerts, 0);
            foreach(var alert in currentAlerts)
            {
                if(alert != null && alert.IsShowing)
                {
                    // Only showing dialogs are dismissed, and one whose owner activity is already
                    // finishing is left alone.
                    if(alert.OwnerActivity == null || !alert.OwnerActivity.IsFinishing)
                        alert.Dismiss();
                }
            }
        }
    }

    internal class FixedHttpSpan : URLSpan
    {
        public FixedHttpSpan(string Url) : base(Url)
        {
        }

        public override string URL => base.URL.StartsWith("http", StringComparison.CurrentCultureIgnoreCase) ? base.URL : "https://" + base.URL;
    }
}
