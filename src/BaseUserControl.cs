/*
 * Serves as a WinForms base control for document pages: subclasses override the virtual show,
 * save, print and step hooks. The default hooks either do nothing or show a notice that the action
 * is not supported. InitControls disables input controls and clears the flag that CanEdit exposes.
 * Static helpers fill an Office template from the application's template folder with entries from
 * a string array, then print it or save it to a path. Word entries fill bookmarks, and Excel
 * entries fill cells of the first worksheet. The public overloads all route to the private
 * PrintWord or PrintExcel, which run a hidden Office instance and report any exception with an
 * installation notice.
 */
using Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace SecAdmin
{
    public partial class BaseUserControl : UserControl
    {
        /// <summary>
        /// Backing flag for CanEdit. It starts true and is cleared by InitControls.
        /// </summary>
        private bool bEnabled = true;

        /// <summary>
        /// Dispose disposes this container only when it is non-null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 当前记录Row
        /// </summary>
        public DataRow drRow;

        /// <summary>
        /// The designer setup here only sets font-based auto scaling and the control's name.
        /// </summary>
        public BaseUserControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return bEnabled;
            }
            set
            {
                // Only the flag changes. Setting true does not re-enable controls that
                // InitControls disabled.
                bEnabled = value;
            }
        }

        /// <summary>
        /// 本控件所有输入元素位置为disabled
        /// </summary>
        public virtual void InitControls()
        {
            // Visits direct children and the controls placed directly on a TabControl's pages.
            // Controls nested deeper, for example inside a panel or a group box, are left as they
            // are.
            foreach (Control c in this.Controls)
            {
                Type _Type = c.GetType();
                // The exact runtime type is compared, so a subclass of any listed type is not
                // matched. Other controls, such as buttons, stay enabled.
                if ((_Type == typeof(baseTextBox)) || (_Type == typeof(baseComboBox)) || (_Type == typeof(baseRichTextBox)) || (_Type == typeof(DateTimePicker)) || (_Type == typeof(NumericUpDown)))
                    c.Enabled = false;
                else if (_Type == typeof(TabControl))
                {
                    // Only TabControls that are direct children are searched. Each page's own
                    // children are checked with the same type list.
                    foreach (TabPage tp in c.Controls)
                    {
                        foreach (Control c2 in tp.Controls)
                        {
                            _Type = c2.GetType();
                            if ((_Type == typeof(baseTextBox)) || (_Type == typeof(baseComboBox)) || (_Type == typeof(baseRichTextBox)) || (_Type == typeof(DateTimePicker)) || (_Type == typeof(NumericUpDown)))
                                c2.Enabled = false;
                        }
                    }
                }
            }

            // The flag is set after the loop, so CanEdit reads false even when no control matched.
            bEnabled = false;
        }

        /// <summary>
        /// 本控件模卡元素初始化
        /// </summary>
        public virtual void InitTemplateControls()
        {
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        public virtual void ShowData()
        {
 
        }

        /// <summary>
        /// 显示模卡数据
        /// </summary>
        public virtual void ShowTemplateData(int CaseReasonID)
        {

        }

        /// <summary>
        /// 保存编辑数据数据
        /// </summary>
        public virtual void SaveData()
        {

        }

        /// <summary>
        /// 保存模卡数据数据
        /// </summary>
        public virtual void SaveTemplateData(int CaseReasonID)
        {

        }

        /// <summary>
        /// 导出
        /// </summary>
        public virtual void SaveAs()
        {
            // Default for pages that cannot export. It only shows a notice, and nothing is
            // written.
            MessageBox.Show("当前文书不支持导出为Office文档！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 带模板打印
        /// </summary>
        public virtual void PrintWithTemplate()
        {
            // Default for pages without template printing. It only shows a notice pointing to
            // standard printing.
            MessageBox.Show("当前文书不支持套打，请点击“打印”按钮进行标准打印输出！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 直接打印输出
        /// </summary>
        public virtual void PrintOnBlankPaper()
        {
            // Default for pages without blank-paper printing. It only shows a notice pointing to
            // template printing.
            MessageBox.Show("当前文书不支持直接打印，请点击“套打”按钮进行套打输出！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void PrintPage1()
        {
 

        }

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void PrintPage2()
        {

        }


        /// <summary>
        /// 到上一步操作
        /// </summary>
        public virtual void GotoPriorStep()
        {

        }

        /// <summary>
        /// 到下一步操作
        /// </summary>
        public virtual void GotoNextStep()
        {

        }

        /// <summary>
        /// 打印Word格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Word文档中标签数据数组</param>
        public static void PrintWord(string strTemplateName, string[] strData)
        {
            // An empty destination selects printing, and an empty page string prints the whole
            // document.
            PrintWord(strTemplateName, "", strData, "");
        }

        /// <summary>
        /// 打印Word格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Word文档中标签数据数组</param>
        /// <param name="strPages">打印页数</param>
        public static void PrintWord(string strTemplateName, string[] strData, string strPages)
        {
            // The page string is passed through, for example "1-2". An empty destination means the
            // document is printed, not saved.
            PrintWord(strTemplateName, "", strData, strPages);
        }


        /// <summary>
        /// 另存为Word格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Word文档中标签数据数组</param>
        public static void SaveAsWord(string strTemplateName, string[] strData)
        {
            // The file takes the template's name on the desktop and is written through the
            // four-argument PrintWord, which returns false after reporting its own errors.
            if (PrintWord(strTemplateName, Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + strTemplateName, strData, ""))
                MessageBox.Show("已导出到桌面！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 打印Excel格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Excel文档中(行号,列号,内容)数据数组</param>
        public static void PrintExcel(string strTemplateName, string[] strData)
        {
            // An empty destination and empty page bounds print every page of the first worksheet.
            PrintExcel(strTemplateName, "", strData, "", "");
        }


        /// <summary>
        /// 打印Excel格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Excel文档中(行号,列号,内容)数据数组</param>
        /// <param name="strFrom">打印起始页</param>
        /// <param name="strTo">打印结束页</param>
        public static void PrintExcel(string strTemplateName, string[] strData, string strFrom, string strTo)
        {
            // The page bounds go to the worksheet's PrintOut as strings. Empty bounds are sent as
            // Missing.
            PrintExcel(strTemplateName, "", strData, strFrom, strTo);
        }

        /// <summary>
        /// 另存为Excel格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strData">Excel文档中标签数据数组</param>
        public static void SaveAsExcel(string strTemplateName, string[] strData)
        {
            // The file takes the template's name on the desktop. PrintExcel reports its own errors
            // and returns false, so this message appears only when the file was written.
            if (PrintExcel(strTemplateName, Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + strTemplateName, strData, "", ""))
                MessageBox.Show("已导出到桌面！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns true after printing or saving. It returns false when the template is missing or
        /// any step inside the try throws; the error is then already shown.
        /// </summary>
        private static bool PrintExcel(string strTemplateName, string strDestFile, string[] strData, string strFrom, string strTo)
        {
            // The template path is the startup folder, then a template subfolder, then the name.
            // Callers therefore pass a file name with its extension, relative to that folder.
            string strAppTemplate = Application.StartupPath + "\\模板\\"+ strTemplateName;
            if(System.IO.File.Exists(strAppTemplate) == false)
            {
                // Reported before Excel is started, so no Office instance is created for a missing
                // template.
                System.Windows.Forms.MessageBox.Show("文书模板未找到。", "提示",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }

            // The instance is created outside the try, so a failure to start Excel reaches the
            // caller instead of ShowOfficeNotice. Once it exists, finally always quits it.
            Excel.Application app = new Excel.Application();
            try
            {
                // Excel application
                app.Visible = false;
                // With both prompts off, saving over an existing file cannot block the hidden
                // instance waiting for an answer.
                app.AlertBeforeOverwriting = false;
                app.DisplayAlerts = false;

                // Workbook
                Excel.Workbook wb = app.Workbooks.Open(strAppTemplate, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                 
                // Worksheet
                Excel.Worksheet ws = (Excel.Worksheet)wb.Worksheets[1];

                // Cells
                for (int i = 0; i < strData.Length; i++)
                {
                    // Null entries are skipped, so callers can leave gaps in a fixed-size array.
                    if (strData[i] != null)
                    {
                        // Each entry reads "row^column^content", for example "3^B^text" fills cell
                        // B3. Column is letters, and only the third part is used as content, so
                        // text after a further '^' is dropped.
                        string[] thisData = strData[i].Split(new char[] { '^' });

                        // 行号
                        int iRow = Convert.ToInt32(thisData[0]);

                        // 列号
                        string iCol = thisData[1];

                        // 内容
                        string strInput = thisData[2];
                        
                        
                        // "picPhoto,path,width,height" places the picture with its top-left corner
                        // at the cell's top-left corner, at the given size.
                        if(strInput.StartsWith("picPhoto"))
                        {
                            string[] arrPicture = strInput.Split(new char[] { ',' });
                            // A picture file that does not exist is skipped silently, and the cell
                            // is left untouched.
                            if(System.IO.File.Exists(arrPicture[1]) == true)
                            {
                                Excel.Range rg = ws.Range[iCol + iRow, Type.Missing];
                                rg.Select();


                                float fPhotoLeft = Convert.ToSingle(rg.Left);
                                float fPhotoTop = Convert.ToSingle(rg.Top);

                                // The picture is not linked (msoFalse) and is saved with the
                                // workbook (msoTrue), so the output holds its own copy.
                                ws.Shapes.AddPicture(arrPicture[1], Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, fPhotoLeft, fPhotoTop, Convert.ToSingle(arrPicture[2]), Convert.ToSingle(arrPicture[3]));
                            }
                        }
                        else if(strInput.StartsWith("picImage"))
                        {

                            // "picImage,path,width,height" centres the picture on the cell
                            // instead. Example: a cell with Left 100 and Width 60 has centre 130.
                            // A picture 40 wide then gets X = 130 − 20 = 110.
                            string[] arrPicture = strInput.Split(new char[] { ',' });
                            if (System.IO.File.Exists(arrPicture[1]) == true)
                            {
                                Excel.Range rg = ws.Range[iCol + iRow, Type.Missing];
                                rg.Select();


                                float fCellCenterX = Convert.ToSingle(rg.Left) + Convert.ToSingle(rg.Width)/2;
                                float fCellCenterY = Convert.ToSingle(rg.Top) + Convert.ToSingle(rg.Height)/2;

                                // Subtracting half the picture's size from the cell centre gives
                                // the picture's top-left corner. The same is done vertically.
                                float photoX = fCellCenterX - Convert.ToSingle(arrPicture[2]) / 2;
                                float photoY = fCellCenterY - Convert.ToSingle(arrPicture[3]) / 2;

                                ws.Shapes.AddPicture(arrPicture[1], Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, photoX, photoY, Convert.ToSingle(arrPicture[2]), Convert.ToSingle(arrPicture[3]));
                            }


                        }
                        else if (strInput.StartsWith("LongLine"))
                        {
                            // "LongLine,endRow,endColumn" draws a line from this cell's top-left
                            // corner to the bottom-right corner of the end cell. For example,
                            // "LongLine,5,D" ends at D5.
                            string[] LinePosition = strInput.Split(new char[] { ',' });
                            Excel.Range rg1 = ws.Range[iCol + iRow, Type.Missing];
                            rg1.Select();
                            float x1 = Convert.ToSingle(rg1.Left);
                            float y1 = Convert.ToSingle(rg1.Top);                            

                            // The address is built column then row, the reverse of the entry's
                            // field order.
                            Excel.Range rg2 = ws.Range[LinePosition[2] + LinePosition[1], Type.Missing];
                            rg2.Select();
                            float x2 = Convert.ToSingle(rg2.Left) + Convert.ToSingle(rg2.Width);
                            float y2 = Convert.ToSingle(rg2.Top) + Convert.ToSingle(rg2.Height);

                            ws.Shapes.AddLine(x1, y1 , x2 , y2);
                        }
                        else if (strInput == "\\")
                        {
                            Excel.Range rg1 = ws.Range[iCol + iRow, Type.Missing];
                            // Continuous style with automatic colour gives a plain diagonal in the
                            // sheet's default line colour.
                            rg1.Borders[Excel.XlBordersIndex.xlDiagonalDown].LineStyle = Excel.XlLineStyle.xlContinuous;
                            rg1.Borders[Excel.XlBordersIndex.xlDiagonalDown].ColorIndex = Excel.XlColorIndex.xlColorIndexAutomatic;
                            rg1.Borders[Excel.XlBordersIndex.xlDiagonalUp].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                        }
                        else
                        {
                            // Any other content is written as the cell's value. The column letters
                            // are accepted as the column index.
                            ws.Cells[iRow, iCol] = strInput;
                        }
                    }
                }

                app.Visible = false;
                // An empty destination means print. Otherwise the filled workbook is written to
                // the destination path.
                if(strDestFile == "")
                {
                    Object sprinter = Type.Missing;
                    // When the setting is empty, sprinter stays Missing and Excel uses its active
                    // printer.
                    if(SysConfigApp.Properties.Settings.Default.DefaultPrinter != "")
                        sprinter = SysConfigApp.Properties.Settings.Default.DefaultPrinter;

                    // Copies is left Missing, and Preview is false, so printing starts without a
                    // preview window.
                    ws.PrintOut(strFrom == "" ? Type.Missing : strFrom, strTo == "" ? Type.Missing : strTo, Type.Missing, false, sprinter, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                    ws.SaveAs(strDestFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            }
            catch (Exception e)
            {
                // Any interop or parse error, such as a non-numeric row or a missing
                // comma-separated field, ends here. The caller sees false.
                ShowOfficeNotice(e);
                return false;
            }
            finally
            {
                // Runs on success and failure alike. Closing the workbooks and quitting keeps no
                // hidden Excel process holding the template.
                app.Visible = false;
                app.Workbooks.Close();
                app.Quit();
            }
            // Reached only when the try finished without an exception.
            return true;
        }

        /// <summary>
        /// 打印或另存为Word格式文档
        /// </summary>
        /// <param name="strTemplateName">文书模板</param>
        /// <param name="strDestFile">另存文件，为空时打印</param>
        /// <param name="strData">Word文档中(标签,内容)数据数组</param>
        /// <param name="strPages">打印页数</param>
        private static bool PrintWord(string strTemplateName, string strDestFile, string[] strData, string strPages)
        {
            // Templates are looked up as in PrintExcel. A missing template returns before Word is
            // started.
            string strAppTemplate = Application.StartupPath + "\\模板\\" + strTemplateName;
            if (System.IO.File.Exists(strAppTemplate) == false)
            {
                MessageBox.Show("文书模板未找到。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // As in PrintExcel, a failure to start Word reaches the caller; once it exists, finally
            // always closes the documents unsaved and quits.
            Word.Application app = new Word.Application();
            try
            {
                app.Visible = false;
                app.DisplayAlerts = Word.WdAlertLevel.wdAlertsNone;
                Word.Document doc = app.Documents.Open(strAppTemplate);

                // Each non-null entry is "bookmark^content", and the content becomes the text of the
                // bookmark of that name.
                foreach (string strEntry in strData)
                {
                    // Null entries are skipped, as in PrintExcel.
                    if (strEntry != null)
                    {
                        string[] thisData = strEntry.Split(new char[] { '^' });
                        // A bookmark name missing from the template throws, which is caught below
                        // and reported. Text after a second '^' is dropped.
                        doc.Bookmarks[thisData[0]].Range.Text = thisData[1];
                    }
                }

                // An empty destination means print. Otherwise the filled document is saved there, and
                // the template itself is only read.
                if (strDestFile == "")
                {
                    // An empty setting leaves Word's current printer.
                    if (SysConfigApp.Properties.Settings.Default.DefaultPrinter != "")
                        app.ActivePrinter = SysConfigApp.Properties.Settings.Default.DefaultPrinter;

                    // Pages such as "1" or "1-2"; empty prints the whole document.
                    doc.PrintOut(Range: strPages == "" ? Word.WdPrintOutRange.wdPrintAllDocument : Word.WdPrintOutRange.wdPrintRangeOfPages, Pages: strPages == "" ? Type.Missing : strPages);
                }
                else
                    doc.SaveAs(strDestFile);
            }
            catch (Exception e)
            {
                // The caller sees false, so SaveAsWord shows no success message.
                ShowOfficeNotice(e);
                return false;
            }
            finally
            {
                app.Documents.Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                app.Quit();
            }
            return true;
        }

        /// <summary>
        /// Office未能完成时的安装提示
        /// </summary>
        private static void ShowOfficeNotice(Exception e)
        {
            // The notice asks for a full desktop Office install with Word and Excel. The
            // exception's own message is appended after it.
            string outMessage = "打印执法文书，请安装微软完整版Office2010、2013、2016或更高版本！\r\n注意事项：（1）绝对不要安装金山WPS！否则只有重装操作系统才能修复！\r\n（2）也不要安装网上的精简版或Ghost版Office，这都是“阉割”后的版本，缺少系统运行必要组件。\r\n（3）安装微软原版Office2010、2013、2016或更高版本的过程中，请选择自定义安装。其中“Word”、“Excel”两个组件必须安装，并且确保“Office工具”组件被设为“从本机运行全部程序”，其他组件取默认设置即可。\r\n（4）安装完重新启动电脑即可生效。\r\n";
            MessageBox.Show(outMessage + "其他信息：" + e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose. The base class always
            // gets the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // BaseUserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BaseUserControl";
            ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
