/*
 * Control that lays out its Regions in a grid, ColumnCount across with 2 by default, and paints
 * them on a near-black background. Each paint recomputes every Region's Bound from the control
 * size before rendering, so Regions have no usable bounds until the first paint. PanLeft and
 * InitializeXYRange apply to every region, and Find searches regions in insertion order and
 * returns the first renderer with the given name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMachineApplication.Renders
{
    public class Map : UserControl
    {
        List<Region> _regions = new List<Region>();
        int pad = 10;
        public Map()
        {
            InitializeComponent();
            ColumnCount = 2;
            this.DoubleBuffered = true;
        }
        public int RegionCount {
            get {
                return _regions.Count;
            }
        }
        /// <summary>
        /// Throws for an index outside 0 to RegionCount minus 1.
        /// </summary>
        public Region this[int index] {
            get {
                return _regions[index];
            }
        }
        public RenderBase Find(String name) {
            RenderBase render = null;
            for (int i = 0; i < _regions.Count; i++) {
                render = _regions[i].Find(name);
                if (render != null) {
                    return render;
                }
            }
            return null;
        }
        public void AddRegion(Region region)
        {
            _regions.Add(region);
        }

        public void PanLeft(double pan) {
            for (int i = 0; i < _regions.Count; i++) {
                _regions[i].PanLeft(pan);
            }
        }

        /// <summary>
        /// Every region gets the same X and Y range.
        /// </summary>
        public void InitializeXYRange(float xmin, float xMax, float ymin, float ymax) {
            for (int i = 0; i < _regions.Count; i++) {
                _regions[i].XMax = xMax;
                _regions[i].XMin = xmin;
                _regions[i].YMin = ymin;
                _regions[i].YMax = ymax;
            }
        }

        public int ColumnCount { get; set; }
        protected override void OnPaint(PaintEventArgs e)
        {
            int pad = 10;
            int width = this.Width - pad * 2;
            int height = this.Height - pad * 2;
            // Nothing is painted, not even the background, when the control is smaller than the
            // padding or there are no columns.
            if (width < 0 || height < 0 || ColumnCount < 1)
                return;
            float x0 = pad;
            float y0 = pad;
            // The default 306-pixel width leaves 286 inside, so two columns are (286 - 10) / 2 =
            // 138 pixels wide.
            float regionwidth = (width - pad * (ColumnCount - 1)) * 1.0f / ColumnCount;
            // Ceiling division: 3 regions in 2 columns need 2 rows; with no regions rowCount is 0
            // and the loop below sets no bounds.
            int rowCount = _regions.Count / ColumnCount + (_regions.Count % ColumnCount == 0 ? 0 : 1);
            // The default 204-pixel height leaves 184, so two rows are (184 - 10) / 2 = 87 pixels
            // high.
            float regionheight = (height - pad * (rowCount - 1)) * 1.0f / rowCount;
            for (int i = 0; i < _regions.Count; i++)
            {
                int col = i % ColumnCount;
                int row = i / ColumnCount;
                float x = x0 + col * regionwidth + pad * col;
                float y = y0 + row * regionheight + row * pad;
                var r = _regions[i];
                // Fractional positions and sizes are cut to whole pixels.
                r.Bound = new Rectangle((int)x, (int)y, (int)regionwidth, (int)regionheight);
            }

            RenderContext rc = new RenderContext(e.Graphics);
            using (SolidBrush b = new SolidBrush(Color.FromArgb(1, 2, 7))) {
                rc.G.FillRectangle(b, new Rectangle(0, 0, this.Width, this.Height));
            }
            foreach (Region r in _regions)
            {
                // Each region sets its own clip before drawing.
                r.Render(rc);
            }
            

        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Map
            // 
            this.Name = "Map";
            this.Size = new System.Drawing.Size(306, 204);
            this.ResumeLayout(false);
        }
    }
}
