using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuadeDor
{
    /// <summary>
    /// Shows up to 20 distinct samples, oldest at the top. Each sample's bits are split in half,
    /// with cable A as the first half and cable B as the second, at one pixel per bit.
    /// </summary>
    public class IntrepidDiagPanel : UserControl
    {
        // Define a constant for the history raw height
        private const int HISTORY_RAW_HEIGHT = 5;

        List<SegmentData> _segmentsData;
        private List<BitArray> _cablesDataHistory;
        private int _cableSizeInBytes;
        /// <summary>
        /// Hover areas with their text, rebuilt on every paint so they match what is drawn. The
        /// first area that contains the pointer wins.
        /// </summary>
        private List<Tuple<Rectangle, string>> _infoSync;
        private System.ComponentModel.IContainer components = null;

        public IntrepidDiagPanel()
        {
            InitializeComponent();

            _infoSync = new List<Tuple<Rectangle, string>>();
            // Set default values for the controls
            _cableSizeInBytes = 18;

            _cablesDataHistory = new List<BitArray>();

            _segmentsData = new List<SegmentData>();
        }

        public event EventHandler<NotifyStatusArgs> OnNotifyStatus;

        internal void SetCableSize(int cableSizeInBytes)
        {
            _cableSizeInBytes = cableSizeInBytes;
            Invalidate(); // Redraw the panel when the cable size changes
        }

        internal void ClearHistory()
        {
            _cablesDataHistory.Clear();
            Invalidate(); // Redraw the panel when the history is cleared
        }

        internal void UpdateSegmentData(SegmentData data)
        {
            //search for data in segments list we already got
            var existingIndex = _segmentsData.FindIndex(d => d.Id == data.Id);
            if (existingIndex == -1) // add data
            {
                _segmentsData.Add(data);
            }
            else
            {//update data
                // Replacing in place keeps the list position, so an updated segment keeps its
                // colour, which is chosen by index.
                _segmentsData[existingIndex] = data;
            }

            Invalidate(); // Redraw the panel when the segment data changes
        }

        internal void PushCableData(byte[] rawData)
        {
            // BitArray numbers the bits low bit first within each byte, so bit i is bit (i % 8) of
            // byte i / 8. For example, 18 bytes give 144 bits, 72 cells per cable.
            BitArray historyItem = new BitArray(rawData); 

            // Check if the new data is equal to the last pushed item
            var isEqual = false;
            // The loop walks the last item's length and assumes every sample is at least that
            // long. If the previous item is empty, isEqual stays false and the sample is added.
            if (_cablesDataHistory.Count > 0)
            {
                var prevHistoryItem = _cablesDataHistory.Last();
                for (int i = 0; i < prevHistoryItem.Length; i++)
                {
                    if (prevHistoryItem[i] != historyItem[i])
                    {
                        isEqual = false;
                        break; // Not equal, no need to continue checking
                    }
                    else
                    {
                        isEqual = true;
                    }
                }
            }

            // Don't enter the same sample data more than once consecutively
            if (!isEqual)
            {
                // Check the size of the history list and remove older data if needed
                if (_cablesDataHistory.Count >= 20)
                {
                    // The limit of 20 keeps the rows inside the 142-pixel panel: the last row
                    // starts at y = 20 + 19 * 6 = 134 and ends at 138.
                    _cablesDataHistory.RemoveAt(0);
                }

                // Add the byte array to the history list
                _cablesDataHistory.Add(historyItem);
                Invalidate(); // Redraw the panel when new data is pushed
            }
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            if (OnNotifyStatus != null)
            {
                var mouseScreenLocation = System.Windows.Forms.Cursor.Position;
                var mouseClientLocation = this.PointToClient(mouseScreenLocation);
                var source = _infoSync.FirstOrDefault(t => t.Item1.Contains(mouseClientLocation));
                // An empty string clears the label when the pointer is over no area.
                OnNotifyStatus.Invoke(this, new NotifyStatusArgs(source != null ? source.Item2 : string.Empty));
            }
        }

        /// <summary>
        /// Red marks a set bit and yellow marks a bit that was set in the previous row but is now
        /// clear. The first row gets null, so it shows no resets. With 144 bits and X = 3, cable A
        /// spans x 3-74 and cable B spans x 78-149.
        /// </summary>
        private void drawHistoryRaw(Graphics g, BitArray prevHistoryItem, BitArray historyItem, Point location)
        {
            // Assuming historyItem is a BitArray where each bit represents the presence of an alarm at the corresponding position
            int halfLength = historyItem.Length / 2;

            // Calculate the bounding rectangle for the history item on the left (Cable A)
            Rectangle boundingRectA = new Rectangle(location, new Size(halfLength, HISTORY_RAW_HEIGHT));
            g.FillRectangle(new SolidBrush(Color.ForestGreen), boundingRectA);

            // Calculate the bounding rectangle for the history item on the right (Cable B)
            Rectangle boundingRectB = new Rectangle(new Point(location.X + halfLength + 3, location.Y), new Size(halfLength, HISTORY_RAW_HEIGHT));
            g.FillRectangle(new SolidBrush(Color.ForestGreen), boundingRectB);

            string infoA = $"Cable A. ";
            string infoB = $"Cable B. ";
            // Draw the cells (bits) in the history item
            for (int i = 0; i < historyItem.Length; i++)
            {
                bool isCableA = i < halfLength;
                int offset = isCableA ? 0 : halfLength + 3; // Add 3 pixel offset for Cable B

                // Determine the color based on the bit value
                if (historyItem[i])
                {
                    var cell = isCableA ? i : (i - halfLength);
                    if (isCableA)
                        infoA += $"| alarm on cell {cell} ";
                    else
                        infoB += $"| alarm on cell {cell} ";
                    // DrawLine includes both end points, so HEIGHT - 1 covers exactly 5 pixel
                    // rows.
                    g.DrawLine(new Pen(Color.Red), location.X + offset + cell, location.Y, location.X + offset + cell, location.Y + HISTORY_RAW_HEIGHT - 1);
                }
                else if (prevHistoryItem != null && prevHistoryItem[i])
                {
                    var cell = isCableA ? i : (i - halfLength);
                    g.DrawLine(new Pen(Color.Yellow), location.X + offset + cell, location.Y, location.X + offset + cell, location.Y + HISTORY_RAW_HEIGHT - 1);
                    if (isCableA)
                        infoA += $"| reset on cell {cell} ";
                    else
                        infoB += $"| reset on cell {cell} ";
                }
            }

            _infoSync.Add(new Tuple<Rectangle, string>(boundingRectA, infoA));
            _infoSync.Add(new Tuple<Rectangle, string>(boundingRectB, infoB));
        }

        private void onPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black); // Clear the panel before repainting

            // With no history this list stays empty, so hovering anywhere gives empty text.
            _infoSync.Clear();

            // Iterate through the history and draw each item
            if (_cablesDataHistory.Count == 0)
                return;

            for (var i = 0; i < _cablesDataHistory.Count; i++)
            {
                drawHistoryRaw(e.Graphics, i == 0 ? null : _cablesDataHistory[i - 1], _cablesDataHistory[i], new Point(3, 20 + i * (HISTORY_RAW_HEIGHT + 1)));
            }

            // Add segments data
            List<Color> colors = new List<Color> { Color.Firebrick, Color.Blue, Color.Magenta, Color.FloralWhite, Color.Gold, Color.Honeydew, Color.Ivory, Color.Lavender, Color.Khaki, Color.HotPink, Color.Honeydew, Color.LightCoral };
            for (int i = 0; i < _segmentsData.Count; i++)
            {
                // There are only 12 colours, so segments past the 12th are neither drawn nor
                // hoverable.
                if (i >= colors.Count)
                    return;
                SegmentData data = _segmentsData[i];
                int halfLength = _cablesDataHistory.First().Length / 2; // both cables have same length
                int offset = 3 + (data.IsCableA ? 0 : halfLength + 3); // Add 3 pixel offset for Cable B
                // Markers sit in a band from y = 5 to 14, above the first row at y = 20. The width
                // counts both ends: for Begin 10 and End 19 on cable A, the marker is 10 pixels
                // wide starting at x = 13.
                Rectangle bounding = new Rectangle(offset + data.Begin, HISTORY_RAW_HEIGHT, data.End - data.Begin + 1, HISTORY_RAW_HEIGHT * 2);
                _infoSync.Add(new Tuple<Rectangle, string>(bounding, $"Cable {(data.IsCableA ? "A" : "B")}. Segment {data.Id} ({data.Name}) |{data.Begin}-{data.End}|"));
                e.Graphics.FillRectangle(new SolidBrush(colors[i]), bounding);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // IntrepidDiagPanel
            // 
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "IntrepidDiagControl";
            this.Size = new System.Drawing.Size(292, 360);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.onPaint);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
