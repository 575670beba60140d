/*
 * Two-way MvvmCross binding between a string property and the PIN of a PinEntryView. Values from
 * the view model are written straight to the view's PIN, and PinChanged events from the view are
 * sent back through FireValueChanged.
 */
using System;
using Android.Widget;
using SelvaVan.Droid.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.Target;

namespace SelvaVan.Droid.Bindings
{
	public class PinEntryViewBinding : MvxAndroidTargetBinding
	{
		/// <summary>
		/// Set only once the handler is attached, so Dispose detaches only a handler that was
		/// really added.
		/// </summary>
		private bool _subscribed;

		public PinEntryViewBinding(object target) : base(target)
		{ }

		public override Type TargetType
		{
			get { return typeof(string); }
		}

		public override MvxBindingMode DefaultMode
		{
			get { return MvxBindingMode.TwoWay; }
		}

		private PinEntryView PinEntryView
		{
			get { return Target as PinEntryView; }
		}

		protected override void SetValueImpl(object target, object value)
		{
			PinEntryView pinEntryView = target as PinEntryView;
			string val = value as string;
            // The value passes through `as string`, so a non-string value clears the PIN to null.
            pinEntryView.PIN = val;
		}

		public override void SubscribeToEvents()
		{
            // No subscription happens if the target is not a PinEntryView, and `_subscribed` stays
            // false.
            if (PinEntryView == null) { return; }

            PinEntryView.PinChanged += OnPinChanged;
			_subscribed = true;
		}

		private void OnPinChanged(object sender, PinChangedEventArgs pinChangedEventArgs)
		{
			FireValueChanged(pinChangedEventArgs.PIN);
		}

		protected override void Dispose(bool isDisposing)
		{
			base.Dispose(isDisposing);

			// Detaches only on explicit disposal, so the view's event does not keep this binding
			// alive.
			if (isDisposing)
            {
                var pinEntryView = PinEntryView;
                if (pinEntryView != null && _subscribed)
                {
                    pinEntryView.PinChanged-= OnPinChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
