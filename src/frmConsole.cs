/*
 * Shows a window whose docked text box receives console output, by wrapping that box in a
 * TextBoxStreamWriter and installing it with Console.SetOut.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using System.IO;

public class frmConsole : Form
{
    private System.Windows.Forms.TextBox txtOutput;

    TextBoxStreamWriter streamWriter;

    public frmConsole()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates txtOutput for the writer to wrap.
        InitializeStreamWriter();
        Console.SetOut(streamWriter);

    }
    public TextBoxStreamWriter TextWriter
    {
        get { return streamWriter; }
    }
    void InitializeStreamWriter()
    {
        this.streamWriter = new TextBoxStreamWriter(this.txtOutput);
    }

    void InitializeComponent()
    {
        this.Size = new System.Drawing.Size(400, 300);
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.ShowIcon = false;
        this.Text = "Console";
        this.txtOutput = new System.Windows.Forms.TextBox();
        this.txtOutput.Multiline = true;
        this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txtOutput.Dock = DockStyle.Fill;
        this.Controls.Add(this.txtOutput);
    }
}
