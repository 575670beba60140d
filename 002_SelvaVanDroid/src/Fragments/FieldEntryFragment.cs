/*
 * Builds a single-field entry screen on field_entry_layout and binds its CharacterLimitEditText to
 * the view model's Value. It also binds the field's length limit and allowed characters when the
 * view model supports them. OnViewCreated finds and styles the field before any binding, then
 * hooks the keyboard Done action to the view model's completion command. The handler is removed in
 * OnDestroyView, and the keyboard is hidden on detach.
 */
using System;
using Android.OS;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Text;
using Android.Support.V4.Widget;
using Android.Widget;
using SelvaVan.Droid.Fragments;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;

namespace SelvaVan.Droid.Fragments
{
    public abstract class FieldEntryFragment<TViewModel, TField> 
        : FormFragment<TViewModel>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<TField>, IFormViewModel
    {
        #region Protected Properties

        protected override int LayoutResource => 
            Resource.Layout.field_entry_layout;

        /// <summary>
        /// Subclasses override the input type and the text style; both are applied in OnViewCreated
        /// before any binding is made.
        /// </summary>
        protected virtual InputTypes ValueTextInputType => 
            InputTypes.TextFlagNoSuggestions;

        protected virtual int ValueTextAppearance => 
            Resource.Style.form_field_entry_text_style;

        #endregion Protected Properties

        #region Public Properties

        /// <summary>
        /// Assigned only in OnViewCreated, so it is null until the view exists.
        /// </summary>
        public CharacterLimitEditText ValueText { get; private set; }

        #endregion Public Properties

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            this.ValueText = View.FindViewById<CharacterLimitEditText>(Resource.Id.value_text);
            this.ValueText.InputType = this.ValueTextInputType;
            this.ValueText.SetTextAppearance(this.Activity, this.ValueTextAppearance);

            // BindValue is virtual so a subclass can bind Value its own way; it runs before the
            // optional bindings below.
            this.BindValue();

            // The MaxLength binding is made only when the view model also implements the
            // character-limit interface.
            if (this.ViewModel is ICharacterLimitFieldEntryViewModel<TField>)
            {
                var set = this.CreateBindingSet<FieldEntryFragment<TViewModel, TField>, ICharacterLimitFieldEntryViewModel<TField>>();
                set.Bind<CharacterLimitEditText>(this.ValueText)
                    .For(et => et.MaxLength)
                    .To(vm => vm.CharacterLimit);
                set.Apply();
            }

            // This is checked once, here. A view model whose AllowedCharacters is blank at this
            // point, or that implements INoCharacterFilter, gets no filter binding, even if the
            // value changes later.
            if (!string.IsNullOrWhiteSpace(ViewModel.AllowedCharacters)
                && !(this.ViewModel is INoCharacterFilter))
            {
                var set = this.CreateBindingSet<FieldEntryFragment<TViewModel, TField>, IFieldEntryViewModel<TField>>();
                set.Bind<CharacterLimitEditText>(this.ValueText)
                    .For(et => et.AllowedCharacters)
                    .To(vm => vm.AllowedCharacters);
                set.Apply();
            }

            this.ValueText.EditorAction += OnEditorAction;
            this.ValueText.SimulateClick(300);
        }

        void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Done with an enabled command runs the command and consumes the event. Any other
            // action, or a disabled command, is left for the default IME handling.
            e.Handled = false;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                var command = this.ViewModel.CompleteUserCommand;
                if (command.Enabled)
                {
                    e.Handled = true;
                    command.Action.Execute(null);
                }
            }
        }

        protected virtual void BindValue()
        {
            var set = this.CreateBindingSet<FieldEntryFragment<TViewModel, TField>, TViewModel>();
            set.Bind<CharacterLimitEditText>(ValueText)
                .For(et => et.Text)
                .To(vm => vm.Value);
            set.Apply();
        }

        public override void OnDetach()
        {
            // Runs before base.OnDetach, while Activity is still available.
            this.Activity.HideKeyboard();
            base.OnDetach();
        }

        public override void OnDestroyView()
        {
            this.ValueText.EditorAction -= OnEditorAction;
            base.OnDestroyView();
        }
    }
}
