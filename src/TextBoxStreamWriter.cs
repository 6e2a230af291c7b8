using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
public class TextBoxStreamWriter : TextWriter
{
    TextBox m_Output = null;
    public TextBoxStreamWriter(TextBox output)
    {
        m_Output = output;
        m_Output.Disposed += new EventHandler(m_Output_Disposed);
    }

    void m_Output_Disposed(object sender, EventArgs e)
    {
        sender = null;
    }

    /// <summary>
    /// Each string is added to the end of the text box as it is written.
    /// </summary>
    public override void Write(string value)
    {
        base.Write(value);
        m_Output.AppendText(value);
    }

    public override void WriteLine(string value)
    {
        m_Output.AppendText(value);
        m_Output.AppendText(Environment.NewLine);
        base.WriteLine(value);
    }

    /// <summary>
    /// TextWriter requires an Encoding. This writer reports UTF-8.
    /// </summary>
    public override Encoding Encoding
    {
        get
        {
            return System.Text.Encoding.UTF8;
        }
    }
}
