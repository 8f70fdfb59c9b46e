/*
 * Shows a window with a sample document panel above a row of buttons that run BaseUserControl's
 * lock, export and print commands on it. The panel's two data methods turn the controls' current
 * values into caret-separated entries: row^column^value for Excel and bookmark^value for Word.
 * Each button builds its entries when clicked, so any edits made before the click are included.
 */
using System;
using System.Windows.Forms;
using Common;
using SecAdmin;

namespace Example
{
    /// <summary>
    /// 示例文书：每种由InitControls锁定的输入控件各一个，另有一个放在选项卡页上
    /// </summary>
    class SamplePanel : BaseUserControl
    {
        readonly baseTextBox name = new baseTextBox { Text = "张三" };
        readonly baseComboBox kind = new baseComboBox { Text = "询问笔录" };
        readonly baseRichTextBox note = new baseRichTextBox { Text = "笔录内容", Height = 40 };
        readonly DateTimePicker date = new DateTimePicker();
        readonly NumericUpDown pages = new NumericUpDown { Value = 2 };
        readonly baseTextBox place = new baseTextBox { Text = "办公室" };

        public SamplePanel()
        {
            var tabs = new TabControl { Height = 60 };
            tabs.TabPages.Add("地点");
            // The place box sits on a tab page rather than on the panel itself, so locking it
            // depends on InitControls reaching into tab pages.
            tabs.TabPages[0].Controls.Add(place);
            // With Dock Top the last control added ends up highest, so this reversed list puts
            // name at the top and the tab control at the bottom.
            foreach (Control c in new Control[] { tabs, pages, date, note, kind, name })
            {
                c.Dock = DockStyle.Top;
                Controls.Add(c);
            }
        }

        public string[] ExcelData()
        {
            // The tests expect a LongLine entry to be drawn as a line, here from A5's top-left
            // corner to D5's bottom-right. They expect a lone backslash to be drawn as a downward
            // diagonal border in A6. Neither is written as text.
            return new[] { "1^A^" + name.Text, "1^B^" + kind.Text, "2^A^" + date.Value.ToShortDateString(), "2^B^" + pages.Value, "3^A^" + note.Text, "4^A^" + place.Text, "5^A^LongLine,5,D", "6^A^\\" };
        }

        public string[] WordData()
        {
            return new[] { "姓名^" + name.Text, "文书^" + kind.Text, "日期^" + date.Value.ToShortDateString(), "页数^" + pages.Value, "内容^" + note.Text, "地点^" + place.Text };
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            var panel = new SamplePanel { Dock = DockStyle.Fill };
            var state = new Label { Dock = DockStyle.Bottom, Text = "CanEdit: " + panel.CanEdit };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 70 };
            void Add(string text, Action job)
            {
                var button = new Button { Text = text, AutoSize = true };
                button.Click += (s, e) => job();
                buttons.Controls.Add(button);
            }
            // The label text was built once at startup, so it is rebuilt here to show CanEdit
            // after locking.
            Add("只读", () => { panel.InitControls(); state.Text = "CanEdit: " + panel.CanEdit; });
            Add("导出Excel", () => BaseUserControl.SaveAsExcel("example.xls", panel.ExcelData()));
            Add("打印Excel", () => BaseUserControl.PrintExcel("example.xls", panel.ExcelData(), "1", "1"));
            Add("导出Word", () => BaseUserControl.SaveAsWord("example.doc", panel.WordData()));
            Add("打印Word", () => BaseUserControl.PrintWord("example.doc", panel.WordData(), "1"));
            Add("导出", panel.SaveAs);
            Add("套打", panel.PrintWithTemplate);
            Add("打印", panel.PrintOnBlankPaper);
            var form = new Form { Text = "文书示例", Width = 640, Height = 420 };
            // The panel goes first so it is docked last and fills what the two bottom strips
            // leave; state, added last, takes the lowest strip.
            form.Controls.AddRange(new Control[] { panel, buttons, state });
            Application.Run(form);
        }
    }
}
