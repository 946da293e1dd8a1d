/*
 * Modal editor for the name and read-only flag of the page at AppData.CurrentPage. Load records
 * the page's hash and copies its values into the controls. FormClosing writes them back only on an
 * OK close, then rehashes the page to set the flag that HasChanges reports. Program.Main starts
 * the application with a MainForm.
 */
using System;
using System.Windows.Forms;
using RegexChk;

public sealed class PageEditDialog : Form {
    /// <summary>
    /// Hash of the page taken at Load, compared after an OK close to tell whether the edit altered
    /// anything.
    /// </summary>
    int initialHash;
    bool changed;
    System.ComponentModel.IContainer components;
    Button buttonOk;
    Button buttonCancel;
    TextBox textBoxName;
    Label labelName;
    TableLayoutPanel tableLayoutPanel;
    Label labelReadOnly;
    RadioButton radioButtonNo;
    RadioButton radioButtonYes;

    public PageEditDialog() {
        InitializeComponent();
    }

    public bool HasChanges() {
        return changed;
    }

    void PageEditDialog_Load(Object sender, EventArgs e) {
        initialHash = AppData.Pages[AppData.CurrentPage].GetHashCode();

        textBoxName.Text = AppData.Pages[AppData.CurrentPage].Name;
        radioButtonYes.Checked = AppData.Pages[AppData.CurrentPage].ReadOnly;
        radioButtonNo.Checked = !radioButtonYes.Checked;
    }

    void PageEditDialog_FormClosing(Object sender, FormClosingEventArgs e) {
        // Cancel, or any close other than OK, leaves the page untouched and changed false.
        if(DialogResult == DialogResult.OK) {
            AppData.Pages[AppData.CurrentPage].Name = textBoxName.Text;
            AppData.Pages[AppData.CurrentPage].ReadOnly = radioButtonYes.Checked;
            if(AppData.Pages[AppData.CurrentPage].GetHashCode() != initialHash) {
                changed = true;
            }
        }
    }

    protected override void Dispose(Boolean disposing) {
        if(disposing && (components != null)) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    void InitializeComponent() {
        buttonOk = new Button();
        buttonCancel = new Button();
        textBoxName = new TextBox();
        labelName = new Label();
        labelReadOnly = new Label();
        radioButtonYes = new RadioButton();
        radioButtonNo = new RadioButton();
        tableLayoutPanel = new TableLayoutPanel();

        tableLayoutPanel.SuspendLayout();
        SuspendLayout();

        /*
        buttonOk
        */
        buttonOk.DialogResult = DialogResult.OK;
        buttonOk.Location = new System.Drawing.Point(176, 75);
        buttonOk.Name = "ButtonOk";
        buttonOk.Size = new System.Drawing.Size(90, 25);
        buttonOk.TabIndex = 1;
        buttonOk.Text = "OK(&O)";

        /*
        buttonCancel
        */
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new System.Drawing.Point(272, 75);
        buttonCancel.Name = "ButtonCancel";
        buttonCancel.Size = new System.Drawing.Size(90, 25);
        buttonCancel.TabIndex = 2;
        buttonCancel.Text = "Cancel(&C)";

        /*
        textBoxName
        */
        tableLayoutPanel.SetColumnSpan(textBoxName, 2);
        textBoxName.Dock = DockStyle.Fill;
        textBoxName.Location = new System.Drawing.Point(84, 3);
        textBoxName.Name = "TextBoxName";
        textBoxName.Size = new System.Drawing.Size(263, 19);
        textBoxName.TabIndex = 1;

        labelName.AutoSize = true;
        labelName.Dock = DockStyle.Left;
        labelName.Location = new System.Drawing.Point(3, 0);
        labelName.Name = "LabelName";
        labelName.Size = new System.Drawing.Size(75, 25);
        labelName.TabIndex = 0;
        labelName.Text = "Name :";
        labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        labelReadOnly.AutoSize = true;
        labelReadOnly.Dock = DockStyle.Left;
        labelReadOnly.Location = new System.Drawing.Point(3, 25);
        labelReadOnly.Name = "LabelReadOnly";
        labelReadOnly.Size = new System.Drawing.Size(57, 25);
        labelReadOnly.TabIndex = 2;
        labelReadOnly.Text = "ReadOnly :";
        labelReadOnly.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        radioButtonYes.AutoSize = true;
        radioButtonYes.Checked = true;
        radioButtonYes.Dock = DockStyle.Left;
        radioButtonYes.Location = new System.Drawing.Point(84, 28);
        radioButtonYes.Name = "RadioButtonYes";
        radioButtonYes.Size = new System.Drawing.Size(47, 19);
        radioButtonYes.TabIndex = 3;
        radioButtonYes.TabStop = true;
        radioButtonYes.Text = "Yes";
        radioButtonYes.UseVisualStyleBackColor = true;

        radioButtonNo.AutoSize = true;
        radioButtonNo.Dock = DockStyle.Left;
        radioButtonNo.Location = new System.Drawing.Point(137, 28);
        radioButtonNo.Name = "RadioButtonNo";
        radioButtonNo.Size = new System.Drawing.Size(90, 19);
        radioButtonNo.TabIndex = 4;
        radioButtonNo.Text = "No(Sort by F1)";
        radioButtonNo.UseVisualStyleBackColor = true;

        tableLayoutPanel.ColumnCount = 3;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        tableLayoutPanel.Controls.Add(labelReadOnly, 0, 1);
        tableLayoutPanel.Controls.Add(textBoxName, 1, 0);
        tableLayoutPanel.Controls.Add(radioButtonNo, 2, 1);
        tableLayoutPanel.Controls.Add(labelName, 0, 0);
        tableLayoutPanel.Controls.Add(radioButtonYes, 1, 1);
        tableLayoutPanel.Location = new System.Drawing.Point(12, 12);
        tableLayoutPanel.Name = "TableLayoutPanel";
        tableLayoutPanel.RowCount = 2;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
        tableLayoutPanel.Size = new System.Drawing.Size(350, 50);
        tableLayoutPanel.TabIndex = 0;

        /*
        PageEditDialog
        */
        AcceptButton = buttonOk;
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(374, 112);
        ControlBox = false;
        Controls.Add(tableLayoutPanel);
        Controls.Add(buttonCancel);
        Controls.Add(buttonOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "PageEditDialog";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "ReName";
        FormClosing += new FormClosingEventHandler(PageEditDialog_FormClosing);
        Load += new EventHandler(PageEditDialog_Load);

        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        ResumeLayout(false);
    }
}

static class Program {
    [STAThread]
    static void Main() {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }
}
