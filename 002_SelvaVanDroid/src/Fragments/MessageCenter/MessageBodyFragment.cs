/*
 * Message body step of the compose workflow: it reuses the view built by the string field entry
 * fragment and adds an EmojiFilter to that view's value field before returning the view.
 */
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Droid.Activities.MessageCenter;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.Views.Recycler;

using Android.Animation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;

using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.MessageCenter
{
    /// <summary>
    /// The message body entry fragment.
    /// </summary>
    [MvxFragmentPresentation(typeof(MessageComposeWorkflowViewModel), Resource.Id.content_frame)]
    [Register("selvavan.droid.fragments.messagecenter.MessageBodyFragment")]
    public class MessageBodyFragment : StringFieldEntryFragment<MessageBodyViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
          
            //Set Filters
            var valueText = view.FindViewById<FontEditText>(Resource.Id.field_value);
            // SetFilters replaces the field's whole filter array, so afterwards this EmojiFilter
            // is the field's only input filter, and any filter set on the field earlier is no
            // longer applied.
            valueText.SetFilters(new IInputFilter[] { new EmojiFilter() });
            return view;
        }
    }
}
