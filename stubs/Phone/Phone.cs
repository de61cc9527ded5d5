// The phone stand-in's screen and touch: draws the page on top as text (its class and title, then
// each visible element that shows something, and an alert with its buttons) and takes the user's
// taps, typing, picks, swipes, the back button and pushes. README.md gives the syntax.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.AppCenter.Push;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZalbeVel.Droid;

namespace ZalbeVel.Phone
{
    public class Phone
    {
        /// <summary>One line of the screen: what it shows and what a tap on it does.</summary>
        private class Shown
        {
            public string Text;
            public Element Element;
            public Action Tap;
        }

        private readonly PhoneContext _context = new PhoneContext();
        private readonly ConditionalWeakTable<object, View> _itemViews = new ConditionalWeakTable<object, View>();
        private readonly List<Shown> _shown = new List<Shown>();
        private readonly StringBuilder _output = new StringBuilder();
        private Page _appeared;

        private readonly List<AlertArguments> _alerts = new List<AlertArguments>();

        /// <summary>The alert on top; an alert shown while another waits covers it, as on the phone.</summary>
        public AlertArguments Alert => _alerts.LastOrDefault();
        public bool Closed => CloseApplicationService.Closed;

        /// <summary>What the app and the phone printed since the start (alerts, dialled numbers...).</summary>
        public string Output => _output.ToString();

        public Page CurrentPage
        {
            get
            {
                var main = Application.Current?.MainPage;
                var modal = main?.Navigation.ModalStack.LastOrDefault();
                return modal ?? (main as NavigationPage)?.CurrentPage ?? main;
            }
        }

        /// <summary>
        /// Starts the app on the phone whose data folder is dataFolder (the personal folder, where
        /// zalbevel.db and the preferences live).
        /// </summary>
        public static Phone Boot(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataFolder));
            // The personal folder (HOME/Documents on this runtime), where SQLiteService keeps the database.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            CloseApplicationService.Closed = false;
            // The app's users are French: their phones read and write numbers in French.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            var phone = new Phone();
            Console.SetOut(new TeeWriter(Console.Out is TeeWriter tee ? tee.Inner : Console.Out, phone._output));
            SynchronizationContext.SetSynchronizationContext(phone._context);
            phone._context.Waiting = () => phone.Alert != null;
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, alert) => phone._alerts.Add(alert));
            Setup.Start();
            phone.Settle();
            return phone;
        }

        private void Settle()
        {
            for (var i = 0; i < 10; i++)
            {
                // A page sends its alerts once a platform shows it.
                if (Application.Current?.MainPage != null)
                    Application.Current.MainPage.IsPlatformEnabled = true;
                _context.Settle();
                var page = CurrentPage;
                if (page == _appeared || Alert != null)
                    return;
                _appeared?.SendDisappearing();
                _appeared = page;
                page?.SendAppearing();
            }
        }

        #region Screen

        public string Screen()
        {
            _shown.Clear();
            var page = CurrentPage;
            var text = new StringBuilder();
            text.AppendLine($"== {page?.GetType().Name} « {page?.Title} »");
            // Only a content page's content is drawn. The current page of a tabbed, flyout or
            // carousel page shows just its title line here, where the phone would show what that
            // page holds.
            if (page is ContentPage content)
                Walk(content.Content, null);
            foreach (var shown in _shown)
                text.AppendLine("  " + shown.Text + (shown.Element is Button && !Enabled(shown.Element) ? " (disabled)" : ""));
            if (Alert != null)
                text.AppendLine($"!! {Alert.Title}: {Alert.Message}  " + string.Join(" ", new[] { Alert.Accept, Alert.Cancel }.Where(b => b != null).Select(b => $"[{b}]")));
            return text.ToString();
        }

        private void Add(string text, Element element, Action tap = null)
        {
            if (!string.IsNullOrWhiteSpace(text))
                _shown.Add(new Shown { Text = text.Replace("\r", "").Replace("\n", " / ").Trim(), Element = element, Tap = tap });
        }

        private void Walk(Element element, Action rowTap)
        {
            // Only IsVisible hides an element here. An element with zero opacity is still listed,
            // though the phone shows nothing. An InputTransparent view still takes taps here,
            // while on the phone touches pass through it.
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case null:
                    return;
                case Label label:
                    Add(label.FormattedText?.ToString() ?? label.Text, label, Tapper(label) ?? rowTap);
                    return;
                case Button button:
                    // The click goes straight to the button. It does not raise the Pressed and
                    // Released events that a real touch on the platform's button raises around
                    // Clicked.
                    Add($"[{button.Text}]", button, () => ((IButtonController)button).SendClicked());
                    return;
                case SearchBar search:
                    Add($"<{search.Placeholder}: {search.Text}>", search);
                    return;
                case InputView input:
                    Add($"<{(input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder}: {input.GetValue(Entry.TextProperty) ?? input.GetValue(Editor.TextProperty)}>", input);
                    return;
                case CheckBox check:
                    Add(check.IsChecked ? "[x]" : "[ ]", check, () => check.IsChecked = !check.IsChecked);
                    return;
                case Switch toggle:
                    Add(toggle.IsToggled ? "(switch on)" : "(switch off)", toggle, () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case Slider slider:
                    Add($"<slider {slider.Minimum}..{slider.Maximum}: {slider.Value}>", slider);
                    return;
                case Picker picker:
                    var items = picker.ItemsSource?.Cast<object>().Select(picker.ItemDisplayBinding == null ? (Func<object, string>)(o => o?.ToString()) : o => Display(picker, o)).ToList() ?? picker.Items.ToList();
                    Add($"{{{picker.Title}: {(picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : "")}}} ({string.Join(" | ", items)})", picker);
                    return;
                case Image image:
                    Add(ImageName(image.Source) is string name ? $"(image {name})" : null, image, Tapper(image) ?? rowTap);
                    return;
                case ListView list:
                    WalkList(list);
                    return;
                case CarouselView carousel:
                    var cards = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    if (carousel.Position >= 0 && carousel.Position < cards.Count)
                    {
                        Add($"(card {carousel.Position + 1}/{cards.Count})", carousel);
                        Walk(ItemView(carousel, cards[carousel.Position]), rowTap);
                    }
                    return;
                case ItemsView itemsView:
                    foreach (var item in itemsView.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                        Walk(ItemView(itemsView, item), Tapper(itemsView) ?? (itemsView is SelectableItemsView selectable ? () => selectable.SelectedItem = item : rowTap));
                    return;
            }

            var tap = element is View view ? Tapper(view) ?? rowTap : rowTap;
            switch (element)
            {
                case ContentView contentView:
                    Walk(contentView.Content, tap);
                    return;
                case ScrollView scroll:
                    Walk(scroll.Content, tap);
                    return;
                case Layout<View> layout:
                    foreach (var child in layout.Children)
                        Walk(child, tap);
                    return;
            }
        }

        private static string Display(Picker picker, object item)
        {
            var probe = new Label { BindingContext = item };
            // A binding applies to one target only: the probe takes a copy of the picker's.
            var binding = (Binding)picker.ItemDisplayBinding;
            probe.SetBinding(Label.TextProperty, new Binding(binding.Path, BindingMode.OneWay, binding.Converter, binding.ConverterParameter, binding.StringFormat));
            return probe.Text;
        }

        /// <summary>The action of the view's own tap gesture, if it has one.</summary>
        private static Action Tapper(View view)
        {
            // A tap runs the first tap gesture once, whatever its NumberOfTapsRequired. So a
            // gesture that wants a double tap on the phone fires here on a single tap, and any
            // further tap gestures on the view are never run.
            var gesture = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (gesture == null)
                return null;
            return () => typeof(TapGestureRecognizer).GetMethod("SendTapped", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .Invoke(gesture, new object[] { view });
        }

        private void WalkList(ListView list)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    if (group.HeaderContent is Cell header)
                        WalkCell(header, null);
                    for (var i = 0; i < group.Count; i++)
                    {
                        var (groupIndex, index, cell) = (g, i, group[i]);
                        WalkCell(cell, () => list.NotifyRowTapped(groupIndex, index, cell));
                    }
                }
                return;
            }
            for (var i = 0; i < templated.Count; i++)
            {
                var (index, cell) = (i, templated[i]);
                WalkCell(cell, () => list.NotifyRowTapped(index, cell));
            }
        }

        private void WalkCell(Cell cell, Action rowTap)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    Walk(viewCell.View, rowTap);
                    break;
                case TextCell textCell:
                    Add(textCell.Text, textCell, rowTap);
                    Add(textCell.Detail, textCell, rowTap);
                    break;
            }
        }

        /// <summary>The view of one item of a collection or carousel, kept while the item lives.</summary>
        private View ItemView(ItemsView itemsView, object item)
        {
            if (item == null)
                return null;
            if (_itemViews.TryGetValue(item, out var view) && view.Parent == itemsView)
                return view;
            var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
            view = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
            view.BindingContext = item;
            view.Parent = itemsView;
            _itemViews.AddOrUpdate(item, view);
            return view;
        }

        /// <summary>The resource or file name of an image, as the app asked for it.</summary>
        private static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case StreamImageSource stream:
                    return CapturedName(stream.Stream);
                default:
                    return null;
            }
        }

        /// <summary>The resource name that the stream's delegate captured (FromResource wraps it in FromStream).</summary>
        private static string CapturedName(Delegate loader)
        {
            foreach (var value in loader?.Target?.GetType().GetFields().Select(f => f.GetValue(loader.Target)) ?? Enumerable.Empty<object>())
            {
                if (value is string name)
                    return name.Replace("ZalbeVel.Core.Images.", "");
                if (value is Delegate inner && CapturedName(inner) is string innerName)
                    return innerName;
            }
            return null;
        }

        #endregion

        #region Input

        /// <summary>Runs one command of the user (README.md) and waits until the app is idle.</summary>
        public void Do(string command)
        {
            command = command.Trim();
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var argument = space < 0 ? "" : command.Substring(space + 1).Trim();
            if (verb != "show")
                Screen();
            switch (verb)
            {
                case "tap":
                    Tap(argument);
                    break;
                case "type":
                    Type(argument);
                    break;
                case "pick":
                    Pick(argument);
                    break;
                case "slide":
                    var (slider, value) = Target<Slider>(argument);
                    slider.Value = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "swipe":
                    var carousel = Find<CarouselView>(_ => true);
                    var cards = carousel.ItemsSource?.Cast<object>().Count() ?? 0;
                    carousel.Position = Math.Max(0, Math.Min(cards - 1, carousel.Position + (argument == "back" ? -1 : 1)));
                    break;
                case "back":
                    if (!Application.Current.MainPage.SendBackButtonPressed())
                        CloseApplicationService.Closed = true;
                    break;
                case "push":
                    var parts = argument.Split('|');
                    Push.Deliver(new Dictionary<string, string> { { "title", parts[0].Trim() }, { "message", parts.Length > 1 ? parts[1].Trim() : "" } });
                    break;
                case "show":
                    break;
                default:
                    throw new ArgumentException($"unknown command {verb}");
            }
            Settle();
        }

        private void Tap(string text)
        {
            var (name, rank) = Ranked(text);
            if (Alert != null)
            {
                var alert = Alert;
                if (!Same(name, alert.Accept) && !Same(name, alert.Cancel))
                    throw new ArgumentException($"the alert has no button {name}");
                _alerts.Remove(alert);
                alert.SetResult(Same(name, alert.Accept));
                return;
            }
            var shown = Match(name, rank);
            if (shown.Tap == null)
                throw new ArgumentException($"nothing happens on a tap on {shown.Text}");
            if (!Enabled(shown.Element))
                throw new ArgumentException($"{shown.Text} is disabled: the tap does nothing");
            shown.Tap();
        }

        private void Type(string argument)
        {
            var (entry, value) = Target<InputView>(argument);
            // A numeric keyboard offers digits, signs, the decimal point and comma and space alone.
            var key = value.FirstOrDefault(c => !char.IsDigit(c) && "+-*/., ".IndexOf(c) < 0);
            if (entry.Keyboard == Keyboard.Numeric && key != default(char))
                throw new ArgumentException($"the numeric keyboard has no key {key}");
            // The whole text is set in one change, so bindings see one update instead of one per
            // key as the user types on the phone.
            entry.SetValue(entry is Editor ? Editor.TextProperty : entry is SearchBar ? SearchBar.TextProperty : Entry.TextProperty, value);
            // Typing always ends with the search or Completed event, as if the user had pressed
            // the search or return key each time. On the phone these fire only when that key is
            // pressed, and an editor gets no Completed at all here.
            if (entry is SearchBar search)
                search.OnSearchButtonPressed();
            else if (entry is Entry field)
                field.SendCompleted();
        }

        private void Pick(string argument)
        {
            var (picker, value) = Target<Picker>(argument);
            var index = -1;
            for (var i = 0; i < (picker.ItemsSource?.Count ?? picker.Items.Count); i++)
            {
                var item = picker.ItemsSource != null ? (picker.ItemDisplayBinding == null ? picker.ItemsSource[i]?.ToString() : Display(picker, picker.ItemsSource[i])) : picker.Items[i];
                if (Same(value, item))
                    index = i;
            }
            if (index < 0)
                throw new ArgumentException($"no item {value}");
            picker.SelectedIndex = index;
        }

        /// <summary>"target = value" names the element by its shown text; a lone value goes to the first one.</summary>
        private (T, string) Target<T>(string argument) where T : Element
        {
            var equal = argument.IndexOf('=');
            if (equal < 0)
                return (Find<T>(_ => true), argument);
            var (name, rank) = Ranked(argument.Substring(0, equal).Trim());
            var shown = _shown.Where(s => s.Element is T && s.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).Skip(rank - 1).FirstOrDefault()
                        ?? throw new ArgumentException($"no {typeof(T).Name} {name} on the screen");
            return ((T)shown.Element, argument.Substring(equal + 1).Trim());
        }

        private T Find<T>(Func<T, bool> condition) where T : Element
            => _shown.Select(s => s.Element).OfType<T>().FirstOrDefault(condition)
               ?? (CurrentPage as ContentPage)?.Content?.Descendants().OfType<T>().FirstOrDefault(condition)
               ?? throw new ArgumentException($"no {typeof(T).Name} on the screen");

        private Shown Match(string name, int rank)
        {
            var exact = _shown.Where(s => Same(s.Text.Trim('[', ']'), name) || Same(s.Text, name)).ToList();
            var matches = exact.Count > 0 ? exact : _shown.Where(s => s.Text.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            if (matches.Count < rank)
                throw new ArgumentException($"nothing shows \"{name}\"" + (rank > 1 ? $" #{rank}" : ""));
            return matches[rank - 1];
        }

        /// <summary>"text #2" is the second element that shows text.</summary>
        private static (string, int) Ranked(string text)
        {
            var hash = text.LastIndexOf(" #", StringComparison.Ordinal);
            if (hash > 0 && int.TryParse(text.Substring(hash + 2), out var rank))
                return (text.Substring(0, hash).Trim(), rank);
            return (text.Trim(), 1);
        }

        /// <summary>A view takes touches when it and the views around it are enabled.</summary>
        private static bool Enabled(Element element)
            => !(element is VisualElement visual) || visual.IsEnabled && Enabled(visual.Parent);

        private static bool Same(string a, string b)
            => b != null && string.Equals(a?.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        #endregion

        /// <summary>Writes to the console and keeps a copy of what was written.</summary>
        private class TeeWriter : TextWriter
        {
            public readonly TextWriter Inner;
            private readonly StringBuilder _copy;

            public TeeWriter(TextWriter inner, StringBuilder copy)
            {
                Inner = inner;
                _copy = copy;
            }

            public override Encoding Encoding => Inner.Encoding;

            public override void Write(char value)
            {
                Inner.Write(value);
                lock (_copy)
                    _copy.Append(value);
            }
        }
    }
}
