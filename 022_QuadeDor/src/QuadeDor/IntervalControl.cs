/*
 * Draws a 24-hour ruler with coloured time intervals, measured in minutes 0 to 1439, and lets the
 * user create, move, resize and remove them with the mouse. Mouse down hit-tests the minute under
 * the cursor and sets a drag mode in _logicState. Mouse move then calls doResizeLeft,
 * doResizeRight, doMove or doResizeOnCreate. Each of these clamps against neighbouring intervals,
 * repaints only the changed strip straight onto the control and raises OnIntervalChanged. Mouse up
 * returns to Free, while OnPaint redraws everything from _intervals, and IntervalChangedArgs
 * carries the selected interval's times and allowed ranges to listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SharpUtils;

namespace QuadeDor
{
    public class IntervalControl : UserControl
    {
        /// <summary>
        /// Static drawing resources shared by all instances; the colour-scheme values are read
        /// once, when the type is first used.
        /// </summary>
        static readonly SolidBrush _rulerBrush = new SolidBrush(Color.DarkGray);
        static readonly SolidBrush _hourTextBrush = new SolidBrush(ColorScheme.Get().MainForeColor);
        /// <summary>
        /// Built from the hour text brush, so tick lines and the ruler border take the foreground
        /// colour.
        /// </summary>
        static readonly Pen _rulerLinePen = new Pen(_hourTextBrush, 1.0f);
        /// <summary>
        /// Left x offset of minute 0 on the ruler.
        /// </summary>
        internal static readonly int _rulerMargin = 10;
        /// <summary>
        /// Used as the top y of the 15-pixel interval bar; hour labels are drawn above it at y 0.
        /// </summary>
        internal static readonly int _rulerHeight = 20;
        static readonly Color _bg = ColorScheme.Get().MainBackColor;
        /// <summary>
        /// Drag mode chosen on mouse down and read on each mouse move; mouse up resets it to Free.
        /// </summary>
        private enum LogicState
        {
            Free,
            ResizeOnCreate,
            Move,
            ResizeRight,
            ResizeLeft
        };

        /// <summary>
        /// Committed intervals. An interval being created lives only in _currentInterval until
        /// mouse up adds it here.
        /// </summary>
        private List<Interval> _intervals;
        private LogicState _logicState;
        /// <summary>
        /// Selected or dragged interval; null when nothing is selected.
        /// </summary>
        private Interval _currentInterval;
        private int _moveInitialMinutes;
        /// <summary>
        /// Distance in minutes from the grab point to the interval's begin, kept fixed during a
        /// move.
        /// </summary>
        private int _moveLeftToMinutes;
        private int _resizeInitialMinutes;
        /// <summary>
        /// Ruler geometry, computed once from Width in the constructor and not updated elsewhere in
        /// this class. With the designer width of 740, _endOfRuler is 720 (the bar width) and
        /// _ruleEndX is 730 (the x of minute 1440).
        /// </summary>
        private int _beginOfRuler;
        private int _endOfRuler;
        private int _ruleEndX;

        public IntervalControl()
        {
            // Must run first: it sets Size to 740x40, which the ruler geometry below reads.
            InitializeComponent();
            _intervals = new List<Interval>();
            _logicState = LogicState.Free;
            _currentInterval = null;

            _beginOfRuler = _rulerMargin;
            _endOfRuler = this.Width - _rulerMargin * 2;
            _ruleEndX = _endOfRuler + _rulerMargin;

            _moveInitialMinutes = 0;
            _resizeInitialMinutes = 0;
        }

        /// <summary>
        /// Maps a minute to an x coordinate. A 720-pixel ruler gives a factor of 2 minutes per
        /// pixel, so minute 600 gives 10 + 300 = 310. Minutes of 1440 or more are treated as 1439.
        /// The rounding mode matters at odd minutes: 601 gives 310.5, which becomes 311 away from
        /// zero or 310 to even.
        /// </summary>
        private int mimutesToAbscissa(int minutes, bool awayFromZero = true)
        {
            double factor = (24.0 * 60.0) / (_ruleEndX - _rulerMargin);
            int normMinutes = minutes >= (24 * 60) ? ((24 * 60) - 1) : minutes;
            return (int)Math.Round((_rulerMargin + (normMinutes / factor)), awayFromZero ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
        }
        /// <summary>
        /// Inverse of mimutesToAbscissa: x 310 gives (310 - 10) * 2 = 600. Results are capped at
        /// 1439 but not floored, so a point left of the margin gives a negative minute, which
        /// OnMouseDown tests for.
        /// </summary>
        private int abscissaToMinutes(int abscissa, bool awayFromZero = true)
        {
            double factor = (24.0 * 60.0) / (_ruleEndX - _rulerMargin);
            int minutes = (int)Math.Round((abscissa - _rulerMargin) * factor, awayFromZero ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
            return (minutes < (24*60)) ? minutes : ((24*60)-1);
        }
        /// <summary>
        /// Sets the selected interval's begin from outside the control, so _currentInterval must be
        /// non-null. The strip is repainted before the assignment because resizeLeft needs the old
        /// begin. No clamping is done here.
        /// </summary>
        internal void SetLeftBorder(int updatedMinutes)
        {
            resizeLeft(_currentInterval.BeginMinutes, updatedMinutes);
            _currentInterval.BeginMinutes = updatedMinutes;
        }
        /// <summary>
        /// Right-edge counterpart of SetLeftBorder, with the same precondition and the same order
        /// of repaint then assign.
        /// </summary>
        internal void SetRightBorder(int updatedMinutes)
        {
            resizeRight(_currentInterval.EndMinutes, updatedMinutes);
            _currentInterval.EndMinutes = updatedMinutes;
        }

        /// <summary>
        /// Context-menu handler. It removes the selected interval and paints ruler colour over its
        /// span directly instead of invalidating, then clears the selection and returns to Free.
        /// </summary>
        private void onMenuRemove(object sender, EventArgs e)
        {
            if (_currentInterval == null || !_intervals.Contains(_currentInterval)) { return; }

            _intervals.Remove(_currentInterval);
            Graphics gr = this.CreateGraphics();
            int begin = mimutesToAbscissa(_currentInterval.BeginMinutes);
            int end = mimutesToAbscissa(_currentInterval.EndMinutes);
            gr.FillRectangle(_rulerBrush, begin, _rulerHeight, end - begin, 15);
            gr.Flush();
            gr.Dispose(); gr = null;

            _logicState = LogicState.Free;
            _currentInterval = null;
        }

        /// <summary>
        /// Raised on each selection change and each drag step; called with null args when the
        /// selection is cleared.
        /// </summary>
        public event EventHandler<IntervalChangedArgs> OnIntervalChanged;
        /// <summary>
        /// Renders into an off-screen bitmap and copies it in one call, so the ruler, ticks and
        /// intervals appear together.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap screen = new Bitmap(this.Width, this.Height);
            using (var gr = Graphics.FromImage(screen))
            {
                gr.Clear(_bg);
                gr.FillRectangle(_rulerBrush, new Rectangle(_beginOfRuler, _rulerHeight, _endOfRuler, 15));
                gr.DrawRectangle(_rulerLinePen, new Rectangle(_beginOfRuler - 1, _rulerHeight - 1, _endOfRuler + 1, 16));

                // Draws 25 ticks for hours 0 to 24. Width / 24 is integer division: 740 / 24 = 30,
                // so tick i sits at 30 * i + 10, and tick 24 lands at 730, the same x as
                // _ruleEndX.
                for (int i = 0; i <= 24; ++i)
                {
                    SizeF textSize = gr.MeasureString(i.ToString(), this.Font);
                    float linePosition = this.Width / 24 * i + _rulerMargin;
                    float textLeft = linePosition - (textSize.Width / 2);
                    gr.DrawString(i.ToString(), this.Font, _hourTextBrush, new PointF(textLeft, 0));
                    gr.DrawLine(_rulerLinePen, linePosition, 14, linePosition, _rulerHeight - 1);
                }

                foreach (Interval itr in _intervals)
                {
                    int begin = mimutesToAbscissa(itr.BeginMinutes);
                    int end = mimutesToAbscissa(itr.EndMinutes);
                    gr.FillRectangle(new SolidBrush(itr.Color), begin, _rulerHeight, end - begin, 15);
                }
                gr.Flush();
            }
            e.Graphics.DrawImageUnscaled(screen, 0, 0);
            screen.Dispose();
        }
        /// <summary>
        /// Copying the list means adds and removes here leave the caller's list unchanged; the
        /// Interval objects themselves are shared and are edited in place.
        /// </summary>
        internal void Setup(List<Interval> intervals)
        {
            _intervals = new List<Interval>(intervals);
            _currentInterval = null;
            this.Refresh();
        }
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        internal IEnumerable<Interval> GetIntervals()
        {
            return _intervals;
        }
        /// <summary>
        /// The x of minute 0 and the x of minute 1440.
        /// </summary>
        internal Tuple<int,int> GetBorders()
        {
            return Tuple.Create(_rulerMargin, _ruleEndX);
        }
        /// <summary>
        /// Publishes the selection and its allowed ranges. right is the interval with the smallest
        /// begin after the current begin, and left is the one with the latest end at or before the
        /// current begin. For example, current 600-660 with left ending at 540 and right beginning
        /// at 720 gives a begin range of 09:00-10:59 and an end range of 10:01-12:00, on today's
        /// date. With no neighbours the ranges open out to 00:00 and 23:59.
        /// </summary>
        private void raiseUpdateCurrentInterval()
        {
            if (_currentInterval == null) { OnIntervalChanged.Raise(this, null); return; }

            var right = _intervals.Where(i => i.BeginMinutes > _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                .OrderBy(x => x.BeginMinutes)
                .FirstOrDefault();
            var left = _intervals.Where(i => i.EndMinutes <= _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                .OrderBy(x => x.EndMinutes)
                .LastOrDefault();
            // Capping the end at 1439 keeps the DateTime on the same day.
            int maxEnd = _currentInterval.EndMinutes >= 60 * 24 ? ((60 * 24) - 1) : _currentInterval.EndMinutes;
            OnIntervalChanged.Raise(this, new IntervalChangedArgs(_currentInterval,
                    DateTime.Now.Date.AddMinutes(_currentInterval.BeginMinutes),
                    DateTime.Now.Date.AddMinutes(maxEnd),
                    DateTime.Now.Date.AddMinutes(left == null ? 0 : left.EndMinutes),
                    DateTime.Now.Date.AddMinutes(maxEnd - 1),
                    DateTime.Now.Date.AddMinutes(_currentInterval.BeginMinutes + 1),
                    DateTime.Now.Date.AddMinutes(right == null ? (60*24) - 1 : right.BeginMinutes)));
        }

        /// <summary>
        /// Selects the interval under the cursor or starts a new one, and sets the drag mode that
        /// OnMouseMove follows.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Rounds to even, unlike OnMouseMove, which rounds away from zero.
            int minutesOnMouse = abscissaToMinutes(e.X, false);
            // The hit test includes both ends; when several intervals match, the earliest in list
            // order wins.
            var current = _intervals.FirstOrDefault(i => minutesOnMouse >= i.BeginMinutes && !(minutesOnMouse > i.EndMinutes));
            if (current != null)
            {
                _currentInterval = current;
                raiseUpdateCurrentInterval();

                // A right click only selects and opens the menu; no drag mode is entered.
                if (e.Button == MouseButtons.Right) {
                    mainMenu.Show(this.PointToScreen(e.Location));
                    return;
                }
                // An edge is grabbed only when the cursor maps to exactly the begin or end minute.
                if (current.BeginMinutes == minutesOnMouse)
                {
                    _resizeInitialMinutes = minutesOnMouse;
                    _logicState = LogicState.ResizeLeft;
                    return;
                }
                else if (current.EndMinutes == minutesOnMouse)
                {
                    _resizeInitialMinutes = minutesOnMouse;
                    _logicState = LogicState.ResizeRight;
                    return;
                }
                else
                {
                    _logicState = LogicState.Move;
                    this.Cursor = Cursors.Hand;
                    _moveInitialMinutes = minutesOnMouse;
                    // For example, interval 600-660 grabbed at 630 stores 30, so the grab point
                    // stays 30 minutes past begin while moving.
                    _moveLeftToMinutes = _moveInitialMinutes - _currentInterval.BeginMinutes;                    
                    return;
                }
            }
            else
            {
                _currentInterval = null;
                raiseUpdateCurrentInterval();
                // A new interval starts only when idle, when fewer than 8 exist, and when the
                // cursor is not left of the ruler start.
                if (_logicState == LogicState.Free && _intervals.Count < 8 && minutesOnMouse >= 0)
                {
                    // Requires the parent to be a ReaderPassControl. Item1 is passed to the new
                    // interval, which starts one minute long and is not in _intervals until mouse
                    // up.
                    Tuple<int,Color> AcsTypeParams = (this.Parent as ReaderPassControl).GetCurrentAcsTypeParams();
                    _currentInterval = new Interval(AcsTypeParams.Item1, minutesOnMouse, minutesOnMouse + 1);
                    _logicState = LogicState.ResizeOnCreate;
                }
            }
        }

        /// <summary>
        /// Ends any drag. A created interval is kept only if it is longer than 2 minutes; otherwise
        /// it is discarded and the selection cleared.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_logicState == LogicState.ResizeOnCreate)
            {
                int length = _currentInterval.EndMinutes - _currentInterval.BeginMinutes;
                if (length > 2)
                {
                    _intervals.Add(_currentInterval);
                    raiseUpdateCurrentInterval();
                }
                else
                {
                    _currentInterval = null;
                    raiseUpdateCurrentInterval();
                }
            }
            else if (_logicState == LogicState.Move)
            {
                _moveInitialMinutes = 0;
            }
            // Every button release returns to Free, whatever mode was active.
            _logicState = LogicState.Free;
        }

        /// <summary>
        /// Repaints only the strip between the old and new end: interval colour when growing, ruler
        /// colour when shrinking. The old end is rounded to even and the new end away from zero.
        /// </summary>
        private void resizeRight(int endBeforeMove, int updatedEnd)
        {
            Graphics gr = this.CreateGraphics();
            int screenEndBeforeMove = mimutesToAbscissa(endBeforeMove, false);
            int screenUpdatedEnd = mimutesToAbscissa(updatedEnd);
            if (endBeforeMove < updatedEnd)
            {
                gr.FillRectangle(new SolidBrush(_currentInterval.Color), screenEndBeforeMove, _rulerHeight, screenUpdatedEnd - screenEndBeforeMove, 15);
            }
            else
            {
                gr.FillRectangle(_rulerBrush, screenUpdatedEnd, _rulerHeight, screenEndBeforeMove - screenUpdatedEnd, 15);
            }
            gr.Flush();
            gr.Dispose(); gr = null;
        }
        /// <summary>
        /// Left-edge mirror of resizeRight: moving the begin right clears the strip in ruler
        /// colour, and moving it left paints it in interval colour.
        /// </summary>
        private void resizeLeft(int beginBeforeMove, int updatedBegin)
        {
            Graphics gr = this.CreateGraphics();
            int screenBeginBeforeMove = mimutesToAbscissa(beginBeforeMove);
            int screenUpdatedBegin = mimutesToAbscissa(updatedBegin);
            if (beginBeforeMove < updatedBegin)
            {
                gr.FillRectangle(_rulerBrush, screenBeginBeforeMove, _rulerHeight, screenUpdatedBegin - screenBeginBeforeMove, 15);
            }
            else
            {
                gr.FillRectangle(new SolidBrush(_currentInterval.Color), screenUpdatedBegin, _rulerHeight, screenBeginBeforeMove - screenUpdatedBegin, 15);
            }
            gr.Flush();
            gr.Dispose(); gr = null;
        }
        /// <summary>
        /// Drags the begin edge. It may go no lower than the end of the nearest interval on the
        /// left (or 0) and no higher than end - 1, which keeps at least one minute. For example,
        /// interval 600-660 with a left neighbour ending at 540 gives 540 for the mouse at 500 and
        /// 659 for the mouse at 700.
        /// </summary>
        private void doResizeLeft(int minutesOnMouse)
        {
            int beginBeforeMove = _currentInterval.BeginMinutes;
            var left = _intervals.Where(i => i.EndMinutes <= _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                            .OrderBy(x => x.EndMinutes)
                            .LastOrDefault();
            int maxBegin = _currentInterval.EndMinutes - 1;
            int minEnd = left == null ? 0 : left.EndMinutes;
            // Nothing changes while the cursor is still on the minute where the drag started.
            if (minutesOnMouse == _resizeInitialMinutes) { return; }

            int updatedBegin = minutesOnMouse;
            if (minutesOnMouse > maxBegin)
            {
                updatedBegin = maxBegin;
            }
            else if (minutesOnMouse < minEnd)
            {
                updatedBegin = minEnd;
            }

            // Repaints and notifies only when the clamped begin actually changed.
            if (beginBeforeMove != updatedBegin)
            {
                resizeLeft(beginBeforeMove, updatedBegin);
                _currentInterval.BeginMinutes = updatedBegin;
                raiseUpdateCurrentInterval();
            }
        }
        /// <summary>
        /// Drags the end edge. minEnd holds the upper limit, the begin of the nearest interval
        /// starting after this one or 1439; maxEnd holds the lower limit, begin + 1. For example,
        /// interval 600-660 with a right neighbour at 720 gives 720 for the mouse at 800 and 601
        /// for the mouse at 590.
        /// </summary>
        private void doResizeRight(int minutesOnMouse)
        {
            int endBeforeMove = _currentInterval.EndMinutes;
            var right = _intervals.Where(i => i.BeginMinutes > _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                            .OrderBy(x => x.BeginMinutes)
                            .FirstOrDefault();
            int minEnd = right == null ? ((60 * 24) - 1) : right.BeginMinutes;
            int maxEnd = _currentInterval.BeginMinutes + 1;
            if (minutesOnMouse == _resizeInitialMinutes) { return; }
            
            int updatedEnd = minutesOnMouse;
            if (minutesOnMouse > minEnd)
            {
                updatedEnd = minEnd;
            }
            else if (minutesOnMouse < maxEnd)
            {
                updatedEnd = maxEnd;
            }

            if (endBeforeMove != updatedEnd)
            {
                resizeRight(endBeforeMove, updatedEnd);
                _currentInterval.EndMinutes = updatedEnd;
                raiseUpdateCurrentInterval();
            }
        }
        /// <summary>
        /// Shifts the interval with the mouse while keeping its length and grab offset, stopping at
        /// the neighbours. If the end would pass the right limit, the interval is pushed back to
        /// end there; otherwise, if the begin would pass the left limit, it starts there.
        /// </summary>
        private void doMove(int minutesOnMouse)
        {
            int beginBeforeMove = _currentInterval.BeginMinutes;
            int endBeforeMove = _currentInterval.EndMinutes;
            var right = _intervals.Where(i => i.BeginMinutes > _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                        .OrderBy(x => x.BeginMinutes)
                        .FirstOrDefault();
            var left = _intervals.Where(i => i.EndMinutes <= _currentInterval.BeginMinutes && !ReferenceEquals(i, _currentInterval))
                        .OrderBy(x => x.EndMinutes)
                        .LastOrDefault();
            int minEnd = right == null ? (60 * 24) - 1 : right.BeginMinutes;
            int maxBegin = left == null ? 0 : left.EndMinutes;            
            if (minutesOnMouse == _moveInitialMinutes) { return; }

            int len = _currentInterval.EndMinutes - _currentInterval.BeginMinutes;
            int updatedBegin = minutesOnMouse - _moveLeftToMinutes;
            int updatedEnd = updatedBegin + len;
            if (updatedEnd > minEnd)
            {
                updatedEnd = minEnd;
                updatedBegin = updatedEnd - len;
            }
            else if (updatedBegin < maxBegin)
            {
                updatedBegin = maxBegin;
                updatedEnd = updatedBegin + len;
            }

            if (beginBeforeMove == updatedBegin) { return; }
            // Only the two changed strips are repainted: the uncovered part in ruler colour and
            // the newly covered part in interval colour. Moving 600-660 to 630-690 clears 600-630
            // and paints 660-690. Jumping to 700-760 clears 600-700 and paints 700-760, since Max
            // picks the new begin when the spans do not overlap.
            int beg1, end1, beg2, end2;
            if (beginBeforeMove < updatedBegin)
            {
                beg1 = beginBeforeMove;
                end1 = updatedBegin;
                beg2 = Math.Max(endBeforeMove, updatedBegin);
                end2 = updatedEnd;
            }
            else
            {
                beg1 = updatedEnd;
                end1 = endBeforeMove;
                beg2 = updatedBegin;
                end2 = Math.Min(beginBeforeMove, updatedEnd);
            }
            Graphics gr = this.CreateGraphics();
            int screenbeg1 = mimutesToAbscissa(beg1);
            int screenend1 = mimutesToAbscissa(end1);
            int screenbeg2 = mimutesToAbscissa(beg2);
            int screenend2 = mimutesToAbscissa(end2);
            gr.FillRectangle(_rulerBrush, screenbeg1, _rulerHeight, screenend1 - screenbeg1, 15);
            gr.FillRectangle(new SolidBrush(_currentInterval.Color), screenbeg2, _rulerHeight, screenend2 - screenbeg2, 15);
            gr.Flush();
            gr.Dispose(); gr = null;

            // The model is updated after drawing because the strips above were derived from the
            // old bounds.
            _currentInterval.BeginMinutes = updatedBegin;
            _currentInterval.EndMinutes = updatedEnd;
            raiseUpdateCurrentInterval();
        }
        /// <summary>
        /// Extends a new interval to the right while the button is held. A cursor left of begin is
        /// ignored, so the interval cannot grow leftward.
        /// </summary>
        private void doResizeOnCreate(int minutesOnMouse)
        {
            if (minutesOnMouse < _currentInterval.BeginMinutes) { return; }

            int endBeforeCreate = _currentInterval.EndMinutes;
            // The end is capped at 1439, then cut back to the begin of the first interval that
            // starts inside the new span, so a created interval stops at a later one.
            _currentInterval.EndMinutes = minutesOnMouse > ((60 * 24) - 1) ? ((60*24)-1) : minutesOnMouse;
            var right = _intervals.Where(i => i.BeginMinutes > _currentInterval.BeginMinutes)
                .OrderBy(x => x.BeginMinutes)
                .FirstOrDefault(i => i.BeginMinutes < _currentInterval.EndMinutes);
            if (right != null) { _currentInterval.EndMinutes = right.BeginMinutes; }
            Graphics gr = this.CreateGraphics();
            int abscissaEnd = mimutesToAbscissa(_currentInterval.EndMinutes);
            int abscissaBegin = mimutesToAbscissa(_currentInterval.BeginMinutes);
            int abscissaEndBeforeCreate = mimutesToAbscissa(endBeforeCreate);
            int intervalLength = abscissaEnd - abscissaBegin;
            // When the end moved back, the freed strip is cleared before the whole interval is
            // redrawn.
            if (endBeforeCreate > _currentInterval.EndMinutes)
            {
                gr.FillRectangle(_rulerBrush, abscissaEnd, _rulerHeight, abscissaEndBeforeCreate - abscissaEnd, 15);
            }
            gr.FillRectangle(new SolidBrush(_currentInterval.Color), abscissaBegin, _rulerHeight, intervalLength, 15);
            gr.Flush();
            gr.Dispose(); gr = null;

            // No event is raised while the end sits on the begin (zero length).
            if (_currentInterval.EndMinutes - _currentInterval.BeginMinutes >= 1) { raiseUpdateCurrentInterval(); }
        }
        /// <summary>
        /// Restores the default cursor after a hover or move changed it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.Cursor = Cursors.Default;
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// While idle, hovering shows PanWest over a begin edge and PanEast over an end edge. In a
        /// drag mode, the minute goes to the matching handler.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            int minutesOnMouse = abscissaToMinutes(e.X);
            if (_logicState == LogicState.Free)
            {
                var current = _intervals.FirstOrDefault(i => i.BeginMinutes == minutesOnMouse || i.EndMinutes == minutesOnMouse);
                this.Cursor = current == null ? Cursors.Default
                    : (current.BeginMinutes == minutesOnMouse ? Cursors.PanWest
                        : Cursors.PanEast);
            }
            if (_logicState == LogicState.ResizeLeft)
            {
                doResizeLeft(minutesOnMouse);
            }
            else if (_logicState == LogicState.ResizeRight)
            {
                doResizeRight(minutesOnMouse);
            }
            else if (_logicState == LogicState.Move)
            {
                doMove(minutesOnMouse);
            }
            else if (_logicState == LogicState.ResizeOnCreate)
            {
                doResizeOnCreate(minutesOnMouse);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Context menu opened on right click; its one item runs onMenuRemove.
        /// </summary>
        private ContextMenuStrip mainMenu;
        private ToolStripMenuItem removeToolStripMenuItem;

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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem});
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(153, 48);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeToolStripMenuItem.Text = Properties.Resources.ReaderPCIntervalRemove;
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.onMenuRemove);
            // 
            // IntervalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IntervalControl";
            this.Size = new System.Drawing.Size(740, 40);
            this.mainMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
    /// <summary>
    /// Event data for OnIntervalChanged: the selected interval, its begin and end, and the ranges
    /// each may move within, as times on the current date.
    /// </summary>
    public class IntervalChangedArgs : EventArgs
    {
        internal Interval Source { get; private set; }
        internal DateTime BeginTime { get; private set; }
        internal DateTime EndTime { get; private set; }
        internal DateTime MinBeginTime { get; private set; }
        internal DateTime MaxBeginTime { get; private set; }
        internal DateTime MinEndTime { get; private set; }
        internal DateTime MaxEndTime { get; private set; }
        /// <summary>
        /// Values are set only through this constructor, called from raiseUpdateCurrentInterval.
        /// </summary>
        internal IntervalChangedArgs(Interval source, DateTime beginTime, DateTime endTime, DateTime minBeginTime, DateTime maxBeginTime, DateTime minEndTime, DateTime maxEndTime)
        {
            Source = source;
            BeginTime = beginTime;
            EndTime = endTime;
            MinBeginTime = minBeginTime;
            MaxBeginTime = maxBeginTime;
            MinEndTime = minEndTime;
            MaxEndTime = maxEndTime;
        }
    }
}
