// Stand-in for the phone, platform and screen: it does what a platform's Forms.Init does,
// creates GARVEDOR's App, shows the current page as text and reads the user's taps and typing
// from standard input, one command a line:
//   tap <button text or image source>, type <placeholder>=<text>, pick <picker title>=<item>,
//   back, quit (or end of input).
// An optional argument names a page class of GARVEDOR.Views to open as the root page.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GARVEDOR;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsoleHost
{
    public static class Phone
    {
        static readonly MainThread mainThread = new MainThread();

        static Phone()
        {
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(mainThread, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"ALERT {alert.Title}: {alert.Message}");
                alert.SetResult(true);
            });
        }

        public static void Main(string[] args)
        {
            Open(args.FirstOrDefault());
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null && Do(line))
                Console.Write(Screen());
        }

        /// <summary>Starts the app as a phone does; a page class of GARVEDOR.Views, when named, opens as the root page.</summary>
        public static void Open(string page = null) => Run(() =>
        {
            var app = new App();
            // As a platform's renderers do, so that a page's alerts are shown.
            app.DescendantAdded += (sender, e) => { if (e.Element is Page added) added.IsPlatformEnabled = true; };
            foreach (var shown in Elements(app.MainPage).OfType<Page>())
                shown.IsPlatformEnabled = true;
            if (page != null)
                app.MainPage = new NavigationPage((Page)Activator.CreateInstance(typeof(App).Assembly.GetType("GARVEDOR.Views." + page, true)));
        });

        /// <summary>Carries out one command, with the async work that it starts; false when the app is left.</summary>
        public static bool Do(string line)
        {
            var words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            var pair = argument.Split('=', 2);
            var views = Elements(CurrentPage).ToList();
            bool open = true;
            Run(() =>
            {
                switch (words[0])
                {
                    case "tap":
                        var button = views.OfType<Button>().FirstOrDefault(b => b.Text == argument) as IButtonController
                            ?? views.OfType<ImageButton>().FirstOrDefault(b => Source(b) == argument);
                        if (button == null) Console.WriteLine("no button " + argument);
                        else button.SendClicked();
                        break;
                    case "type":
                        var entry = views.OfType<Entry>().FirstOrDefault(e => e.Placeholder == pair[0]);
                        if (entry == null || pair.Length < 2) Console.WriteLine("no entry " + pair[0]);
                        // The phone's keyboard stops at the entry's MaxLength.
                        else entry.Text = pair[1].Substring(0, Math.Min(pair[1].Length, entry.MaxLength));
                        break;
                    case "pick":
                        var picker = views.OfType<Picker>().FirstOrDefault(p => p.Title == pair[0]);
                        int index = picker == null || pair.Length < 2 ? -1 : picker.Items.IndexOf(pair[1]);
                        if (index < 0) Console.WriteLine("no item " + argument);
                        else picker.SelectedIndex = index;
                        break;
                    case "back":
                        // Back on the first page leaves the app, as a phone does.
                        open = Application.Current.MainPage.SendBackButtonPressed();
                        break;
                    case "quit":
                        open = false;
                        break;
                    default:
                        Console.WriteLine("commands: tap <button>, type <placeholder>=<text>, pick <title>=<item>, back, quit");
                        break;
                }
            });
            return open;
        }

        /// <summary>The current page as text, as ../shared/DESIGN.md describes the screen.</summary>
        public static string Screen()
        {
            var page = CurrentPage;
            var lines = new List<string> { $"== {page.GetType().Name} {page.Title}".TrimEnd() };
            foreach (var element in Elements(page))
            {
                switch (element)
                {
                    case Label label when !string.IsNullOrEmpty(label.Text): lines.Add(label.Text); break;
                    case Entry entry: lines.Add($"[{entry.Placeholder}: {entry.Text}]"); break;
                    case Button button: lines.Add($"({button.Text})"); break;
                    case ImageButton imageButton: lines.Add($"({Source(imageButton)})"); break;
                    case Picker picker:
                        lines.Add($"<{picker.Title}: {(picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex])}>");
                        lines.AddRange(picker.Items.Select(item => "  - " + item));
                        break;
                    case ListView list:
                        foreach (var item in list.ItemsSource ?? new object[0])
                        {
                            var cell = (Cell)list.ItemTemplate.CreateContent();
                            cell.BindingContext = item;
                            lines.Add("- " + string.Join(" | ", Elements(cell).OfType<Label>().Select(l => l.Text)));
                        }
                        break;
                    case WebView web: lines.Add($"web {(web.Source as UrlWebViewSource)?.Url}"); break;
                }
            }
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        static Page CurrentPage => Application.Current.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current.MainPage;

        static string Source(ImageButton button) => (button.Source as FileImageSource)?.File;

        // The page's views in the order that they stand in it; a list's rows come from its items.
        static IEnumerable<Element> Elements(Element element) =>
            new[] { element }.Concat(element is ListView ? new Element[0]
                : ((IElementController)element).LogicalChildren.SelectMany(Elements));

        static void Run(Action action)
        {
            SynchronizationContext.SetSynchronizationContext(mainThread);
            action();
            mainThread.RunUntilIdle();
        }

        /// <summary>
        /// The phone's main thread: async handlers start and end on it (OperationStarted,
        /// OperationCompleted), and their continuations are posted to it.
        /// </summary>
        class MainThread : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            int operations;

            public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));

            public override void OperationStarted() => Interlocked.Increment(ref operations);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
                queue.Add((_ => { }, null));
            }

            public void RunUntilIdle()
            {
                while (Volatile.Read(ref operations) > 0 || queue.Count > 0)
                {
                    var (callback, state) = queue.Take();
                    callback(state);
                }
            }
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            public string RuntimePlatform => "Console";
            public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Ticker CreateTicker() => throw new NotImplementedException();
            public string GetHash(string input) => throw new NotImplementedException();
            public string GetMD5Hash(string input) => throw new NotImplementedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotImplementedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotImplementedException();
            public void OpenUriAction(Uri uri) => throw new NotImplementedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotImplementedException();
            public void QuitApplication() => throw new NotImplementedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotImplementedException();
        }
    }
}
