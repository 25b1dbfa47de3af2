// Stand-in for the phone's screen and touch: prints the page on top as text, numbering what can
// be acted on, and takes commands (type, tap, back, menu, wait, quit) from standard input. Alerts,
// action sheets and the device plugins' questions read the next input line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Rg.Plugins.Popup.Services;
using TelneNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Switch = Xamarin.Forms.Switch;

namespace Phone
{
    public sealed class Screen
    {
        /// <summary>Something on the screen that a command can act on.</summary>
        sealed class Target
        {
            public string Kind;
            public string Text;
            public Element Element;
            public ListView List;
            public int Row;
            public Cell Cell;
        }

        readonly MainThread main;
        readonly Progress progress;
        readonly List<Target> targets = new List<Target>();
        readonly List<string> lines = new List<string>();
        Page appearedPage;
        Page shownMainPage;

        public Screen(MainThread main, Progress progress)
        {
            this.main = main;
            this.progress = progress;
            // Alerts are answered on standard input. Only an answer equal to the accept button, in
            // any case, gives true; any other answer, or the end of input, gives false, as cancel
            // would.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine($"Alert: {args.Title} - {args.Message} [{string.Join("/", new[] { args.Accept, args.Cancel }.Where(b => b != null))}]?");
                string answer = Console.ReadLine()?.Trim();
                args.SetResult(args.Accept != null && string.Equals(answer, args.Accept, StringComparison.OrdinalIgnoreCase));
            });
            // An answer that names no button, in any case, resolves to the cancel button, which
            // may be null.
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
            {
                var buttons = args.Buttons.Where(b => b != null).ToList();
                Console.WriteLine($"Action sheet: {args.Title} [{string.Join("/", buttons.Concat(new[] { args.Cancel }).Where(b => b != null))}]?");
                string answer = Console.ReadLine()?.Trim();
                args.SetResult(buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase)) ?? args.Cancel);
            });
        }

        #region Running

        /// <summary>
        /// Runs what the app has queued until it is idle: no progress shown and nothing queued for
        /// a moment. Capped, so a progress that is never hidden can't hang the phone.
        /// </summary>
        public void Pump(TimeSpan? atLeast = null)
        {
            var clock = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                if (main.RunOne(TimeSpan.FromMilliseconds(20)))
                {
                    quiet.Restart();
                }
                else if (!progress.IsShowing && quiet.ElapsedMilliseconds >= 150 && clock.Elapsed >= (atLeast ?? TimeSpan.Zero))
                {
                    return;
                }
            }
        }

        /// <summary>Pumps, then tells the page that left the top and the one now on top.</summary>
        public void Settle(TimeSpan? atLeast = null)
        {
            Pump(atLeast);
            // A device raises Disappearing and Appearing by itself. Here they are sent by hand to
            // the page that left the top and to the new top page, in up to ten rounds, so a page
            // that navigates as it appears is followed.
            for (int i = 0; i < 10; i++)
            {
                var app = Application.Current;
                if (app.MainPage != shownMainPage)
                {
                    // A new main page replaces the whole screen: no earlier modal page stays.
                    shownMainPage = app.MainPage;
                    while (app.MainPage.Navigation.ModalStack.Count > 0)
                    {
                        app.MainPage.Navigation.PopModalAsync(false);
                    }
                }
                // The platform takes every page it shows; only then does a page raise its alerts.
                foreach (var page in Chain(true).Concat(Chain(false)).Append(app.MainPage))
                {
                    page.IsPlatformEnabled = true;
                }
                var top = Chain(false).Last();
                if (top == appearedPage)
                {
                    return;
                }
                appearedPage?.SendDisappearing();
                appearedPage = top;
                top.SendAppearing();
                Pump();
            }
        }

        /// <summary>The pages from the main page (or top modal) down to the one on top.</summary>
        List<Page> Chain(bool showMenu)
        {
            var page = Application.Current.MainPage;
            var modals = page.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                page = modals[modals.Count - 1];
            }
            var chain = new List<Page> { page };
            while (true)
            {
                if (page is MasterDetailPage md)
                    page = showMenu && md.IsPresented ? md.Master : md.Detail;
                else if (page is NavigationPage np)
                    page = np.CurrentPage;
                else if (page is TabbedPage tp)
                    page = tp.CurrentPage;
                else
                    return chain;
                if (page == null)
                    return chain;
                chain.Add(page);
            }
        }

        #endregion

        #region Printing

        public void Print()
        {
            targets.Clear();
            lines.Clear();
            foreach (var page in Chain(true))
            {
                if (!(page is NavigationPage) && !(page is MasterDetailPage))
                {
                    lines.Add($"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ==");
                }
                foreach (var item in page.ToolbarItems)
                {
                    Add("toolbar", item.Text, item, "");
                }
                if (page is TabbedPage tabs)
                {
                    foreach (var child in tabs.Children)
                    {
                        Add("tab", child.Title, child, "", child == tabs.CurrentPage ? " (shown)" : "");
                    }
                }
                if (page is ContentPage content)
                {
                    Render(content.Content, "");
                }
            }
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                lines.Add("-- popup --");
                Render(popup.Content, "");
            }
            Console.WriteLine(string.Join(Environment.NewLine, lines));
        }

        void Add(string kind, string text, Element element, string indent, string suffix = "", ListView list = null, int row = 0, Cell cell = null)
        {
            targets.Add(new Target { Kind = kind, Text = text ?? "", Element = element, List = list, Row = row, Cell = cell });
            // A row is named by its texts for tap, and shows them on the lines below.
            lines.Add($"{indent}[{targets.Count}] {kind}" + (kind == "row" ? "" : $" {text}{suffix}"));
        }

        void Render(Element element, string indent)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
            {
                return;
            }
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                Add("tap", TapText(view), view, indent);
            }
            switch (element)
            {
                case Label label:
                    string text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(text))
                        lines.Add(indent + text);
                    break;
                case Entry entry:
                    Add("entry", entry.Placeholder, entry, indent, ": " + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text));
                    break;
                case Editor editor:
                    Add("editor", editor.Placeholder, editor, indent, ": " + editor.Text);
                    break;
                case SearchBar search:
                    Add("search", search.Placeholder, search, indent, ": " + search.Text);
                    break;
                case Button button:
                    Add("button", button.Text, button, indent);
                    break;
                case Switch toggle:
                    Add("switch", SiblingText(toggle), toggle, indent, toggle.IsToggled ? " on" : " off");
                    break;
                case Image image:
                    string source = SourceText(image.Source);
                    if (source != "")
                        lines.Add(indent + "image " + source);
                    break;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        var cell = cells[i];
                        var rowTexts = cell is ViewCell vc ? Texts(vc.View) : new List<string> { (cell as TextCell)?.Text };
                        Add("row", string.Join(" ", rowTexts), list, indent, "", list, i, cell);
                        if (cell is ViewCell viewCell)
                            Render(viewCell.View, indent + "    ");
                    }
                    break;
                case ContentPage page:
                    Render(page.Content, indent);
                    break;
                case ContentView contentView:
                    Render(contentView.Content, indent);
                    break;
                case ScrollView scroll:
                    Render(scroll.Content, indent);
                    break;
                case Layout<View> layout:
                    foreach (var child in layout.Children)
                        Render(child, indent);
                    break;
            }
        }

        static string SourceText(ImageSource source)
        {
            switch (source)
            {
                case UriImageSource uri: return uri.Uri?.ToString() ?? "";
                case FileImageSource file: return file.File ?? "";
                case StreamImageSource _: return "(photo)";
                default: return "";
            }
        }

        /// <summary>The visible texts of a view and what it holds.</summary>
        static List<string> Texts(Element element)
        {
            var texts = new List<string>();
            if (element is VisualElement visual && !visual.IsVisible)
                return texts;
            if (element is Label label && !string.IsNullOrWhiteSpace(label.Text))
                texts.Add(label.Text);
            if (element is Button button)
                texts.Add(button.Text);
            foreach (var child in ((IElementController)element).LogicalChildren)
                texts.AddRange(Texts(child));
            return texts;
        }

        /// <summary>A tap area is named by its own texts, else by what shares its grid cell.</summary>
        static string TapText(View view)
        {
            var texts = Texts(view);
            if (texts.Count == 0 && view.Parent is Grid grid)
            {
                texts = grid.Children.Where(c => c != view && Grid.GetRow(c) == Grid.GetRow(view) && Grid.GetColumn(c) == Grid.GetColumn(view)).SelectMany(Texts).ToList();
            }
            return texts.Count > 0 ? string.Join(" ", texts) : view.GetType().Name.ToLowerInvariant();
        }

        static string SiblingText(View view)
        {
            return view.Parent is Layout<View> layout ? string.Join(" ", layout.Children.Where(c => c != view).SelectMany(Texts)) : "";
        }

        #endregion

        #region Commands

        /// <summary>Carries out one command line; false once the phone should stop.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0].ToLowerInvariant())
            {
                case "":
                    return true;
                case "quit":
                    return false;
                case "wait":
                    Settle(TimeSpan.FromSeconds(2));
                    return true;
                case "menu":
                    if (Application.Current.MainPage is MasterDetailPage menu)
                        menu.IsPresented = true;
                    break;
                case "back":
                    Back();
                    break;
                case "tap":
                    Tap(Find(rest, t => t.Kind != "entry" && t.Kind != "editor" && t.Kind != "search"));
                    break;
                case "type":
                    Type(rest);
                    break;
                default:
                    Console.WriteLine("Commands: type <n|placeholder|name> <text>, tap <n|text>, back, menu, wait, quit");
                    return true;
            }
            Settle();
            return true;
        }

        Target Find(string what, Func<Target, bool> fits)
        {
            what = what.Trim();
            if (int.TryParse(what, out int n) && n >= 1 && n <= targets.Count)
                return targets[n - 1];
            return targets.Where(fits).FirstOrDefault(t => string.Equals(t.Text, what, StringComparison.OrdinalIgnoreCase))
                ?? targets.Where(fits).FirstOrDefault(t => t.Text.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new ArgumentException("Nothing on the screen is " + what);
        }

        void Back()
        {
            var app = Application.Current;
            // Back first closes an open menu, then the top modal page, then the deepest navigation
            // stack with more than one page; if none of these applies it does nothing, while
            // Android's back button would leave the app.
            if (app.MainPage is MasterDetailPage menu && menu.IsPresented)
            {
                menu.IsPresented = false;
                return;
            }
            if (app.MainPage.Navigation.ModalStack.Count > 0)
            {
                app.MainPage.Navigation.PopModalAsync();
                return;
            }
            var navigation = Chain(false).OfType<NavigationPage>().LastOrDefault(n => n.StackDepth > 1);
            navigation?.PopAsync();
        }

        void Tap(Target target)
        {
            switch (target.Kind)
            {
                // The tap sends Clicked straight to the button, without the Pressed and Released
                // events a touch would raise.
                case "button":
                    ((IButtonController)target.Element).SendClicked();
                    break;
                case "tap":
                    foreach (var tap in ((View)target.Element).GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped((View)target.Element);
                    break;
                case "toolbar":
                    ((IMenuItemController)target.Element).Activate();
                    break;
                case "row":
                    target.List.NotifyRowTapped(target.Row, target.Cell);
                    break;
                case "tab":
                    ((TabbedPage)target.Element.Parent).CurrentPage = (Page)target.Element;
                    break;
                case "switch":
                    ((Switch)target.Element).IsToggled = !((Switch)target.Element).IsToggled;
                    break;
            }
        }

        /// <summary>type n text, or type placeholder text / type name text (the longest that fits).</summary>
        void Type(string rest)
        {
            string[] words = rest.Split(' ');
            var entries = targets.Where(t => t.Kind == "entry" || t.Kind == "editor" || t.Kind == "search").ToList();
            var page = Chain(false).Last();
            for (int take = words.Length; take >= 1; take--)
            {
                string what = string.Join(" ", words.Take(take));
                string text = string.Join(" ", words.Skip(take));
                var target = int.TryParse(what, out int n) && n >= 1 && n <= targets.Count ? targets[n - 1].Element
                    : entries.FirstOrDefault(t => string.Equals(t.Text, what, StringComparison.OrdinalIgnoreCase))?.Element
                    ?? page.FindByName<InputView>(what);
                if (target is InputView input)
                {
                    input.Text = text;
                    return;
                }
                if (target is SearchBar search)
                {
                    search.Text = text;
                    return;
                }
            }
            throw new ArgumentException("Nothing to type in is " + rest);
        }

        #endregion
    }
}
