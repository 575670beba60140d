/*
 * Keeps Android widget, collection, command and console members in the build by referencing them
 * from code. Each method subscribes to an event or reads and writes a property on its argument, so
 * static analysis sees a direct use of that member. Nothing in this class returns a value or holds
 * state. The bodies matter only for the members they mention, not for what they would do if run.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Microsoft.AppCenter;
using SelvaVan.Core;
using SelvaVan.Core.Services;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Android.Content.Res;
using Android.Support.V4.Provider;

namespace SelvaVan.Droid
{
    /// <summary>
    /// Preserve with AllMembers keeps every method of this class, so the member references inside
    /// them are kept as well.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Subscribing to Click and assigning Text to itself references the event plus both the
            // getter and setter of Text.
            button.Click += (s, e) =>
            {
                button.Text = button.Text ?? "";
            };
        }

        public void Include(CheckBox checkBox)
        {
            // References CheckedChange and both accessors of Checked; the same pattern is repeated
            // for Switch and CompoundButton below.
            checkBox.CheckedChange += (sender, args) =>
            {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) =>
            {
                @switch.Checked = !@switch.Checked;
            };
        }

        public void Include(View view)
        {
            view.Click += (s, e) =>
            {
                view.ContentDescription = view.ContentDescription ?? "";
            };
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) =>
            {
                text.Text = text.Text ?? "";
            };

            // Hint is touched outside the handler so its getter and setter are referenced
            // directly, not only inside a lambda.
            text.Hint = text.Hint ?? "";
        }

        public void Include(CheckedTextView text)
        {
            text.TextChanged += (sender, args) =>
            {
                text.Text = text.Text ?? "";
            };

            text.Hint = text.Hint ?? "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) =>
            {
                cb.Checked = !cb.Checked;
            };
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) =>
            {
                // Reading and writing Progress inside ProgressChanged references the event and
                // both accessors in one place.
                sb.Progress = sb.Progress + 1;
            };
        }

        public void Include(Activity act)
        {
            act.Title = act.Title ?? "";
        }

        public void Include(EditText editText)
        {
            editText.Text = editText.Hint ?? "";
        }

        public void Include(System.Collections.Specialized.INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // Going through the event arguments references NewItems and its Clear method along
                // with CollectionChanged.
                e.NewItems.Clear();
            };
        }

        public void Include(System.Windows.Input.ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {

                // CanExecute and Execute are referenced here in addition to the CanExecuteChanged
                // event.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(global::MvvmCross.Platform.IoC.MvxPropertyInjector injector)
        {
            // Assigning to the parameter only serves to reference the injector's parameterless
            // constructor.
            injector = new global::MvvmCross.Platform.IoC.MvxPropertyInjector();
        }

        public void Include(System.ComponentModel.INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var x = e.PropertyName;
            };
        }

        public void Include(ConsoleColor color)
        {
            // Covers Write, WriteLine, the ForegroundColor getter and setter, and several
            // ConsoleColor values.
            Console.Write("");
            Console.WriteLine("");
            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }
    }
}
