/*
 * Generic base for travel notification form screens that pair a calendar with a subheader whose
 * last word is coloured. When the view is created, it finds the calendar and subheader views,
 * binds the calendar's data context to the view model's calendar view model, and then binds its
 * own Subheader property to the view model's subheader. Each time Subheader is set, the label text
 * is rebuilt as a spannable with the final word tinted. For that reason the label must already be
 * found before the binding first pushes a value.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    public abstract class TravelNotificationDateSelectionFormFragment<TViewModel> : FormFragment<TViewModel>
        where TViewModel : BaseViewModel, IFormViewModel, IDateSelectionViewModel
    {
        /// <summary>
        /// The override is sealed so that subclasses cannot swap out the layout that holds the
        /// calendar and subheader views.
        /// </summary>
        protected sealed override int LayoutResource { get { return Resource.Layout.fragment_date_selection_and_form; } }

        public CalendarView CalendarView { get; set; }
        public FontTextView SubheaderLabel { get; set; }

		string _Subheader;
		public string Subheader
		{
			get { return _Subheader; }
			set
			{
				_Subheader = value;
				// Every set restyles the label, even when the new value equals the old one.
				DescriptionTextUpdated();
			}
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

			CalendarView = view.FindViewById<CalendarView>(Resource.Id.calendarView);
			SubheaderLabel = view.FindViewById<FontTextView>(Resource.Id.subheader);

            var bindingSet = this.CreateBindingSet<TravelNotificationDateSelectionFormFragment<TViewModel>, IDateSelectionViewModel>();
            bindingSet.Bind(CalendarView).For(v => v.DataContext).To(vm => vm.CalendarViewModel);
            bindingSet.Apply();

            SetViewBindings();
        }

		void SetViewBindings() 
		{
			// This set is typed to the travel dates view model rather than TViewModel. Its
			// expression only supplies the Subheader property path for the binding.
			var bindingSet = this.CreateBindingSet<TravelNotificationDateSelectionFormFragment<TViewModel>, Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications.TravelDatesViewModel>();

			bindingSet.Bind(this)
					  .For(v => v.Subheader)
					  .To(vm => vm.Subheader);


			bindingSet.Apply();
		}

		public void DescriptionTextUpdated()
		{
			// A null subheader leaves the label as it was.
			if (Subheader == null)
			{
				return;
			}

			// The last word starts just after the last space. For example, "Leave on Friday" gives
			// dateStart 9. When there is no space, LastIndexOf returns -1, so dateStart is 0 and
			// the whole text is coloured.
			var dateStart = Subheader.LastIndexOf(" ") + 1;
			// When the text ends with a space, specialWord is empty, so the span below has zero
			// length and nothing is coloured.
			var specialWord = Subheader.Substring(dateStart);


			var coloredSubheader = new SpannableString(Subheader);
			// The colour is resolved through the fragment's Context, so the fragment must be
			// attached whenever Subheader is set.
			var targetColor = new Color(ContextCompat.GetColor(this.Context, Resource.Color.travel_notification_date_highlight));
			// For "Leave on Friday" the span runs from 9 to 15, which is the end of the string.
			// With ExclusiveExclusive, text inserted at either edge of the span stays uncoloured.
			coloredSubheader.SetSpan(new ForegroundColorSpan(targetColor), dateStart, dateStart + specialWord.Length, SpanTypes.ExclusiveExclusive);
			SubheaderLabel.TextFormatted = coloredSubheader;

		}
    }
}
