// Stand-in for Microsoft.Office.Interop.Word: Word cannot run here, so this holds only the members that
// the library calls. It cannot read a template's bookmarks, so a bookmark exists once it is written.
// SaveAs writes each bookmark's name and text to its file as plain text; PrintOut writes them to
// standard output, headed by the printer and the pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel { wdAlertsNone = 0 }

    public enum WdPrintOutRange { wdPrintAllDocument = 0, wdPrintRangeOfPages = 4 }

    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }

    public class Application
    {
        public Application() { Documents = new Documents(this); }
        public bool Visible { get; set; }
        public WdAlertLevel DisplayAlerts { get; set; }
        /// <summary>Empty until set: Word's current printer.</summary>
        public string ActivePrinter { get; set; } = "";
        public Documents Documents { get; }
        public void Quit() { }
    }

    public class Documents
    {
        private readonly Application app;
        internal Documents(Application app) { this.app = app; }
        public Document Open(object FileName) { return new Document(app); }
        public void Close(object SaveChanges) { }
    }

    public class Document
    {
        private readonly Application app;
        internal Document(Application app) { this.app = app; }
        public Bookmarks Bookmarks { get; } = new Bookmarks();

        public void PrintOut(object Range, object Pages)
        {
            Console.WriteLine("printer: " + (app.ActivePrinter == "" ? "current" : app.ActivePrinter));
            Console.WriteLine("pages: " + ((WdPrintOutRange)Range == WdPrintOutRange.wdPrintRangeOfPages ? Pages : "all"));
            Bookmarks.Lines().ForEach(Console.WriteLine);
        }

        public void SaveAs(object FileName)
        {
            File.WriteAllLines((string)FileName, Bookmarks.Lines());
        }
    }

    public class Bookmarks
    {
        private readonly Dictionary<string, Bookmark> items = new Dictionary<string, Bookmark>();

        public Bookmark this[object Index]
        {
            get
            {
                Bookmark b;
                if (!items.TryGetValue((string)Index, out b))
                    items.Add((string)Index, b = new Bookmark());
                return b;
            }
        }

        internal List<string> Lines()
        {
            return items.Select(i => "bookmark " + i.Key + " " + i.Value.Range.Text).ToList();
        }
    }

    public class Bookmark
    {
        public Range Range { get; } = new Range();
    }

    public class Range
    {
        public string Text { get; set; }
    }
}
