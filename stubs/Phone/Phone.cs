// Stand-in for the Android phone that runs the app. It does Android's part of the start: creates
// MainApplication, calls OnCreate, creates the window and gives the window and each page on screen
// a handler, so that pages navigate and alerts reach the phone. It has no renderer: each time the
// app is idle it writes the screen as text, and it reads the user's input from standard input:
//   tap X           taps the visible button whose text or x:Name is X
//   type NAME TEXT  sets the text of the entry named NAME
// While the app asks something (an alert, a permission), the next line answers it.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace CamisaMLS;

public static class Phone
{
    static TaskCompletionSource<string> question;
    static IWindow window;
    static IMauiContext context;

    public static void Main()
    {
        var thread = new PhoneThread();
        question = null;
        Permissions.storage = PermissionStatus.Unknown;
        typeof(Screenshot).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [new PhoneScreenshot()]);
        typeof(Share).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, [new PhoneShare()]);
        SynchronizationContext.SetSynchronizationContext(thread);

        var application = new MainApplication();
        application.OnCreate();
        context = new MauiContext(new ServiceCollection()
            .AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert", (_, _) => Alert)
            .BuildServiceProvider());
        window = application.Application.CreateWindow(new ActivationState(context));
        Attach(window, new WindowHandler());

        while (true)
        {
            thread.RunUntilIdle();
            if (question == null)
            {
                Attach(window.Content, new PageHandler());
                Console.Write(Screen());
            }

            var line = Console.ReadLine();
            if (line == null)
            {
                return;
            }

            if (question != null)
            {
                var asked = question;
                question = null;
                asked.SetResult(line.Trim());
                continue;
            }

            var words = line.Split(' ', 3);
            var page = CurrentPage();
            if (words[0] == "tap")
            {
                var name = line.Substring(3).Trim();
                var button = Visible(page).OfType<Button>().FirstOrDefault(b => b.Text == name || b.StyleId == name);
                if (button == null)
                {
                    Console.WriteLine($"no button {name}");
                    continue;
                }

                ((IButton)button).Clicked();
            }
            else if (words[0] == "type" && words.Length > 1 && page.FindByName(words[1]) is Entry entry)
            {
                entry.Text = words.Length > 2 ? words[2] : "";
            }
            else
            {
                Console.WriteLine($"unknown input: {line}");
            }
        }
    }

    /// <summary>
    /// Writes the question and returns the next input line, which answers it.
    /// </summary>
    public static Task<string> Ask(string text)
    {
        Console.WriteLine(text);
        question = new TaskCompletionSource<string>();
        return question.Task;
    }

    static async Task<bool> Alert(Page page, AlertArguments alert)
    {
        var answer = await Ask($"alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
        return answer == alert.Accept;
    }

    static Page CurrentPage() => window.Content is NavigationPage navigation ? navigation.CurrentPage : (Page)window.Content;

    /// <summary>
    /// The screen as text: the page's class and background colour, then each visible element from
    /// top to bottom.
    /// </summary>
    public static string Screen()
    {
        var page = CurrentPage();
        var screen = new StringBuilder($"== {page.GetType().Name} {page.BackgroundColor?.ToRgbaHex()}\n");
        foreach (var element in Visible(page))
        {
            var line = element switch
            {
                Image image => $"image {image.Source}",
                Label label => $"label \"{label.Text}\" {label.TextColor?.ToRgbaHex()} {label.FontFamily} {label.FontSize}",
                Entry entry => $"entry {entry.StyleId} \"{entry.Text}\" {entry.TextColor?.ToRgbaHex()} {entry.FontFamily} {entry.FontSize}",
                Button button => $"button {button.Text}",
                Plugin.MauiMTAdmob.Controls.MTAdView ad => $"ad {ad.AdsId}",
                _ => null,
            };
            if (line != null)
            {
                screen.AppendLine(line);
            }
        }

        return screen.ToString();
    }

    static IEnumerable<VisualElement> Visible(IVisualTreeElement parent)
    {
        foreach (var child in parent.GetVisualChildren().OfType<VisualElement>().Where(c => c.IsVisible))
        {
            yield return child;
            foreach (var descendant in Visible(child))
            {
                yield return descendant;
            }
        }
    }

    static void Attach(IElement element, IElementHandler handler)
    {
        if (element.Handler == null)
        {
            handler.SetMauiContext(context);
            element.Handler = handler;
        }
    }

    class WindowHandler() : ElementHandler<IWindow, object>(new PropertyMapper<IWindow, WindowHandler>())
    {
        protected override object CreatePlatformElement() => new();
    }

    class PageHandler() : ViewHandler<IView, object>(new PropertyMapper<IView, PageHandler>(), new CommandMapper<IView, PageHandler> { ["RequestNavigation"] = Navigate })
    {
        protected override object CreatePlatformView() => new();

        static void Navigate(PageHandler handler, IView view, object request)
        {
            var stack = ((NavigationRequest)request).NavigationStack;
            foreach (var page in stack)
            {
                Attach(page, new PageHandler());
            }

            ((IStackNavigation)view).NavigationFinished(stack);
        }
    }

    /// <summary>
    /// The phone's UI thread: runs what the app posts to it, and counts the app's async void
    /// handlers so that the phone waits for them before it reads the next line.
    /// </summary>
    class PhoneThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> work = new();
        int operations;

        public override void Post(SendOrPostCallback callback, object state) => work.Add((callback, state));

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public override SynchronizationContext CreateCopy() => this;

        public void RunUntilIdle()
        {
            while (work.TryTake(out var next, operations > 0 && question == null ? Timeout.Infinite : 0))
            {
                next.Item1(next.Item2);
            }
        }
    }
}
