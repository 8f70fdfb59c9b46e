using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using SecAdmin;
using SysConfigApp.Properties;
using Xunit;

public class BaseUserControlTests : IDisposable
{
    class SamplePanel : BaseUserControl { }
    class DerivedTextBox : baseTextBox { }

    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own random folder, which
    /// Dispose deletes.
    /// </summary>
    readonly string desktop = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string templates = Path.Combine(Application.StartupPath, "模板");

    public BaseUserControlTests()
    {
        Directory.CreateDirectory(desktop);
        Directory.CreateDirectory(templates);
        File.WriteAllText(Path.Combine(templates, "form.xls"), "");
        File.WriteAllText(Path.Combine(templates, "form.doc"), "");
        // Points the desktop folder here, so exports meant for the desktop land where the
        // assertions look.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
        Settings.Default.DefaultPrinter = "";
    }

    public void Dispose() => Directory.Delete(desktop, true);

    // Runs a job, closing each message box it shows; returns their texts and what it printed.
    static (List<string> shown, string printed) Run(Action job)
    {
        var shown = new List<string>();
        var output = new StringWriter();
        var stdout = Console.Out;
        // A Forms timer ticks through the message loop that a modal message box keeps running, so
        // it can close boxes while the job is blocked in one.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // ToList copies the matches first, because closing a form changes OpenForms. The text
            // comes from a private field looked up by name, so this relies on the WinForms
            // implementation that defines MessageBoxForm.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            }
        };
        Console.SetOut(output);
        timer.Start();
        // The finally step restores the console even when the job throws, so later output is not
        // swallowed.
        try { job(); }
        finally { timer.Dispose(); Console.SetOut(stdout); }
        return (shown, output.ToString());
    }

    [Fact]
    public void InitControlsDisablesTheInputControlsItReaches()
    {
        var panel = new SamplePanel();
        var reached = new Control[] { new baseTextBox(), new baseComboBox(), new baseRichTextBox(), new DateTimePicker(), new NumericUpDown() };
        var onPage = new baseTextBox();
        var tabs = new TabControl();
        tabs.TabPages.Add("page");
        tabs.TabPages[0].Controls.Add(onPage);
        var inPanel = new baseTextBox();
        var box = new Panel();
        box.Controls.Add(inPanel);
        // These controls stay enabled. The baseTextBox subclass shows that matching goes by exact
        // type, and the plain panel's child is not reached.
        var left = new Control[] { new Button(), new DerivedTextBox(), box };
        panel.Controls.AddRange(reached.Concat(left).Concat(new[] { tabs }).ToArray());

        panel.InitControls();

        Assert.All(reached.Append(onPage), c => Assert.False(c.Enabled));
        Assert.All(left.Append(inPanel), c => Assert.True(c.Enabled));
        Assert.False(panel.CanEdit);
    }

    [Fact]
    public void UnsupportedCommandsShowTheirNotices()
    {
        var panel = new SamplePanel();
        Assert.Equal(new[] { "当前文书不支持导出为Office文档！" }, Run(panel.SaveAs).shown);
        Assert.Contains("不支持套打", Run(panel.PrintWithTemplate).shown.Single());
        Assert.Contains("不支持直接打印", Run(panel.PrintOnBlankPaper).shown.Single());
    }

    [Fact]
    public void SaveAsExcelPlacesEachEntryOnTheDesktopCopy()
    {
        string photo = Path.Combine(desktop, "photo.jpg");
        File.WriteAllText(photo, "");
        // The picPhoto picture at C3 sits at the cell corner (108 = 2 × 54, 27 = 2 × 13.5). The
        // picImage picture at D3 is centred: 162 + (54 − 40) / 2 = 169 and 27 + (13.5 − 20) / 2 =
        // 23.75. The null entry and the missing picture leave no line.
        var data = new[] { "2^B^姓名", null, "3^C^picPhoto," + photo + ",40,20", "3^D^picImage," + photo + ",40,20", "3^B^LongLine,5,H", "6^A^\\", "4^A^picPhoto,/no/such.jpg,1,1" };

        var (shown, _) = Run(() => BaseUserControl.SaveAsExcel("form.xls", data));

        Assert.Equal(new[] { "已导出到桌面！" }, shown);
        Assert.Equal(new[]
        {
            "cell B2 姓名",
            "picture " + photo + " 108 27 40 20",
            "picture " + photo + " 169 23.75 40 20",
            "line 54 27 432 67.5",
            "border A6 xlDiagonalDown LineStyle xlContinuous",
            "border A6 xlDiagonalDown ColorIndex xlColorIndexAutomatic",
            "border A6 xlDiagonalUp LineStyle xlLineStyleNone",
        }, File.ReadAllLines(Path.Combine(desktop, "form.xls")));
    }

    [Fact]
    public void PrintExcelUsesTheDefaultPrinterAndPages()
    {
        Settings.Default.DefaultPrinter = "办公室";
        Assert.StartsWith("printer: 办公室\npages: 2 to 3\ncell A1 x\n", Run(() => BaseUserControl.PrintExcel("form.xls", new[] { "1^A^x" }, "2", "3")).printed.Replace("\r", ""));
        Settings.Default.DefaultPrinter = "";
        Assert.StartsWith("printer: current\npages: first to last\n", Run(() => BaseUserControl.PrintExcel("form.xls", new[] { "1^A^x" })).printed.Replace("\r", ""));
    }

    [Fact]
    public void MissingTemplatesStopBeforeOffice()
    {
        foreach (Action job in new Action[]
        {
            () => BaseUserControl.SaveAsExcel("none.xls", new[] { "1^A^x" }),
            () => BaseUserControl.PrintExcel("none.xls", new[] { "1^A^x" }),
            () => BaseUserControl.SaveAsWord("none.doc", new[] { "a^x" }),
            () => BaseUserControl.PrintWord("none.doc", new[] { "a^x" }),
        })
        {
            var (shown, printed) = Run(job);
            Assert.Equal("文书模板未找到。", shown.Single());
            Assert.Equal("", printed);
        }
        Assert.Empty(Directory.GetFiles(desktop));
    }

    [Fact]
    public void ShortEntryEndsTheJobWithTheInstallNotice()
    {
        // An entry without its value part ends the job with the install notice, before anything is
        // printed or saved.
        var (shown, printed) = Run(() => BaseUserControl.PrintExcel("form.xls", new[] { "1^A" }));
        Assert.StartsWith("打印执法文书，请安装微软完整版Office", shown.Single());
        Assert.Equal("", printed);
        Assert.StartsWith("打印执法文书，请安装微软完整版Office", Run(() => BaseUserControl.SaveAsExcel("form.xls", new[] { "1^A" })).shown.Single());
        Assert.Empty(Directory.GetFiles(desktop));
    }

    [Fact]
    public void SaveAsWordFillsTheBookmarksOnTheDesktopCopy()
    {
        var (shown, _) = Run(() => BaseUserControl.SaveAsWord("form.doc", new[] { "姓名^张三", null, "地点^北京" }));
        Assert.Equal(new[] { "已导出到桌面！" }, shown);
        Assert.Equal(new[] { "bookmark 姓名 张三", "bookmark 地点 北京" }, File.ReadAllLines(Path.Combine(desktop, "form.doc")));
    }

    [Fact]
    public void PrintWordPrintsThePagesOnTheDefaultPrinter()
    {
        Settings.Default.DefaultPrinter = "办公室";
        var (shown, printed) = Run(() => BaseUserControl.PrintWord("form.doc", new[] { "姓名^张三" }, "1-2"));
        Assert.Empty(shown);
        Assert.Equal("printer: 办公室\npages: 1-2\nbookmark 姓名 张三\n", printed.Replace("\r", ""));
    }
}
