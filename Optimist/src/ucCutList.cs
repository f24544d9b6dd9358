/*
 * Draws the optimised cut list for the current project into one tall bitmap, shows it in a picture
 * box, and scrolls that box with a vertical scroll bar. A redraw is triggered by StartEdit, by a
 * change of length units, or by a resize. Each redraw first measures the total height of the main
 * printer plus any extra page printers, then sizes the picture box to that height, capped at 32768
 * pixels plus the client height. It then renders into a new bitmap of that size and adjusts the
 * scroll bar. Print start and end events wrap each redraw. Subclasses reuse the drawing surface,
 * the extra-printer list and the scroll handling.
 */
using System;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;
using Optimist.ui;
using Optimist.ui.Printing;
using System.Drawing;
using System.Drawing.Imaging;
using Optimist;
using System.Collections.Generic;
using System.Linq;
using Optimist.Util;

namespace Optimist
{
    /// <summary>
    /// Een user-control voor het scrollbaar maken van de zaaglijst.
    /// </summary>
    internal class ucCutList : OptimistPage, IOptimistPrintEngine
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        internal ucCutList()
        {
            // The print options hold a single enabled section, "CutList". A subclass may replace
            // them.
            InitializeComponent();
            PrintOptions = new OptimistPrintOptions();
            PrintOptions.Sections.Add(new OptimistPrintOption("CutList", Strings.T("Zaaglijst"), true));
            PageType = EnumPageType.Zaaglijst;
        }

        internal override void StartEdit()
        {
            try
            {
                // The picture box is hidden while the project is recomputed and scrolled back to
                // the top. The finally block makes it visible again even when Recalculate throws.
                base.StartEdit();
                pictureBox1.Visible = false;
                pictureBox1.Top = 0;
                vScrollBar1.Value = 0;
                Refresh();
                Recalculate();
            } 
            finally
            {
                pictureBox1.Visible = true;
            }
        }

        #endregion // Constructor

        internal virtual void Recalculate()
        {
            // Nothing is optimised or drawn when there is no project or when validation fails, so
            // the previous image stays on screen.
            if (Project == null)
                return;


            var projectValidator = new Class.Validation.ProjectValidator();
            if (!projectValidator.Validate(Project))
                return;

            OptimistCalculator.OptimizeJobs(Project.Jobs);
            SendStatus("", false);
            RefreshOutput();
        }

        /// <summary>
        /// True when there is no project or when the project has not been optimised yet.
        /// </summary>
        internal override bool ProjectValidationNeeded
        {
            get { return Project == null || !Project.IsOptimized; }
        }

        private string FormatUsedTime()
        {
            // Below one second the time is shown in milliseconds with one decimal; from one second
            // up it is shown in seconds. For example, 1.26 s gives "1.3" followed by the
            // translated seconds word.
            double aantalSeconds = OptimistCalculator.UsedTime.TotalSeconds;
            double aantalMilliseconds = OptimistCalculator.UsedTime.TotalMilliseconds;
            if (aantalMilliseconds < 0.001)
                return 0.003.ToString("0.###") + Strings.T(" milliseconden");
            if (aantalSeconds < 1)
                return aantalMilliseconds.ToString("0.#") + Strings.T(" milliseconden");
            else
                return aantalSeconds.ToString("0.#") + Strings.T(" seconden");
        }

        // Protected fields
        protected Util.UnitFormatter _lengthFormatter;
        internal Util.UnitFormatter LengthFormatter
        {
            get { return _lengthFormatter; }
            // The handler is attached to each formatter that is assigned, so a change of units
            // redraws the list.
            set
            {
                _lengthFormatter = value;
                _lengthFormatter.UnitsChanged += _lengthFormatter_UnitsChanged;
            }
        }

        internal OptimistCore.IOptimistCalculator OptimistCalculator { get; set; }

        void _lengthFormatter_UnitsChanged(object sender, Class.Configuration.UnitsChangedEventArgs e)
        {
            RefreshOutput();
        }

        private bool _noRefresh;
        /// <summary>
        /// _noRefresh makes any call that arrives while a redraw is running return at once. The
        /// finally block clears it, so early returns also release it.
        /// </summary>
        protected virtual void RefreshOutput()
        {
            if (_noRefresh)
                return;
            try
            {
                _noRefresh = true;
                if (Project == null)
                    return;

                SendPrintStart();
                Font myFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
                var printer = new OptimizationPrinter(Project, myFont, LengthFormatter);
                printer.BeforePrintSamenvatting += printer_BeforePrintSamenvatting;

                // This first bitmap has the current size of the picture box and only provides a
                // Graphics object for measuring. The real bitmap is created after the box has been
                // resized.
                Bitmap bmp = CreateBitmap();
                if (bmp == null)
                    return;
                Graphics g = Graphics.FromImage(bmp);
                float needed_height;
                var height = CalcOutputHeight(myFont, printer, g, out needed_height);

                if (pictureBox1.Height != height)
                    pictureBox1.Height = height;

                // The lines below might resolve OutOfMemory exceptions: the old image is taken off
                // the picture box FIRST and disposed only then, never while the box still shows it.
                Image oldImage = pictureBox1.Image;
                pictureBox1.Image = null;
                oldImage?.Dispose();
                GC.Collect();

                g.Dispose();
                bmp.Dispose();
                bmp = CreateBitmap();
                if (bmp == null)
                    return;
                g = Graphics.FromImage(bmp);


                // The bitmap is cleared to white first, because the printers draw only their own
                // content.
                g.Clear(Color.White);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                RectangleF printArea = new RectangleF(pictureBox1.ClientRectangle.X, pictureBox1.ClientRectangle.Y, pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height);
                bool no_overflow = false;
                // The printer shrinks printArea as it draws, so the extra printers continue below
                // it. If it leaves no_overflow false, a warning is drawn near the bottom of the
                // visible area.
                printer.PrintOptimizationPage(g, ref printArea, ref no_overflow);
                if (!no_overflow)
                {
                    var area = new RectangleF(pictureBox1.ClientRectangle.X, pictureBox1.ClientRectangle.Y, pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height);
                    PlaatsMelding(g, area);
                }

                foreach (var extraPrinter in _extraPrinters)
                    extraPrinter.PrintPage(g, ref printArea, ref no_overflow);

                // set the finished bitmap as image
                pictureBox1.Image = bmp;
                g.Dispose();
                myFont.Dispose();
                SetScrollBar();
                SendPrintEnd();
            }
            finally
            {
                _noRefresh = false;
            }
            }

        /// <summary>
        /// Adds the main printer's height, each extra printer's height and the picture box border,
        /// clamped between the control's client height and maxy. For example, with a client height
        /// of 400, a need of 50 gives 400 and a need of 40000 gives 33168.
        /// </summary>
        private int CalcOutputHeight(Font myFont, OptimizationPrinter printer, Graphics g, out float neededHeight)
        {
            var maxy = 32768 + ClientSize.Height;
            neededHeight = printer.CalculatePrintHeight(g, pictureBox1.ClientRectangle.Width, false);
            foreach (var extraPrinter in _extraPrinters)
            {
                extraPrinter.BaseFont = myFont;
                neededHeight += extraPrinter.CalculatePrintHeight(g, pictureBox1.ClientRectangle.Width);
            }
            neededHeight += (pictureBox1.Height - pictureBox1.ClientRectangle.Height);
            var height = Math.Max(ClientRectangle.Height, (int)neededHeight);
            height = Math.Min(maxy, height);
            return height;
        }

        /// <summary>
        /// Extra page printers are measured and drawn after the main output, in list order.
        /// </summary>
        protected List<IPagePrinter> _extraPrinters = new List<IPagePrinter>();

        /// <summary>
        /// Raised only when there are subscribers. It passes this page and its PrintOptions.
        /// </summary>
        protected void SendPrintEnd()
        {
            if (PrintCompleted != null)
            {
                var arg = new PrintingEventArgs(this, PrintOptions);
                PrintCompleted(this, arg);
            }
        }

        #region Printing

        /// <summary>
        /// The event raised just before the summary is printed.
        /// </summary>
        public event PrintSamenvattingDelegate PrintSamenvatting;

        /// <summary>
        /// The event that is raised when printing is about to begin.
        /// Observers can do last minute preparations.
        /// </summary>
        public event PrintStartDelegate PrintStart; 

        protected void SendPrintStart()
        {
            if (PrintStart != null)
            {
                var arg = new PrintingEventArgs(this, PrintOptions);
                PrintStart(this, arg);
            }
        }

        /// <summary>
        /// The event that is raised when printing is completed.
        /// </summary>
        public event PrintStartDelegate PrintCompleted;

        public IOptimistPrintOptions PrintOptions { get; set; }

        #endregion // Printing

        /// <summary>
        /// Create a Bitmap the size of the picture box.
        /// Returns null when the Bitmap cannot be created.
        /// </summary>
        /// <returns>Bitmap</returns>
        private Bitmap CreateBitmap()
        {
            // An ArgumentException from the constructor, as happens for a size the bitmap cannot
            // be created at, clears the image and reports a memory error. The method then returns
            // null, so callers stop drawing.
            Bitmap bitmapOut;
            try
            {
                // 32 bits per pixel: Mono's GDI+ cannot draw on a 16-bit bitmap nor show a 24-bit
                // one. Heights go up to the cap of about 32768 pixels.
                bitmapOut = new Bitmap(pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height, PixelFormat.Format32bppRgb);
            }

            catch (ArgumentException)
            {
                pictureBox1.Image = null;
                OptimFout.Afhandelen(new ApplicationException(Strings.T("Te weinig geheugen voor tonen van de zaaglijst.")));
                return null;
            }
            return bitmapOut;
        }

        protected void SetScrollBar()
        {
            // The scroll range equals the picture height and one page equals the visible height.
            // For example, a picture 1000 high in a view 400 high enables the bar, while equal
            // values disable it.
            vScrollBar1.Maximum = pictureBox1.Height;
            vScrollBar1.LargeChange = ClientSize.Height;
            vScrollBar1.SmallChange = 20;

            vScrollBar1.Enabled = vScrollBar1.Maximum != vScrollBar1.LargeChange;
        }

        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            try {
                // Scrolling moves the whole picture box up by the scroll value instead of
                // redrawing.
                pictureBox1.Top = -e.NewValue;
            } 
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        /// <summary>
        /// Main responds with one or more comments that should be included in the printer output.
        /// This method captures the response and adds the comments to the printer.
        /// </summary>
        private void printer_BeforePrintSamenvatting(object sender, PrintSamenvattingEventArgs e)
        {
            // Forwards with the printer as sender, so subscribers can add comments to that
            // printer's summary.
            if (PrintSamenvatting != null)
                PrintSamenvatting(sender, e);
        }
        private void PlaatsMelding(Graphics g, RectangleF clientArea)
        {
            // The notice takes 90% of the width with equal side margins. For example, a width of
            // 500 gives a text width of 450 and a margin of 25. The notice sits one margin above
            // the bottom edge.
            var width = (float)(clientArea.Width * .9);
            var marge = (clientArea.Width - width) / 2;
            string melding = Strings.T("Zaaglijst is groter dan in dit venster getoond kan worden.");
            var myFont = new Font(FontFamily.GenericSerif, 12);
            var hoogte = g.MeasureString(melding, myFont, (int)width, new StringFormat(StringFormatFlags.LineLimit)).Height;

            var area = new RectangleF(pictureBox1.ClientRectangle.X + marge, pictureBox1.ClientRectangle.Height - marge - hoogte, width, hoogte + marge);
            // Frame:
            g.FillRectangle(Brushes.Red, new RectangleF(area.X - 2, area.Y - 2, area.Width + 4, hoogte + 4));
            // Background:
            g.FillRectangle(Brushes.Black, new RectangleF(area.X, area.Y, area.Width, hoogte));
            // Text:
            g.DrawString(melding, myFont, Brushes.White, area, new StringFormat { Alignment = StringAlignment.Center });
        }

        private void ucCutList_Resize(object sender, EventArgs e)
        {
            try
            {
                // The picture box width fills the control except for the scroll bar, and then the
                // list is redrawn at that width.
                if (!ResizeSuspended)
                {
                    pictureBox1.Width = ClientSize.Width - vScrollBar1.Width;
                    RefreshOutput();
                }
            }
            catch (PageToSmallException ex)
            {
                // A page that is too small is reported in the status bar instead of through the
                // error handler.
                SendStatus(ex.Message, true);
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        #region kompilatie van ucCutList
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Images set on the picture box are not
            // disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCutList));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.pbWait = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(129, 130);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.Location = new System.Drawing.Point(132, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(18, 150);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // pbWait
            // 
            this.pbWait.Image = ((System.Drawing.Image)(resources.GetObject("pbWait.Image")));
            this.pbWait.Location = new System.Drawing.Point(5, 5);
            this.pbWait.Name = "pbWait";
            this.pbWait.Size = new System.Drawing.Size(50, 50);
            this.pbWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbWait.TabIndex = 2;
            this.pbWait.TabStop = false;
            // 
            // ucCutList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pbWait);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucCutList";
            this.Resize += new System.EventHandler(this.ucCutList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        protected System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.PictureBox pbWait;
        #endregion // kompilatie van ucCutList

        #region IOptimistPrintEngine Members

        /// <exception cref="System.NullReferenceException">
        /// The printer to be added is null.
        /// </exception>
        public void AddPagePrinter(IPagePrinter p)
        {
            // Only one printer per concrete type is kept. A new one replaces the old one in its
            // position, so the drawing order stays the same. A null argument fails on GetType once
            // the list has entries.
            for (var i = 0; i < _extraPrinters.Count; i++)
            {
                // Is this a printer of the same type? If so, replace.
                if (p.GetType() == _extraPrinters[i].GetType())
                {
                    _extraPrinters[i] = p;
                    return;
                }
            }
            _extraPrinters.Add(p);
        }

        #endregion
    }
}
