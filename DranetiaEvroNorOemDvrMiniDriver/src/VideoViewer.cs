/*
 * VideoViewer is a user control that fills its parent with a square grid of black panels, each
 * wrapped in a VideoCell. The grid is the smallest n×n, up to 4×4, that holds the requested count.
 * The driver looks cells up by index to attach media controls, and disposing the viewer stops and
 * disposes every cell's control. On load it widens the parent form by a value derived from the
 * parent's height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using log4net;

namespace Dranetia.EvroNor.OemDvrMiniDriver
{
    public class VideoViewer : UserControl
    {
        #region Fields and Properties
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IContainer components;
        public List<VideoCell> VideoCells { get; set; }
        #endregion

        #region Construction
        /// <inheritdoc />
        /// <summary>
        /// Initializes the form.
        /// </summary>
        /// <param name="cameraCount"></param>
        public VideoViewer(int cameraCount)
        {
            Load += OnLoad;
            InitializeComponent();
            Dock = DockStyle.Fill;

            var cameraTiles = 1;
            // The grid side is 1 for a count of one or less, 2 for 2–4, 3 for 5–9, and 4 for 10 or
            // more. A count of 6 gives 3×3, which leaves three panels unused.
            if (cameraCount > 1 && cameraCount <= 4)
                cameraTiles = 2;
            if (cameraCount > 4 && cameraCount <= 9)
                cameraTiles = 3;
            if (cameraCount > 9)
                cameraTiles = 4;

            tlpVideoGrid.Padding = new Padding(2, 0, 0, 0);
            // The designer-added styles are cleared so that only the equal percentage styles below
            // remain. A side of 3 gives rows and columns of 33.3% each.
            tlpVideoGrid.ColumnStyles.Clear();
            tlpVideoGrid.RowStyles.Clear();
            tlpVideoGrid.ColumnCount = cameraTiles;
            tlpVideoGrid.RowCount = cameraTiles;
            tlpVideoGrid.AutoSize = true;
            var tilePercent = 100f / cameraTiles;

            for (var i = 0; i < cameraTiles; i++)
            {
                tlpVideoGrid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, tilePercent));
                tlpVideoGrid.RowStyles.Add(new RowStyle(SizeType.Percent, tilePercent));
            }

            VideoCells = new List<VideoCell>();
            var numPanels = cameraTiles * cameraTiles; 
            // Panels added without explicit positions flow left to right and top to bottom, so in
            // a 3×3 grid index 3 starts the second row.
            for (var i = 0; i < numPanels; i++)
            {
                var panel = new Panel {
                    BackColor = Color.Black,
                    Dock = DockStyle.Fill,
                    Margin = new Padding(1) };
                VideoCells.Add(new VideoCell(i, panel));
                tlpVideoGrid.Controls.Add(panel);
            }
        }

        public VideoCell GetVideoCellByIndex(int index)
        {
            // Returns null for an index outside 0 to n×n−1.
            return VideoCells.FirstOrDefault(cell => cell.Index == index);
        }
        
        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach(var cell in VideoCells)
                {
                    // Each cell has its own try block, so a failure on one cell does not stop the
                    // cells after it.
                    try
                    {
                        cell.MediaControl?.Stop();
                        cell.MediaControl?.Dispose();
                    }
                    catch
                    {
                        // Suppress any errors due to items previously disposed, so the later
                        // cells are still stopped.
                    }
                }

                components?.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void OnLoad(object sender, EventArgs e)
        {
            // Nothing is resized unless the viewer is hosted in a parent control and a form.
            if (Parent == null || ParentForm == null)
                return;

            // The parent's height times 1.777… is rounded and its width subtracted. A 720×518
            // parent gives 921 − 720 = 201, so the form grows by 201 pixels.
            var pad = Convert.ToInt32(Parent.Height * 1.777777777777778) - Parent.Width;
            ParentForm.Width = ParentForm.Width + pad;
        }
        #endregion
        
        #region Windows Designer Code

        /// <summary>
        /// Initializes the form.
        /// </summary>
        private void InitializeComponent()        {
            this.tlpVideoGrid = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tlpVideoGrid
            // 
            this.tlpVideoGrid.BackColor = System.Drawing.Color.Transparent;
            this.tlpVideoGrid.ColumnCount = 1;
            this.tlpVideoGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpVideoGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpVideoGrid.Location = new System.Drawing.Point(0, 0);
            this.tlpVideoGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tlpVideoGrid.Name = "tlpVideoGrid";
            this.tlpVideoGrid.RowCount = 1;
            this.tlpVideoGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpVideoGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpVideoGrid.Size = new System.Drawing.Size(720, 518);
            this.tlpVideoGrid.TabIndex = 0;
            // 
            // VideoViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpVideoGrid);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Name = "VideoViewer";
            this.Size = new System.Drawing.Size(720, 518);
            this.ResumeLayout(false);

        }
        
        public TableLayoutPanel tlpVideoGrid;

        #endregion
    }
}
