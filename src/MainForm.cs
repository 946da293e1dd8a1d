/*
 * Shows a list of pages kept by AppData, lets the user edit a page's source text and four
 * search/replacement pattern pairs, and applies the pairs to the text on Run. Load reads AppData
 * and fills the controls, and closing the form saves AppData. Each page box carries a FieldInfo in
 * its Tag, so ShowPage reads every field generically and one TextChanged handler writes edits
 * back. AppData.CurrentPage is the shared state every handler indexes Pages with.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RegexChk;

public sealed class MainForm : Form {
    System.ComponentModel.IContainer components;
    ListBox listBoxPages;
    TextBox textBoxSrcText;
    // SrcText, then Pattern_A_1..4, then Pattern_B_1..4; each box's Tag is the page field it edits.
    TextBox[] textBoxPages;
    TextBox textBoxResult;
    Button buttonRun;
    Button buttonEdit;
    /// <summary>
    /// Filled from the settings in Load and shared by all eight pattern boxes, not by the source
    /// text box.
    /// </summary>
    ContextMenuStrip contextMenuStripUserCommands;

    public MainForm() {
        InitializeComponent();
    }

    void MainForm_Load(Object sender, EventArgs e) {
        AppData.Load();

        System.Drawing.Font font = new System.Drawing.Font(AppData.Settings.FontName, AppData.Settings.FontSize);
        foreach(TextBox box in textBoxPages) {
            box.Font = font;
        }
        textBoxResult.Font = font;

        if(AppData.Settings.RegexUserCommands != null) {
            foreach(AppRegexUserCommand command in AppData.Settings.RegexUserCommands) {
                ToolStripItem item = contextMenuStripUserCommands.Items.Add(command.Description);
                item.Tag = command.Pattern;
                item.Click += new EventHandler(MenuItemUserCommand_Click);
            }
        }

        foreach(AppDataPage page in AppData.Pages) {
            listBoxPages.Items.Add(page.Name);
        }
        // This raises SelectedIndexChanged and so the first ShowPage; it needs Pages to hold at
        // least one page.
        listBoxPages.SelectedIndex = 0;
    }

    void MainForm_FormClosing(Object sender, FormClosingEventArgs e) {
        AppData.Save();
    }

    void ShowPage() {
        AppDataPage page = AppData.Pages[AppData.CurrentPage];

        foreach(TextBox box in textBoxPages) {
            // Each field read here must be a String, and setting Text fires TextChanged, which
            // writes the same value back.
            box.Text = (String) ((FieldInfo) box.Tag).GetValue(page);
            box.ReadOnly = page.ReadOnly;
        }
    }

    void ListBoxPages_SelectedIndexChanged(Object sender, EventArgs e) {
        // Must come before ShowPage, or the refilled boxes' TextChanged would write the new page's
        // values into the old page.
        AppData.CurrentPage = listBoxPages.SelectedIndex;
        ShowPage();
    }

    void TextBoxPage_TextChanged(Object sender, EventArgs e) {
        TextBox box = (TextBox) sender;
        ((FieldInfo) box.Tag).SetValue(AppData.Pages[AppData.CurrentPage], box.Text);
    }

    void ButtonRun_Click(Object sender, EventArgs e) {
        AppDataPage page = AppData.Pages[AppData.CurrentPage];
        String[] search = { page.Pattern_A_1, page.Pattern_A_2, page.Pattern_A_3, page.Pattern_A_4 };
        String[] replacement = { page.Pattern_B_1, page.Pattern_B_2, page.Pattern_B_3, page.Pattern_B_4 };
        String text = page.SrcText;

        try {
            // Each non-empty search runs on the previous pair's output: "cat dog" with "(\w+)
            // (\w+)" to "$2 $1" gives "dog cat", then "dog" to "DOG" gives "DOG cat".
            for(Int32 i = 0; i < search.Length; i++) {
                if(!String.IsNullOrEmpty(search[i])) {
                    text = Regex.Replace(text, search[i], replacement[i], RegexOptions.None, TimeSpan.FromSeconds(AppData.Settings.Timeout));
                }
            }
            textBoxResult.Text = text;
        } catch(ArgumentException ex) {
            textBoxResult.Text = ex.Message;
        } catch(RegexMatchTimeoutException ex) {
            textBoxResult.Text = ex.Message;
        }
    }

    void ButtonEdit_Click(Object sender, EventArgs e) {
        using(PageEditDialog dialog = new PageEditDialog()) {
            // The list item and boxes are refreshed only then, since the name or ReadOnly flag may
            // have changed.
            if(dialog.ShowDialog(this) == DialogResult.OK && dialog.HasChanges()) {
                listBoxPages.Items[AppData.CurrentPage] = AppData.Pages[AppData.CurrentPage].Name;
                ShowPage();
            }
        }
    }

    void MainForm_KeyDown(Object sender, KeyEventArgs e) {
        AppDataPage page = AppData.Pages[AppData.CurrentPage];

        // F1 sorts the lines of the page's text, as the edit dialog's "No(Sort by F1)" says.
        if(e.KeyCode == Keys.F1 && !page.ReadOnly) {
            // Both line-end forms are split and rejoined with "\r\n": "b\nc\na" becomes
            // "a\r\nb\r\nc". Setting the box's Text stores the result in the page.
            String[] lines = page.SrcText.Split(new String[] { "\r\n", "\n" }, StringSplitOptions.None);
            Array.Sort(lines, StringComparer.Ordinal);
            textBoxSrcText.Text = String.Join("\r\n", lines);
            e.Handled = true;
        }
    }

    void MenuItemUserCommand_Click(Object sender, EventArgs e) {
        // SourceControl is the box the menu was opened on, which is always one of the pattern
        // boxes.
        TextBox box = (TextBox) contextMenuStripUserCommands.SourceControl;

        if(!box.ReadOnly) {
            // SelectedText replaces the selection, or inserts at the caret when nothing is
            // selected.
            box.SelectedText = (String) ((ToolStripItem) sender).Tag;
        }
    }

    /// <summary>
    /// components owns the context menu strip.
    /// </summary>
    protected override void Dispose(Boolean disposing) {
        if(disposing && (components != null)) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The pattern loop alternates TabIndex across each row: A_1 gets 2, B_1 gets 3, A_2 gets 4,
    /// and so on up to 9.
    /// </summary>
    void InitializeComponent() {
        components = new System.ComponentModel.Container();
        listBoxPages = new ListBox();
        textBoxSrcText = new TextBox();
        textBoxPages = new TextBox[9];
        textBoxResult = new TextBox();
        buttonRun = new Button();
        buttonEdit = new Button();
        contextMenuStripUserCommands = new ContextMenuStrip(components);

        SuspendLayout();

        /*
        listBoxPages
        */
        listBoxPages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        listBoxPages.IntegralHeight = false;
        listBoxPages.Location = new System.Drawing.Point(12, 12);
        listBoxPages.Name = "ListBoxPages";
        listBoxPages.Size = new System.Drawing.Size(150, 576);
        listBoxPages.TabIndex = 0;
        listBoxPages.SelectedIndexChanged += new EventHandler(ListBoxPages_SelectedIndexChanged);

        /*
        textBoxSrcText
        */
        textBoxSrcText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        textBoxSrcText.Location = new System.Drawing.Point(174, 12);
        textBoxSrcText.Multiline = true;
        textBoxSrcText.Name = "TextBoxSrcText";
        textBoxSrcText.ScrollBars = ScrollBars.Both;
        textBoxSrcText.Size = new System.Drawing.Size(614, 200);
        textBoxSrcText.TabIndex = 1;
        textBoxSrcText.Tag = typeof(AppDataPage).GetField("SrcText");
        textBoxSrcText.TextChanged += new EventHandler(TextBoxPage_TextChanged);

        /*
        textBoxPages: Pattern_A_1..4 on the left, Pattern_B_1..4 beside them
        */
        textBoxPages[0] = textBoxSrcText;
        for(Int32 i = 0; i < 8; i++) {
            String field = "Pattern_" + (i < 4 ? "A" : "B") + "_" + (i % 4 + 1);
            TextBox box = new TextBox();
            // Mono gives a TextBox its own menu unless ContextMenu is set; it must not hide the strip.
            box.ContextMenu = null;
            box.ContextMenuStrip = contextMenuStripUserCommands;
            box.Location = new System.Drawing.Point(i < 4 ? 174 : 487, 218 + (i % 4) * 25);
            box.Name = "TextBox" + field;
            box.Size = new System.Drawing.Size(301, 19);
            box.TabIndex = 2 + (i % 4) * 2 + i / 4;
            box.Tag = typeof(AppDataPage).GetField(field);
            box.TextChanged += new EventHandler(TextBoxPage_TextChanged);
            textBoxPages[i + 1] = box;
            Controls.Add(box);
        }

        /*
        buttonRun
        */
        buttonRun.Location = new System.Drawing.Point(174, 320);
        buttonRun.Name = "ButtonRun";
        buttonRun.Size = new System.Drawing.Size(90, 25);
        buttonRun.TabIndex = 10;
        buttonRun.Text = "Run(&R)";
        buttonRun.Click += new EventHandler(ButtonRun_Click);

        /*
        buttonEdit
        */
        buttonEdit.Location = new System.Drawing.Point(270, 320);
        buttonEdit.Name = "ButtonEdit";
        buttonEdit.Size = new System.Drawing.Size(90, 25);
        buttonEdit.TabIndex = 11;
        buttonEdit.Text = "Edit(&E)";
        buttonEdit.Click += new EventHandler(ButtonEdit_Click);

        /*
        textBoxResult
        */
        textBoxResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        textBoxResult.Location = new System.Drawing.Point(174, 351);
        textBoxResult.Multiline = true;
        textBoxResult.Name = "TextBoxResult";
        textBoxResult.ReadOnly = true;
        textBoxResult.ScrollBars = ScrollBars.Both;
        textBoxResult.Size = new System.Drawing.Size(614, 237);
        textBoxResult.TabIndex = 12;

        /*
        MainForm
        */
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(800, 600);
        Controls.Add(listBoxPages);
        Controls.Add(textBoxSrcText);
        Controls.Add(buttonRun);
        Controls.Add(buttonEdit);
        Controls.Add(textBoxResult);
        KeyPreview = true;
        Name = "MainForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "RegexChk";
        FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        KeyDown += new KeyEventHandler(MainForm_KeyDown);
        Load += new EventHandler(MainForm_Load);

        ResumeLayout(false);
    }
}
