/*
 * Subject step of the compose workflow; like the message body step, it takes the string entry view
 * from the base fragment and puts an EmojiFilter on that view's value field.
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
    [MvxFragmentPresentation(typeof(MessageComposeWorkflowViewModel), Resource.Id.content_frame)]
    [Register("selvavan.droid.fragments.messagecenter.MessageSubjectFragment")]
    public class MessageSubjectFragment : StringFieldEntryFragment<MessageSubjectViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            //Set Filters
            var valueText = view.FindViewById<FontEditText>(Resource.Id.field_value);
            // This runs after the base fragment has inflated the view, so the field can be found;
            // the new array replaces any filters the field already had instead of adding to them.
            valueText.SetFilters(new IInputFilter[] { new EmojiFilter() });
            return view;
        }
    }
}
