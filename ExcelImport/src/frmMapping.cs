/*
 * Builds a fixed-size dialog from the sheet's first row. Each header gets a label and a drop-down
 * list holding the targets from ExcelImporter.CreateTargets, with the first target preselected.
 * The Importeren and Annuleren buttons close the form with OK or Cancel. Mapping then reads the
 * choices back in column order, so entry i is the field for sheet column i, which is how
 * ExcelImporter.Import indexes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Import;
using Optimist.Util.Import;

namespace Optimist.ExcelImport
{
    /// <summary>
    /// One row per column of the sheet: its header and the field it is imported as.
    /// </summary>
    internal class frmMapping : Form
    {
        /// <summary>
        /// One drop-down per header, added in column order; Mapping relies on this order to line
        /// choices up with columns.
        /// </summary>
        private readonly List<ComboBox> _fields = new List<ComboBox>();

        internal frmMapping(object[] headers)
        {
            Text = Strings.T("Kolommen koppelen");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 320);

            Panel columns = new Panel();
            columns.Dock = DockStyle.Fill;
            columns.AutoScroll = true;
            // Rows are 28 pixels apart, and each label sits 3 pixels below its list so the texts
            // line up. For example, the third column (i = 2) puts its label at y = 71 and its list
            // at y = 68. AutoScroll lets sheets with more columns than fit in 320 pixels scroll.
            for (int i = 0; i < headers.Length; i++)
            {
                Label label = new Label();
                label.Text = Convert.ToString(headers[i]);
                label.SetBounds(12, 15 + i * 28, 180, 20);
                ComboBox field = new ComboBox();
                field.DropDownStyle = ComboBoxStyle.DropDownList;
                field.SetBounds(200, 12 + i * 28, 180, 21);
                // Each list gets its own new set of targets. With index 0 selected, a column the
                // user leaves alone maps to the first target.
                field.Items.AddRange(ExcelImporter.CreateTargets().ToArray());
                field.SelectedIndex = 0;
                columns.Controls.Add(label);
                columns.Controls.Add(field);
                _fields.Add(field);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            // Right to left, so Annuleren, added first, sits at the right edge and Importeren to
            // its left.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            Button cancel = new Button();
            cancel.Text = Strings.T("Annuleren");
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button();
            ok.Text = Strings.T("Importeren");
            ok.DialogResult = DialogResult.OK;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            // The columns are added first so that they fill what the buttons leave.
            Controls.Add(columns);
            Controls.Add(buttons);
            // Enter and Esc close the dialog through these buttons' DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The chosen field of each column, in the order of the columns.
        /// </summary>
        internal TargetFields[] Mapping
        {
            // A DropDownList with an index set always has a selected item, so the cast finds a
            // MappingTarget. A sheet without headers gives an empty array.
            get { return _fields.ConvertAll(field => ((MappingTarget)field.SelectedItem).Field).ToArray(); }
        }
    }
}
