using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;
using Optimist.Class.Import;
using Optimist.Plugin;
using Optimist.ui;
using Optimist.Util.Import;

namespace Optimist.ExcelImport
{
    /// <summary>
    /// Adds "Excel-bestand..." to the Import menu: it asks for a spreadsheet, lets the user map its
    /// columns to the fields of a piece, imports the rows into the project and shows the report.
    /// </summary>
    public class ExcelImportPlugin : IOptimistPlugin
    {
        private readonly IApplication _app;

        public ExcelImportPlugin()
        {
        }

        public ExcelImportPlugin(IApplication app)
        {
            _app = app;
            ToolStripMenuItem item = new ToolStripMenuItem(Strings.T("&Excel-bestand..."));
            item.Name = "mnuExcelImport";
            item.Click += new EventHandler(item_Click);
            app.Interface.AddMenuItem(MenuTarget.Import, item);
        }

        private void item_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName;
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = Strings.T("Excel- en CSV-bestanden") + "|*.xlsx;*.xls;*.csv";
                    if (dialog.ShowDialog(_app.Interface.MainWindow) != DialogResult.OK)
                        return;
                    fileName = dialog.FileName;
                }

                List<object[]> rows = ExcelImporter.ReadFirstSheet(fileName);
                TargetFields[] mapping;
                using (frmMapping form = new frmMapping(rows.Count > 0 ? rows[0] : new object[0]))
                {
                    if (form.ShowDialog(_app.Interface.MainWindow) != DialogResult.OK)
                        return;
                    mapping = form.Mapping;
                }

                ImportLog log = new ExcelImporter(_app).Import(rows, mapping);
                _app.Interface.UpdateMainUIContent();
                _app.Interface.ShowInfoMessage(log.report);
            }
            catch (Exception ex)
            {
                _app.ErrorHandler.HandleException(ex);
            }
        }

        public string PluginName
        {
            get { return Strings.T("Excel import"); }
        }

        public string Description
        {
            get { return Strings.T("Importeert stukken uit Excel- en CSV-bestanden."); }
        }

        public string BuildConfig
        {
#if DEBUG
            get { return "Debug"; }
#else
            get { return "Release"; }
#endif
        }

        public string AssemblyFile
        {
            get { return GetType().Assembly.Location; }
        }

        public string InfoBoxText
        {
            get { return PluginName + " " + GetType().Assembly.GetName().Version; }
        }
    }
}
