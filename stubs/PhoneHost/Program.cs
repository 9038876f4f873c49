// Stand-in for the phone itself: starts SydeTra's App on the phone-platform stand-in and shows it
// as text. Commands on standard input: menu [title], tap <button text, toolbar item or x:Name>,
// type <x:Name> <text or date>, select <row number or text>, back, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PhonePlatform;
using SydeTra;
using Xamarin.Forms;

static class Program
{
    static void Main(string[] args)
    {
        Phone.Start(args.FirstOrDefault() ?? "Android");
        Phone.Run(() => new App());
        Phone.WaitIdle();
        Console.WriteLine(Phone.Run(Screen.Print));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            try { Phone.Run(() => Screen.Do(line.Trim())); }
            catch (Exception e) { Console.WriteLine("[no se pudo] " + e.Message); }
            Phone.WaitIdle();
            Console.WriteLine(Phone.Run(Screen.Print));
        }
    }
}

public static class Screen
{
    static Page Main => Application.Current.MainPage;

    /// <summary>The page the user sees: the top modal, else the detail's current page, or the menu when presented.</summary>
    public static Page Top()
    {
        var modal = Main.Navigation.ModalStack.LastOrDefault();
        return Current(modal ?? Main);
    }

    static Page Current(Page page)
    {
        switch (page)
        {
            case MasterDetailPage md: return md.IsPresented ? md.Master : Current(md.Detail);
            case NavigationPage nav: return Current(nav.CurrentPage);
            default: return page;
        }
    }

    public static void Do(string command)
    {
        var parts = command.Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        var page = Top();
        switch (parts[0])
        {
            case "menu":
                var md = (MasterDetailPage)Main;
                md.IsPresented = true;
                if (arg.Length > 0)
                    Select(Views(md.Master).OfType<ListView>().First(), arg);
                break;
            case "tap":
                Tap(page, arg);
                break;
            case "type":
                var words = arg.Split(' ', 2);
                var field = Named(page, words[0]) ?? throw new ArgumentException("no hay " + words[0]);
                if (field is DatePicker picker)
                    picker.Date = DateTime.Parse(words[1]);
                else
                    ((Entry)field).Text = words.Length > 1 ? words[1] : "";
                break;
            case "select":
                Select(Views(page).OfType<ListView>().First(), arg);
                break;
            case "back":
                // The back command pops pages or closes the menu directly and never calls
                // SendBackButtonPressed. A page's OnBackButtonPressed override therefore does not
                // run here, unlike the Android back button, which asks the current page first.
                if (Main.Navigation.ModalStack.Count > 0 && Current(Main.Navigation.ModalStack.Last()).Navigation.NavigationStack.Count <= 1)
                    Main.Navigation.PopModalAsync();
                else if (Main is MasterDetailPage m && m.IsPresented)
                    m.IsPresented = false;
                else
                    page.Navigation.PopAsync();
                break;
            default:
                throw new ArgumentException("orden desconocida: " + parts[0]);
        }
    }

    static void Select(ListView list, string row)
    {
        var items = list.ItemsSource.Cast<object>().ToList();
        // Setting SelectedItem raises ItemSelected only. A finger tap on a row in Xamarin.Forms
        // also raises ItemTapped, which never fires here.
        list.SelectedItem = int.TryParse(row, out var n) ? items[n - 1] : items.First(i => Text(Cell(list, i)).Contains(row));
    }

    static void Tap(Page page, string target)
    {
        var item = page.ToolbarItems.FirstOrDefault(t => t.Text == target);
        if (item != null)
        {
            ((IMenuItemController)item).Activate();
            return;
        }
        // A view found by its field name is tapped even when IsVisible is false or its opacity is
        // 0, which a touch on a real screen could not do.
        var view = Named(page, target) as View
            ?? Views(page).OfType<Button>().FirstOrDefault(b => b.Text == target)
            ?? Views(page).OfType<View>().FirstOrDefault(v => v.GestureRecognizers.Count > 0 && (Text(v) == target || v is Image i && Source(i) == target))
            ?? throw new ArgumentException("no hay " + target);
        if (view is Button button)
            button.SendClicked();
        else
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
    }

    /// <summary>An element by its x:Name: the field that the page's code keeps for it.</summary>
    static object Named(Page page, string name) =>
        page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(page);

    static IEnumerable<Element> Views(Element root) => root.Descendants();

    static string Source(Image image) => (image.Source as FileImageSource)?.File;

    public static string Print()
    {
        var page = Top();
        var names = page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Where(f => typeof(Element).IsAssignableFrom(f.FieldType))
            .Select(f => (f.Name, Value: f.GetValue(page))).Where(f => f.Value != null)
            .GroupBy(f => f.Value).ToDictionary(g => g.Key, g => g.First().Name);
        var lines = new List<string> { $"==== [{Phone.Platform}] {page.Title} ====" };
        if (Main.Navigation.ModalStack.Count > 0)
            lines[0] += " (modal)";
        if (page.ToolbarItems.Count > 0)
            lines.Add("  menú: " + string.Join(", ", page.ToolbarItems.Select(t => $"[{t.Text}]")));
        if (page is TabbedPage tabs)
            foreach (var tab in tabs.Children)
            {
                lines.Add($"  -- pestaña {tab.Title} --");
                Print(((ContentPage)tab).Content, "  ", lines, names);
            }
        else if (page is ContentPage content)
            Print(content.Content, "  ", lines, names);
        return string.Join(Environment.NewLine, lines);
    }

    static void Print(Element element, string indent, List<string> lines, Dictionary<object, string> names)
    {
        if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity == 0))
            return;
        switch (element)
        {
            case ListView list:
                var row = 0;
                foreach (var item in (list.ItemsSource ?? new object[0]).Cast<object>())
                    lines.Add($"{indent}{++row}. {Text(Cell(list, item)).Replace("\r", "").Replace("\n", " ")}");
                if (row == 0)
                    lines.Add(indent + "(lista vacía)");
                return;
            case StackLayout stack when stack.Orientation == StackOrientation.Horizontal && stack.Children.All(c => c is Label):
                lines.Add(indent + Text(stack));
                return;
            case Label label when !string.IsNullOrEmpty(Text(label)):
                lines.Add(indent + Text(label));
                return;
            case Button button:
                lines.Add($"{indent}[ {button.Text} ]");
                return;
            case Entry entry:
                lines.Add($"{indent}<{(names.TryGetValue(entry, out var entryName) ? entryName : "entrada")}: {entry.Text}>");
                return;
            case Image image:
                var frame = image.Parent as VisualElement;
                var name = frame != null && names.TryGetValue(frame, out var frameName) ? frameName + " " : "";
                lines.Add($"{indent}({name}{Source(image)}){(frame is Frame && frame.BackgroundColor != Color.Default ? " *" : "")}");
                return;
        }
        foreach (var child in element.LogicalChildren)
            Print(child, indent, lines, names);
    }

    static View Cell(ListView list, object item)
    {
        var content = list.ItemTemplate.CreateContent();
        var view = content is ViewCell cell ? cell.View : (View)content;
        view.BindingContext = item;
        return view;
    }

    /// <summary>The visible texts under an element, on one line.</summary>
    static string Text(Element element)
    {
        if (element is VisualElement v && (!v.IsVisible || v.Opacity == 0))
            return "";
        if (element is Label label)
            return label.FormattedText?.ToString() ?? label.Text ?? "";
        return string.Join(" ", element.LogicalChildren.Select(Text).Where(t => t.Length > 0));
    }
}
