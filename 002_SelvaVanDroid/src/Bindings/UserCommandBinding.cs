/*
 * Binds a UserCommand view model to an Android TextView one way. Setting a value copies the
 * command's title, visibility, enabled and selected state and its Action onto the view, and a
 * PropertyChanged handler keeps them in step afterwards. A tap runs the stored Action. The click
 * handler is attached in the constructor, the property handler is replaced for each new value, and
 * Dispose removes both.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels;
using MvvmCross.Binding;
using MvvmCross.Binding.Droid.Target;

namespace SelvaVan.Droid.Bindings
{
    public class UserCommandBinding : MvxAndroidTargetBinding
    {
        /// <summary>
        /// Kept so the same delegate can be unsubscribed when the value changes or the binding is
        /// disposed.
        /// </summary>
        private PropertyChangedEventHandler _handler;
        private UserCommand _value;
        private ICommand _command;

        public UserCommandBinding(TextView target) : base(target)
        {
            target.Click += ViewOnClick;
        }

        public override System.Type TargetType => typeof(UserCommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        TextView _button => Target as TextView;

        private void ViewOnClick(object sender, EventArgs args)
        {
            // Taps do nothing until a UserCommand with an Action is set; the command runs with a
            // null parameter.
            if (_command == null) return;

            _command.Execute(null);
        }

        protected override void SetValueImpl(object target, object value)
        {
            // Values that are not a UserCommand, null included, are ignored, so the previous
            // command stays bound and subscribed.
            if (!(value is UserCommand action))
                return;

            // Unsubscribing the old value first stops its later changes from writing to this view.
            if (_value != null)
                _value.PropertyChanged -= _handler;
            _value = action;

            _button.Text = action.Title;
            _button.Visibility = action.Hidden ? ViewStates.Gone : ViewStates.Visible;
            _button.Enabled = action.Enabled;
            _button.Selected = action.Selected;
            _command = action.Action;
            
            // The handler captures this value, so only changes of the current command reach the
            // view; unknown property names are ignored.
            _handler = (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(UserCommand.Title):
                        _button.Text = action.Title;
                        break;
                    case nameof(UserCommand.Hidden):
                        _button.Visibility = action.Hidden ? ViewStates.Gone : ViewStates.Visible;
                        break;
                    case nameof(UserCommand.Selected):
                        _button.Selected = action.Selected;
                        break;
                    case nameof(UserCommand.Enabled):
                        _button.Enabled = action.Enabled;
                        break;
                    case nameof(UserCommand.Action):
                        _command = action.Action;
                        break;
                    default:
                        break;
                }
            };

            _value.PropertyChanged += _handler;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var button = _button;
                if (button != null)
                    button.Click -= ViewOnClick;
                if (_value != null)
                    _value.PropertyChanged -= _handler;
            }

            base.Dispose(isDisposing);
        }
    }
}
