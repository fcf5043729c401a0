// The stand-in phone's screen: the page on top drawn as text, Appearing sent as a platform sends
// it, the app's exported renderers and effects run for the views on screen, and the typed
// touches that act on those views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace SleepyBaby.Device
{
    class Screen
    {
        readonly string title;
        readonly ConditionalWeakTable<Element, object> natives = new ConditionalWeakTable<Element, object>();
        readonly List<Element> onScreen = new List<Element>();
        Xamarin.Forms.Application app;
        Page shown;

        public Screen(string title)
        {
            this.title = title;
        }

        public void Attach(Xamarin.Forms.Application application)
        {
            app = application;
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(app.MainPage))
                    Show(app.MainPage);
            };
            app.ModalPushed += (s, e) => Show(e.Modal);
            app.ModalPopped += (s, e) => Show(Top);
            Show(app.MainPage);
        }

        Page Top => app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

        void Show(Page page)
        {
            shown?.SendDisappearing();
            shown = page;
            page.SendAppearing();
        }

        public string Render()
        {
            onScreen.Clear();
            var text = new StringBuilder($"==== {title} ====\n");
            Draw(Top, text, "");
            return text.Append("====\n").ToString();
        }

        void Draw(Element element, StringBuilder text, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            onScreen.Add(element);
            Run(element);
            switch (element)
            {
                case TabbedPage tabs:
                    text.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(p => p == tabs.CurrentPage ? $"[{p.Title}]" : p.Title)));
                    Draw(tabs.CurrentPage, text, indent);
                    break;
                case ContentPage page:
                    Draw(page.Content, text, indent);
                    break;
                case ScrollView scroll:
                    Draw(scroll.Content, text, indent);
                    break;
                case Grid grid when grid.Children.Count > 0 && grid.Children.All(c => c is Button):
                    // A grid of buttons (a tile board) is drawn as its rows, "[ ]" for an empty cell.
                    for (int row = 0; row <= grid.Children.Max(Grid.GetRow); row++)
                        text.AppendLine(indent + string.Join(" ", Enumerable.Range(0, grid.Children.Max(Grid.GetColumn) + 1).Select(col => $"[{grid.Children.OfType<Button>().FirstOrDefault(b => Grid.GetRow(b) == row && Grid.GetColumn(b) == col)?.Text ?? " "}]")));
                    onScreen.AddRange(grid.Children);
                    break;
                case Layout<Xamarin.Forms.View> layout:
                    foreach (var child in layout.Children)
                        Draw(child, text, indent);
                    break;
                case Label label when !string.IsNullOrEmpty(label.Text):
                    text.AppendLine($"{indent}{label.Text}");
                    break;
                case Button button:
                    text.AppendLine($"{indent}[{(string.IsNullOrEmpty(button.Text) ? (button.ImageSource as FileImageSource)?.File : button.Text)}]");
                    break;
                case SearchBar search:
                    text.AppendLine($"{indent}search: \"{search.Text}\" ({search.Placeholder})");
                    break;
                case Picker picker:
                    text.AppendLine($"{indent}picker: {picker.SelectedItem} ({string.Join(", ", picker.Items)})");
                    break;
                case Stepper stepper:
                    var tint = natives.TryGetValue(stepper, out var native) ? ((LinearLayout)native).GetChildAt(0).Background.ColorFilter : null;
                    text.AppendLine($"{indent}stepper: {stepper.Value} (tint {tint?.ToString() ?? "none"})");
                    break;
                case ActivityIndicator busy when busy.IsRunning:
                    text.AppendLine($"{indent}(busy)");
                    break;
                case ListView list:
                    Draw(list.Header as Element, text, indent);
                    DrawRows(list, text, indent);
                    break;
                case Xamarin.Forms.View view when natives.TryGetValue(view, out var control):
                    text.AppendLine($"{indent}[{control.GetType().Name}]");
                    break;
            }
        }

        void DrawRows(ListView list, StringBuilder text, string indent)
        {
            var items = (ITemplatedItemsList<Cell>)list.TemplatedItems;
            for (int g = 0; g < items.Count; g++)
            {
                text.AppendLine($"{indent}# {(items[g] as TextCell)?.Text}");
                foreach (var cell in items.GetGroup(g).OfType<TextCell>())
                    text.AppendLine($"{indent}  - {cell.Text} | {cell.Detail}{Picture(cell as ImageCell)}");
            }
        }

        static string Picture(ImageCell cell)
        {
            switch (cell?.ImageSource)
            {
                case UriImageSource uri: return $" | {uri.Uri}";
                case StreamImageSource stream: return stream.Stream(CancellationToken.None).Result != null ? " | picture" : " | no picture";
                default: return "";
            }
        }

        /// <summary>
        /// Runs the app's exported renderer for a view once, and gives views with effects a
        /// native control for the effects to attach to.
        /// </summary>
        void Run(Element element)
        {
            if (natives.TryGetValue(element, out _) || !(element is VisualElement visual))
                return;
            var rendererType = Registrar.Registered.GetHandlerType(element.GetType());
            if (rendererType != null)
            {
                // The renderer gets its element but is never measured, laid out or drawn. On
                // Android the platform does all three.
                var renderer = Activator.CreateInstance(rendererType, Android.App.Application.Context);
                rendererType.GetMethod("SetElement").Invoke(renderer, new object[] { visual });
                natives.Add(element, rendererType.GetProperty("Control").GetValue(renderer));
            }
            else if (visual.Effects.Count > 0)
            {
                var layout = new LinearLayout();
                layout.AddView(new Android.Views.View());
                layout.AddView(new Android.Views.View());
                natives.Add(element, layout);
                ((IElementController)visual).EffectControlProvider = new EffectControl(layout);
            }
        }

        class EffectControl : IEffectControlProvider
        {
            readonly LinearLayout control;

            public EffectControl(LinearLayout control)
            {
                this.control = control;
            }

            public void RegisterEffect(Effect effect)
            {
                if (effect is PlatformEffect platform)
                    typeof(PlatformEffect<ViewGroup, Android.Views.View>).GetProperty("Control").GetSetMethod(true).Invoke(platform, new object[] { control });
            }
        }

        T Find<T>(Func<T, bool> match, string what) where T : Element
        {
            return onScreen.OfType<T>().FirstOrDefault(match) ?? throw new ArgumentException($"no {what} on screen");
        }

        public void Run(string command)
        {
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var arg = space < 0 ? "" : command.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tab":
                    var tabs = Find<TabbedPage>(t => true, "tabs");
                    var page = tabs.Children.FirstOrDefault(p => string.Equals(p.Title, arg, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException($"no tab {arg}");
                    tabs.CurrentPage.SendDisappearing();
                    tabs.CurrentPage = page;
                    page.SendAppearing();
                    break;
                case "tap":
                    var list = Find<ListView>(l => true, "list");
                    var items = (ITemplatedItemsList<Cell>)list.TemplatedItems;
                    for (int g = 0; g < items.Count; g++)
                    {
                        var group = items.GetGroup(g);
                        for (int i = 0; i < group.Count; i++)
                        {
                            if (group[i] is TextCell cell && string.Equals(cell.Text, arg, StringComparison.OrdinalIgnoreCase))
                            {
                                list.NotifyRowTapped(g, i, cell);
                                return;
                            }
                        }
                    }
                    throw new ArgumentException($"no row {arg}");
                case "press":
                    var button = Find<Button>(b => b.IsEnabled && (b.Text == arg || (b.ImageSource as FileImageSource)?.File == arg), $"button {arg}");
                    button.SendPressed();
                    button.SendClicked();
                    button.SendReleased();
                    break;
                case "type":
                    Find<SearchBar>(s => true, "search box").Text = arg;
                    break;
                case "pick":
                    var picker = Find<Picker>(p => true, "picker");
                    picker.SelectedIndex = picker.Items.IndexOf(arg) >= 0 ? picker.Items.IndexOf(arg) : throw new ArgumentException($"no item {arg}");
                    break;
                case "step":
                    Find<Stepper>(s => true, "stepper").Value = double.Parse(arg);
                    break;
                case "refresh":
                    ((IListViewController)Find<ListView>(l => l.IsPullToRefreshEnabled, "list")).SendRefreshing();
                    break;
                case "back":
                    if (app.MainPage.Navigation.ModalStack.Count == 0)
                        throw new ArgumentException("nothing to close");
                    app.MainPage.Navigation.PopModalAsync();
                    break;
                case "wait":
                    Looper.MainLooper.Advance(TimeSpan.FromSeconds(double.Parse(arg)));
                    break;
                default:
                    throw new ArgumentException($"unknown command {verb}");
            }
        }
    }
}
