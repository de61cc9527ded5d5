/*
 * Keeps Android widget, Console and MvvmCross members from being stripped by the linker. Each
 * method references one type's events, property getters and setters, or constructors in code, so
 * members that are only reached by name, as data binding does, stay in the build. The methods
 * compute nothing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Json;
using MvvmCross.ViewModels;
using Console = System.Console;
using Object = Java.Lang.Object;

namespace ZalbeVel.Droid
{
	/// <summary>
	/// AllMembers keeps this class's own methods, and so the references they hold survive linking.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class LinkerPleaseInclude
	{
		public void Include(Button button)
		{
			// Reading and writing Text inside the handler references the Click event and both
			// accessors of Text.
			button.Click += (s, e) => { button.Text = $"{button.Text}"; };
		}

		public void Include(CheckBox checkBox)
		{
			// Toggling Checked references its getter and setter as well as the event.
			checkBox.CheckedChange += (sender, args) => { checkBox.Checked = !checkBox.Checked; };
		}

		public void Include(Switch @switch)
		{
			@switch.CheckedChange += (sender, args) => { @switch.Checked = !@switch.Checked; };
		}

		public void Include(View view)
		{
			view.Click += (s, e) =>
			{
				view.ContentDescription = $"{view.ContentDescription}";
			};
		}

		public void Include(TextView text)
		{
			text.AfterTextChanged += (sender, args) => { text.Text = $"{text.Text}"; };
			text.Hint = $"{text.Hint}";
		}

		public void Include(CheckedTextView text)
		{
			text.AfterTextChanged += (sender, args) => { text.Text = $"{text.Text}"; };
			text.Hint = $"{text.Hint}";
		}

		public void Include(CompoundButton cb)
		{
			cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
		}

		public void Include(SeekBar sb)
		{
			// Progress + 1 references both the getter and the setter of Progress.
			sb.ProgressChanged += (sender, args) => { sb.Progress = sb.Progress + 1; };
		}

		public void Include(RadioGroup radioGroup)
		{
			radioGroup.CheckedChange += (sender, args) => { radioGroup.Check(args.CheckedId); };
		}

		public void Include(RadioButton radioButton)
		{
			radioButton.CheckedChange += (sender, args) => { radioButton.Checked = args.IsChecked; };
		}

		public void Include(RatingBar ratingBar)
		{
			ratingBar.RatingBarChange += (sender, args) => { ratingBar.Rating = 0 + ratingBar.Rating; };
		}

		public void Include(Activity act)
			=> act.Title = $"{act.Title}";

		public void Include(INotifyCollectionChanged changed)
		{
			changed.CollectionChanged += (s, e) =>
			{
				// The local is never read; formatting reads each event-args property so all five
				// are referenced.
				var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
			};
		}

		public void Include(ICommand command)
		{
			command.CanExecuteChanged += (s, e) =>
			{
				// CanExecute and Execute are both referenced, with null as the parameter.
				if (command.CanExecute(null))
					command.Execute(null);
			};
		}

        public void Include(MvxPropertyInjector injector)
        {
            // Assigning to the parameter references the parameterless constructor and leaves the
            // caller's argument unchanged.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var test = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            // Both Dispose on an existing context and the parameterless constructor are
            // referenced.
            context.Dispose();
            var c = new MvxTaskBasedBindingContext();
            c.Dispose();
        }

        public void Include(MvxNavigationService service, IMvxViewModelLoader loader)
        {
            service = new MvxNavigationService(null, loader);
        }

        public void Include(ConsoleColor color)
        {
            Console.Write("");
            Console.WriteLine("");
            // References Write, WriteLine and both accessors of ForegroundColor.
            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }

        public void Include(Plugin plugin)
        {
            // References Load on the MvvmCross Json plugin.
            plugin.Load();
        }

    }
}
