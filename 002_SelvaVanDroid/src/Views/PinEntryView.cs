/*
 * A PIN entry control that takes digits straight from the soft or hardware keyboard and shows one
 * animated dot per entered digit. The layout inflated into it supplies the dot views, and its
 * number of children caps the PIN length. Input arrives through a custom input connection; its
 * callbacks and the key-up override all funnel into two edit steps that add or remove one digit.
 * Every change goes through the PIN setter, which raises PinChanged and then shows or hides the
 * dots to match. Focus and touch handlers, attached only while the view is in a window, bring up
 * or dismiss the keyboard.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Support.V4.View.Animation;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using SelvaVan.Core.Extensions;
using SelvaVan.Droid.Extensions;
using String = System.String;
using Object = Java.Lang.Object;

namespace SelvaVan.Droid.Views
{

    [Register("selvavan.droid.views.PinEntryView")]
    public partial class PinEntryView
        : LinearLayout
    {
        /// <summary>
        /// Stored as null until set, but read as an empty string, so length checks never see null.
        /// On every assignment, even an unchanged one, the setter raises PinChanged with the raw
        /// value and then redraws.
        /// </summary>
        public string PIN { get => _PIN ?? ""; 
            set
            {
                _PIN = value;
                PinChanged?.Invoke(this, new PinChangedEventArgs(value));
                Update();
            } 
        }
        public PinEntryView(Context context) : this(context, null)
        {
        }

        public PinEntryView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// Maps both the top-row digit keys and the numeric keypad keys to the same characters, for
        /// hardware key input.
        /// </summary>
        private readonly IDictionary<Keycode, char> _keyCodeLookup;

        public PinEntryView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _keyCodeLookup = new Dictionary<Keycode, char>
            {
                {Keycode.Num0, '0'},
                {Keycode.Numpad0, '0'},
                {Keycode.Num1, '1'},
                {Keycode.Numpad1, '1'},
                {Keycode.Num2, '2'},
                {Keycode.Numpad2, '2'},
                {Keycode.Num3, '3'},
                {Keycode.Numpad3, '3'},
                {Keycode.Num4, '4'},
                {Keycode.Numpad4, '4'},
                {Keycode.Num5, '5'},
                {Keycode.Numpad5, '5'},
                {Keycode.Num6, '6'},
                {Keycode.Numpad6, '6'},
                {Keycode.Num7, '7'},
                {Keycode.Numpad7, '7'},
                {Keycode.Num8, '8'},
                {Keycode.Numpad8, '8'},
                {Keycode.Num9, '9'},
                {Keycode.Numpad9, '9'},
            };

            // Focusable in touch mode so that a tap can give it focus, which the focus handler
            // then uses to show the keyboard.
            Focusable = true;
            FocusableInTouchMode = true;
            // The PIN layout is inflated and attached into this view; its children become the dot
            // slots that Update walks and that TryIncrement counts.
            Inflate(context, Resource.Layout.AuthenticationPinView, this);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // These subscriptions are paired with the removals in OnDetachedFromWindow, so
            // re-attaching the view does not add duplicate handlers.
            Touch += TouchEvent;
            FocusChange += OnFocusChanged;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            Touch -= TouchEvent;
            FocusChange -= OnFocusChanged;
        }

        private void OnFocusChanged(object sender, FocusChangeEventArgs args)
        {
            // The keyboard follows the focus: shown when the view gains it, hidden when it loses it.
            if (args.HasFocus)
            {
                this.ShowKeyboard();
            }
            else
            {
                this.HideKeyboard();
            }
        }

        private void TouchEvent(object sender, TouchEventArgs args)
        {
            // Only the finger-up of a touch reopens the keyboard, e.g. after the user dismissed it
            // while the view still had focus.
            if (args.Event.Action == MotionEventActions.Up)
            {
                this.ShowKeyboard();
            }
        }

        /// <summary>
        /// Reporting itself as a text editor lets the input method manager connect to this view and
        /// show a keyboard for it.
        /// </summary>
        public override bool OnCheckIsTextEditor()
        {
            return true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            // Requests a numeric keyboard with a Done action and no custom action label.
            outAttrs.ActionLabel = null;
            outAttrs.InputType = InputTypes.ClassNumber;
            outAttrs.ImeOptions = (ImeFlags)ImeAction.Done;

            // The connection routes deletions, committed text and key events back into this view's
            // handlers rather than into an editable text buffer.
            return new PinInputConnection(this,
                onDeleteSurroundingText: DeleteSurroundingText,
                onCommitText: CommitText,
                onSendKeyEvent: SendKeyEvent);
        }

        /// <summary>
        /// Every delete request removes exactly one digit, whatever lengths the keyboard asks for.
        /// </summary>
        private bool DeleteSurroundingText(int beforeLength, int afterLength)
        {
            return TryDecrement();
        }

        /// <summary>
        /// Accepts only a single committed character in '0'..'9'. A pasted "12", a letter or an
        /// empty commit returns false and leaves the PIN untouched.
        /// </summary>
        private bool CommitText(ICharSequence text, int newCursorPosition)
        {
            if (text.Length() == 1)
            {
                char value = text.CharAt(0);

                if (value < '0' || value > '9')
                {
                    return false;
                }

                return TryIncrement(value);
            }

            return false;
        }

        private bool SendKeyEvent(KeyEvent e)
        {
            // Only key-up is acted on, so each press changes the PIN once; key-down and other
            // actions return false.
            if ((KeyEventActions)e.Action == KeyEventActions.Up)
            {
                var keyCode = e.KeyCode;
                if (keyCode == Keycode.Del /* Use the backspace button for delete in these helpers */)
                {
                    return TryDecrement();
                }
                // Enter closes the keyboard and counts as handled without touching the PIN.
                if (keyCode == Keycode.Enter)
                {
                    this.HideKeyboard();
                    return true;
                }

                char changed;

                // Keys outside the digit map are reported as unhandled.
                if (!_keyCodeLookup.TryGetValue(keyCode, out changed))
                {
                    return false;
                }

                return TryIncrement(changed);
            }

            return false;
        }

        /// <summary>
        /// Hardware keys delivered to the view take the same path as keys sent through the input
        /// connection.
        /// </summary>
        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            return SendKeyEvent(e);
        }

        #region Public interactions
        public event PinChangedEventHandler PinChanged;
        #endregion

        #region Private

        #region Editing controls
        /// <summary>
        /// Refuses when the view is disabled or the PIN is already empty. Otherwise it assigns the
        /// PIN the result of the Pop extension, which triggers the setter's event and redraw.
        /// </summary>
        private bool TryDecrement()
        {
            if (!this.Enabled)
            {
                return false;
            }

            if (PIN.Length == 0)
            {
                return false;
            }

            PIN = PIN.Pop();
            return true;
        }
        /// <summary>
        /// Capacity is the view's child count: with four children, "123" grows to "1234" and a
        /// fifth digit is refused. A disabled view accepts nothing.
        /// </summary>
        private bool TryIncrement(char entry)
        {
            if (!this.Enabled)
            {
                return false;
            }

            if (PIN.Length == ChildCount)
            {
                return false;
            }

            PIN += entry;
            return true;
        }
        private string _PIN;

        #endregion

        #region View Updating

        /// <summary>
        /// Dots before the PIN length are shown and the rest are hidden. With a PIN of "12" and
        /// four dots, dots 0 and 1 show and dots 2 and 3 hide. Children that are not PinView are
        /// skipped but still count as positions.
        /// </summary>
        private void Update()
        {
            int numberEntered = PIN.Length;

            //Update each pin view
            for (int i = 0; i < numberEntered; i++)
            {
                View currentChild = GetChildAt(i);

                if (currentChild is PinView)
                {
                    ((PinView)currentChild).Show();
                }
            }

            for (int i = numberEntered; i < ChildCount; i++)
            {
                View currentChild = GetChildAt(i);

                if (currentChild is PinView)
                {
                    ((PinView)currentChild).Hide();
                }
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// An input connection that forwards three editing calls to delegates supplied by the view.
    /// </summary>
    internal class PinInputConnection
        : BaseInputConnection
    {
        private Func<int, int, bool> _onDeleteSurroundingText;
        private Func<ICharSequence, int, bool> _onCommitText;
        private Func<KeyEvent, bool> _onSendKeyEvent;

        /// <summary>
        /// Passing true to the base marks the connection as a full editor; each null delegate falls
        /// back to the matching base method.
        /// </summary>
        public PinInputConnection(PinEntryView view,
            Func<int, int, bool> onDeleteSurroundingText = null,
            Func<ICharSequence, int, bool> onCommitText = null,
            Func<KeyEvent, bool> onSendKeyEvent = null)
            : base(view, true)
        {
            _onDeleteSurroundingText = onDeleteSurroundingText ?? base.DeleteSurroundingText;
            _onCommitText = onCommitText ?? base.CommitText;
            _onSendKeyEvent = onSendKeyEvent ?? base.SendKeyEvent;
        }

        public override bool DeleteSurroundingText(int beforeLength, int afterLength)
        {
            return _onDeleteSurroundingText(beforeLength, afterLength);
        }

        public override bool CommitText(ICharSequence text, int newCursorPosition)
        {
            return _onCommitText(text, newCursorPosition);
        }

        public override bool SendKeyEvent(KeyEvent e)
        {
            return _onSendKeyEvent(e);
        }
    }

    /// <summary>
    /// One PIN dot: a frame holding an image that scales in when shown and scales out when hidden.
    /// </summary>
    [Register("selvavan.droid.views.PinView")]
    public class PinView
        : FrameLayout
    {
        private readonly IInterpolator Overshoot = new OvershootInterpolator();
        private readonly IInterpolator FastOutLinearIn = new FastOutLinearInInterpolator();

        private ImageView _star;
        public PinView(Context context) : this(context, null)
        {
        }

        public PinView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// Tracks the last requested state, so repeated Show or Hide calls don't restart the
        /// animation. It starts false, so Hide does nothing until Show has run once.
        /// </summary>
        private bool _shown;

        public PinView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            LayoutInflater.From(Context).Inflate(Resource.Layout.AuthenticationPinDot, this, true);

            _star = FindViewById<ImageView>(Resource.Id.pin_dot);
        }

        public void Show()
        {
            if (_shown)
            {
                return;
            }

            // Scales the dot up to full size over 200 ms with an overshoot, so it briefly grows
            // past its size before settling.
            _star.Animate()
                .ScaleX(1)
                .ScaleY(1)
                .SetDuration(200)
                .SetInterpolator(Overshoot)
                .Start();

            _shown = true;
        }

        public void Hide()
        {
            if (!_shown)
            {
                return;
            }

            // Shrinks the dot to nothing over 200 ms, accelerating toward the end.
            _star.Animate()
                .ScaleX(0)
                .ScaleY(0)
                .SetDuration(200)
                .SetInterpolator(FastOutLinearIn)
                .Start();

            _shown = false;
        }
    }

    /// <summary>
    /// Carries the PIN as it was assigned, which may be null even though the view's PIN property
    /// reads null as empty.
    /// </summary>
    public class PinChangedEventArgs : EventArgs
    {
        private string _PIN;
        public string PIN
        {
            get { return _PIN; }
        }

        public PinChangedEventArgs(string pin)
        {
            _PIN = pin;
        }
    }
}
