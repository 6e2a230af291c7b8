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
        m_Output = null;
    }

    /// <summary>
    /// Each string is added to the end of the text box as it is written. Once the box is
    /// disposed, writes are dropped.
    /// </summary>
    public override void Write(string value)
    {
        if (m_Output != null)
            m_Output.AppendText(value);
    }

    /// <summary>
    /// The base class sends single characters and new lines here.
    /// </summary>
    public override void Write(char value)
    {
        Write(value.ToString());
    }

    public override void WriteLine(string value)
    {
        Write(value);
        Write(Environment.NewLine);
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
