using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 程序的文本输入框
    /// </summary>
    public class baseTextBox : TextBox
    {
    }

    /// <summary>
    /// 程序的下拉框
    /// </summary>
    public class baseComboBox : ComboBox
    {
    }

    /// <summary>
    /// 程序的多行文本框
    /// </summary>
    public class baseRichTextBox : RichTextBox
    {
    }
}
