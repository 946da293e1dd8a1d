/*
 * xUnit tests drive a real MainForm against Pages.xml and Settings.xml in the program folder,
 * checking page listing, saving, editing, Run, F1 sorting, user commands and the edit dialog.
 * Parallel runs are disabled because every test rewrites those files and shares AppData's static
 * state. Open writes the files before the form exists, since Show raises Load, which reads them.
 * Find and Call reach controls by name and protected handlers through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RegexChk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests {
    static readonly String Folder = AppDomain.CurrentDomain.BaseDirectory;

    // Two pages, the second read-only; Settings.xml with one user command, or none.
    static MainForm Open(String settings = null) {
        File.WriteAllText(Path.Combine(Folder, "Pages.xml"),
            "<ArrayOfAppDataPage><AppDataPage><Name>First</Name><SrcText>b\nc\na</SrcText></AppDataPage>" +
            "<AppDataPage><ReadOnly>true</ReadOnly><Name>Second</Name><SrcText>y\nx</SrcText>" +
            "<Pattern_B_4>last</Pattern_B_4></AppDataPage></ArrayOfAppDataPage>");
        // Deleted first so one test's settings never leak into the next; without the file AppData
        // builds a new AppSettings.
        File.Delete(Path.Combine(Folder, "Settings.xml"));
        if(settings != null) {
            File.WriteAllText(Path.Combine(Folder, "Settings.xml"), settings);
        }

        MainForm form = new MainForm();
        form.Show();
        return form;
    }

    static T Find<T>(Form form, String name) where T : Control {
        // Single requires each searched name to match exactly one control anywhere in the form.
        return (T) form.Controls.Find(name, true).Single();
    }

    // A protected handler, as a key press or the system's message reaches it.
    static void Call(Control control, String method, Object argument) {
        // The method is looked up on Control, so overrides on the form still run through virtual
        // dispatch.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { argument });
    }

    [Fact]
    public void StartListsThePagesAndClosingSavesThem() {
        // With both files gone, Load falls back to ten default pages.
        File.Delete(Path.Combine(Folder, "Pages.xml"));
        File.Delete(Path.Combine(Folder, "Settings.xml"));
        AppData.Load();
        Assert.Equal(10, AppData.Pages.Count);
        Assert.Equal("Page10", AppData.Pages[9].Name);

        MainForm form = Open();
        ListBox pages = Find<ListBox>(form, "ListBoxPages");
        Assert.Equal(new Object[] { "First", "Second" }, pages.Items.Cast<Object>().ToArray());
        Assert.Equal(0, pages.SelectedIndex);

        // Typing stores into page 0 through TextChanged; the "\r\n" checks that line breaks
        // survive saving.
        Find<TextBox>(form, "TextBoxSrcText").Text = "kept\r\nlines";
        // A single space checks that whitespace-only patterns survive the round trip.
        Find<TextBox>(form, "TextBoxPattern_B_1").Text = " ";
        // Closing raises FormClosing, which saves AppData.
        form.Close();

        AppData.Load();
        Assert.Equal("kept\r\nlines", AppData.Pages[0].SrcText);
        Assert.Equal(" ", AppData.Pages[0].Pattern_B_1);
        Assert.Equal("Second", AppData.Pages[1].Name);
        Assert.True(AppData.Pages[1].ReadOnly);
    }

    [Fact]
    public void ChoosingAPageShowsItAndTypingWritesToIt() {
        using(MainForm form = Open()) {
            TextBox patternA2 = Find<TextBox>(form, "TextBoxPattern_A_2");
            // Selecting raises SelectedIndexChanged, which sets CurrentPage and shows the
            // read-only second page.
            Find<ListBox>(form, "ListBoxPages").SelectedIndex = 1;

            Assert.Equal(1, AppData.CurrentPage);
            Assert.Equal("last", Find<TextBox>(form, "TextBoxPattern_B_4").Text);
            Assert.True(patternA2.ReadOnly);
            Assert.True(Find<TextBox>(form, "TextBoxSrcText").ReadOnly);

            Find<ListBox>(form, "ListBoxPages").SelectedIndex = 0;
            Assert.False(patternA2.ReadOnly);
            patternA2.Text = "typed";
            Assert.Equal("typed", AppData.Pages[0].Pattern_A_2);
            // The typed text reaches only the current page.
            Assert.Equal("", AppData.Pages[1].Pattern_A_2);
        }
    }

    [Fact]
    public void RunAppliesThePairsInOrderOrShowsTheError() {
        // A one-second timeout keeps the backtracking case below short.
        using(MainForm form = Open("<AppSettings><Timeout>1</Timeout></AppSettings>")) {
            TextBox result = Find<TextBox>(form, "TextBoxResult");
            Find<TextBox>(form, "TextBoxSrcText").Text = "cat dog";
            Find<TextBox>(form, "TextBoxPattern_A_1").Text = "(\\w+) (\\w+)";
            Find<TextBox>(form, "TextBoxPattern_B_1").Text = "$2 $1";
            // Its A_2 is empty, so Run skips this pair.
            Find<TextBox>(form, "TextBoxPattern_B_2").Text = "skipped, its search is empty";
            Find<TextBox>(form, "TextBoxPattern_A_3").Text = "dog";
            Find<TextBox>(form, "TextBoxPattern_B_3").Text = "DOG";
            Find<Button>(form, "ButtonRun").PerformClick();
            Assert.Equal("DOG cat", result.Text);

            // An unclosed group makes Replace throw ArgumentException.
            Find<TextBox>(form, "TextBoxPattern_A_4").Text = "(";
            Find<Button>(form, "ButtonRun").PerformClick();
            // The shown text must equal the message Regex gives for the same pattern.
            Assert.Equal(Assert.ThrowsAny<ArgumentException>(() => new System.Text.RegularExpressions.Regex("(")).Message, result.Text);

            // Cleared, or the invalid pattern would fail before the timeout case runs.
            Find<TextBox>(form, "TextBoxPattern_A_4").Text = "";
            Find<TextBox>(form, "TextBoxSrcText").Text = new String('a', 40) + "!";
            // Nested quantifiers before a failing "$" backtrack exponentially over forty letters,
            // outlasting the one-second timeout.
            Find<TextBox>(form, "TextBoxPattern_A_1").Text = "(a+)+$";
            Find<Button>(form, "ButtonRun").PerformClick();
            Assert.Contains("timed out", result.Text);
        }
    }

    [Fact]
    public void F1SortsAnEditablePageAndLeavesAReadOnlyOne() {
        using(MainForm form = Open()) {
            // Raises KeyDown on the form itself; page 0's "b\nc\na" should come back sorted.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.F1));
            Assert.Equal(new[] { "a", "b", "c" }, AppData.Pages[0].SrcText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));

            // The second page is read-only, so F1 must leave its text as it was.
            Find<ListBox>(form, "ListBoxPages").SelectedIndex = 1;
            String readOnlyText = AppData.Pages[1].SrcText;
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.F1));
            Assert.Equal(readOnlyText, AppData.Pages[1].SrcText);
        }
    }

    [Fact]
    public void AUserCommandIsInsertedAtTheCaret() {
        using(MainForm form = Open("<AppSettings><RegexUserCommands><AppRegexUserCommand>" +
            "<Pattern>\\d+</Pattern><Description>Digits</Description></AppRegexUserCommand></RegexUserCommands></AppSettings>")) {
            TextBox box = Find<TextBox>(form, "TextBoxPattern_B_3");
            box.Text = "ab";
            // Puts the caret between "a" and "b", where the command's pattern is inserted.
            box.SelectionStart = 1;

            // WM_CONTEXTMENU from the keyboard (lParam -1), as when the user opens the box's menu.
            Call(box, "WndProc", Message.Create(box.Handle, 0x7B, box.Handle, new IntPtr(-1)));
            // The menu holds exactly the one command from Settings.xml.
            Assert.Equal("Digits", box.ContextMenuStrip.Items.Cast<ToolStripItem>().Single().Text);
            // The click handler finds the box through the strip's SourceControl, set when the
            // message opened the menu.
            box.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal("a\\d+b", AppData.Pages[0].Pattern_B_3);
        }
    }

    [Fact]
    public void EditRenamesAndLocksThePageOnOkAndCancelKeepsIt() {
        using(MainForm form = Open()) {
            PageEditDialog dialog = null;
            // ShowDialog blocks, so a timer ticking inside the modal loop finds the dialog and
            // fills it in.
            Timer timer = new Timer { Interval = 100 };
            Button edit = Find<Button>(form, "ButtonEdit");
            // Read at each tick, so changing it later picks which button closes the next dialog.
            String close = "ButtonOk";
            timer.Tick += delegate {
                dialog = Application.OpenForms.OfType<PageEditDialog>().FirstOrDefault();
                if(dialog != null) {
                    timer.Stop();
                    Find<TextBox>(dialog, "TextBoxName").Text = "Renamed";
                    Find<RadioButton>(dialog, "RadioButtonYes").Checked = true;
                    Find<Button>(dialog, close).PerformClick();
                }
            };

            timer.Start();
            edit.PerformClick();
            // Checked after ShowDialog returns, once the OK click has closed the dialog.
            Assert.True(dialog.HasChanges());
            Assert.Equal("Renamed", Find<ListBox>(form, "ListBoxPages").Items[0]);
            Assert.True(AppData.Pages[0].ReadOnly);
            Assert.True(Find<TextBox>(form, "TextBoxSrcText").ReadOnly);

            // Reset by hand so the cancel run starts from a known page.
            AppData.Pages[0].Name = "First";
            AppData.Pages[0].ReadOnly = false;
            close = "ButtonCancel";
            timer.Start();
            edit.PerformClick();
            Assert.False(dialog.HasChanges());
            // Cancel must leave the name and the flag as they were reset.
            Assert.Equal("First", AppData.Pages[0].Name);
            Assert.False(AppData.Pages[0].ReadOnly);
        }
    }
}
