/*
 * Shows a live pressure reading, and optionally a temperature one, as large text over a ZedGraph
 * chart of both series against time. The constructor builds the chart once through GraphConfig, so
 * curve 0 (pressure, left Y axis) and curve 1 (temperature, Y2 axis) exist for every later index.
 * AddValue and AddValueT append timestamped points, throttle text updates through BeginInvoke and
 * set UpdatePending. The Application.Idle handler then rescales and redraws once, so many samples
 * cost one redraw. SetSensor supplies the ranges that the text precision and the Y scales are
 * computed from, so it should run before data arrives.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Oblador.Sensor15;
using Oblador.Pipe.Properties;

using ZedGraph;

namespace Oblador.Pipe.DataVisualizer {
    public partial class DpsViewer: UserControl {
        #region 0. Fields
        /// <summary>
        /// Whether the temperature readout, curve and Y2 axis are shown; also passed to UpdateGraph
        /// to decide whether the Y2 scale is recomputed.
        /// </summary>
        private bool ModeT = false;
        private Single RangeUpP;
        private Single RangeDownP;
        private Single RangeUpT;
        private Single RangeDownT;
        /// <summary>
        /// Candidate major grid steps in seconds, in ascending order; SetTimeScale picks the first
        /// one larger than its target step.
        /// </summary>
        int[] steps = new[] { 10, 30, 60, 2 * 60, 5 * 60, 10 * 60, 30 * 60, 60 * 60, 2 * 60 * 60 };

        private DateTime prevShowValueTime = DateTime.Now;
        private DateTime prevShowValueTTime = DateTime.Now;
        /// <summary>
        /// Starts at MaxValue, so the first interval computed by AddValue or AddValueT is negative
        /// rather than a real sample period.
        /// </summary>
        private DateTime prevSetValueTime = DateTime.MaxValue;
        private DateTime prevSetValueTTime = DateTime.MaxValue;
        /// <summary>
        /// Seconds between the two most recent samples, shown in tbTime; NaN after ClearValues.
        /// </summary>
        private double time;

        /// <summary>
        /// Set by the Add methods and cleared by the Idle handler; volatile so the flag written
        /// there is seen when Application_Idle reads it.
        /// </summary>
        private volatile bool UpdatePending = false;
        #endregion

        #region 1. Views
        protected override void Dispose(bool disposing)
            {
            // Application.Idle is static, so the subscription has to be removed here or it would
            // keep this control alive and keep redrawing it after disposal.
            Application.Idle -= Application_Idle;
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        #endregion

        #region 2. Ctor
        public DpsViewer()
            {
            InitializeComponent();

            ModeT = false;
            Application.Idle += Application_Idle;

            GraphControl.GraphPane.Border.Width = 3;
            GraphControl.GraphPane.Border.Color = Color.Black;

            // Moves focus off the read-only value box onto the graph whenever it is entered.
            tbValue.Enter += (sender, args) => GraphControl.Focus();

            // Empty lists create the two curves at indexes 0 and 1, which every other method reads
            // directly.
            GraphConfig(new PointPairList(), new PointPairList());
            }
        #endregion

        #region 4. Methods
        private void SetValue(double value)
            {
            if (double.IsNaN(value))
                {
                tbValue.Text = "-----";
                }
            else if (double.IsNegativeInfinity(value))
                {
                tbValue.Text = "< Min";
                }
            else if (double.IsPositiveInfinity(value))
                {
                tbValue.Text = "> Max";
                }
            else
                {
                // Counts integer digits of the upper range to choose decimals, keeping about five
                // digits. RangeUpP 100: Log10 is 2, plus 1 gives 3, so F2 shows "12.35". RangeUpP
                // 0.5: Log10 is -0.30, and the cast truncates it to 0, giving F5.
                int powerLevel = RangeUpP > 0.9 ? (int)Math.Log10(RangeUpP) + 1 : (int)Math.Log10(RangeUpP);
                if (powerLevel > 5)
                    {
                    // Ranges of seven or more integer digits get no decimals at all.
                    tbValue.Text = String.Format("{0:F0}", value);
                    }
                else
                    {
                    if (powerLevel < 0)
                        {
                        powerLevel = 0;
                        }
                    else if (5 < powerLevel)
                        {
                        powerLevel = 5;
                        }
                    tbValue.Text = String.Format("{0:F" + (5 - powerLevel) + "}", value);
                    }
                }
            }

        private void SetValueT(double value)
            {
            // Width 5 right-aligns the text: 36.6 becomes " 36.6", and above 100 the decimal is
            // dropped.
            int digits = value > 100 ? 0 : 1;

            lbValueT.Text = String.Format("{0,5:F" + digits + "}", value);
            }

        private void SetTimeScale()
            {
            if (GraphControl.IsDisposed)
                {
                return;
                }

            double totalDays = TimeScale.TotalDays;
            // A margin of one twentieth of the window is kept between the data and the axis edge.
            double delta = totalDays / 20;

            IPointList points = GraphControl.GraphPane.CurveList[0].Points;

            // Once the data spans more than the window minus both margins, the axis scrolls to
            // keep the newest point a margin from the right edge. With a 10-minute scale the
            // margin is 30 s, so scrolling starts after 9 minutes of data.
            if (points.Count > 1 && points[points.Count - 1].X - points[0].X > totalDays - 2 * delta)
                {
                double lastX = points[points.Count - 1].X + delta;

                GraphControl.GraphPane.XAxis.Scale.Max = lastX;
                GraphControl.GraphPane.XAxis.Scale.Min = lastX - totalDays;
                }
            else
                {
                // Otherwise the window is anchored on the oldest point, or on the current time
                // when there are no points.
                double firstX = points.Count > 0 ? points[0].X - delta : DateTime.Now.ToOADate();

                GraphControl.GraphPane.XAxis.Scale.Min = firstX;
                GraphControl.GraphPane.XAxis.Scale.Max = firstX + totalDays;
                }

            #region Experimental code
            // Set scale properly here

            var scale = GraphControl.GraphPane.XAxis.Scale;

            TimeSpan range = DateTime.FromOADate(scale.Max) - DateTime.FromOADate(scale.Min);
            // The target step aims at about seven major divisions. For 10 minutes, 600 / 7 is
            // about 85.7 s, the first larger step is 120 s, and the grid becomes every 2 minutes.
            double stops = range.TotalSeconds / 7;

            // With TimeScale at its default of zero the range is zero, so the grid setup is
            // skipped.
            if (stops > 0)
                {

                // For windows over about 14 hours no entry exceeds the target, so the unrounded
                // value is kept.
                foreach (var i in steps)
                    {
                    if (stops < i)
                        {
                        stops = i;
                        break;
                        }
                    }

                // Main grids on x axis
                if (stops >= 60 * 60)
                    {
                    scale.MajorUnit = DateUnit.Hour;
                    scale.MajorStep = stops / (60 * 60);
                    }
                else if (stops >= 60)
                    {
                    scale.MajorUnit = DateUnit.Minute;
                    scale.MajorStep = stops / (60);
                    }
                else
                    {
                    scale.MajorUnit = DateUnit.Second;
                    scale.MajorStep = stops;
                    }

                // Basic grids (subtle)
                stops = new TimeSpan((int)stops * TimeSpan.TicksPerSecond).TotalDays;

                double middle = scale.Min + stops / 2;
                // Puts the first major tick on a whole multiple of the step lying between Min and
                // Min plus one step, so the labels fall on round times.
                scale.BaseTic = Math.Round(middle / stops) * stops;
                }
            #endregion
            }

        private void SetYScale()
            {
            // Lets set Y scale also!
            if (GraphControl.IsDisposed)
                {
                return;
                }

            double Xmin = GraphControl.GraphPane.XAxis.Scale.Min;
            // The Y scales read the X limits, which is why UpdateGraph sets the time scale first.
            double Xmax = GraphControl.GraphPane.XAxis.Scale.Max;

            // The minimum visible height is a tenth of the sensor span: 0 to 100 gives 10.
            double delta = (RangeUpP - RangeDownP) / 10;

            // set standard
            IPointList points = GraphControl.GraphPane.CurveList[0].Points;

            Range range = default(Range);

            if (points.Count > 0)
                {
                // Asks Tools.GetRange for the pressure values between the current axis limits.
                range = Tools.GetRange(points, Xmax, Xmin);

                if (range.Delta < delta)
                    {
                    // A flat signal is stretched upward: data from 50 to 52 with a delta of 10
                    // gives 50 to 60.
                    range.Max = range.Min + delta;
                    }
                }
            else
                {
                // With no points the axis shows the bottom tenth of the sensor range.
                range.Min = RangeDownP;
                range.Max = range.Min + delta;
                }

            double d = range.Delta;

            // Adds 5% of the height on both sides, so 50 to 60 becomes 49.5 to 60.5.
            range.Max += d / 20;
            range.Min -= d / 20;

            range.Set(GraphControl.GraphPane.YAxis.Scale);
            }

        private void SetY2Scale()
            {
            if (GraphControl.IsDisposed)
                {
                return;
                }

            // set standard
            double Xmin = GraphControl.GraphPane.XAxis.Scale.Min;
            double Xmax = GraphControl.GraphPane.XAxis.Scale.Max;

            // Lets set Y scale also!
            double delta = (RangeUpT - RangeDownT) / 10;
            // The midpoint of the temperature range centres the axis when there is no data.
            double avg = RangeDownT + (RangeUpT - RangeDownT) / 2;

            IPointList points = GraphControl.GraphPane.CurveList[1].Points;

            Range range;

            if (points.Count > 0)
                {
                range = Tools.GetRange(points, Xmax, Xmin);

                if (range.Delta < delta)
                    {
                    // Unlike the pressure axis, a narrow temperature range is widened by half the
                    // minimum on each side, keeping the data centred.
                    range.Min -= delta / 2;
                    range.Max += delta / 2;
                    }
                }
            else
                {
                // For a 0 to 100 range this gives 45 to 55, and 44.5 to 55.5 after the padding.
                range.Min = avg - delta / 2;
                range.Max = avg + delta / 2;
                }

            double d = range.Delta;

            range.Max += d / 20;
            range.Min -= d / 20;

            range.Set(GraphControl.GraphPane.Y2Axis.Scale);
            }

        private void GraphConfig(IPointList pointsP, IPointList pointsT)
            {
            GraphPane myPane = GraphControl.GraphPane;

            // Clearing both axis lists leaves exactly one Y and one Y2 axis, the ones added below.
            myPane.YAxisList.Clear();
            myPane.Y2AxisList.Clear();

            int myAxis1 = myPane.AddYAxis("Axis1");
            // The order of these AddCurve calls fixes CurveList[0] as pressure and CurveList[1] as
            // temperature.
            LineItem myCurv = myPane.AddCurve("Value", pointsP, Color.Red, SymbolType.None);

            // Tell ZedGraph to use the first Y axis for this curve.
            myCurv.YAxisIndex = myAxis1;

            int myAxis2 = myPane.AddY2Axis("Axis2");
            LineItem myCurv1 = myPane.AddCurve("ValueT", pointsT, Color.Blue, SymbolType.None);

            // Tell ZedGraph to use the second Y axis for this curve.
            myCurv1.YAxisIndex = myAxis2;
            myCurv1.Line.Width = 2.0F;

            // The temperature curve and Y2 axis start visible; SetSensor then shows or hides them
            // to match its mode flag.
            myCurv1.IsY2Axis = true;
            myPane.Y2Axis.IsVisible = true;
            myPane.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            myPane.Y2Axis.Title.Text = "Температура(°C)";
            myPane.Y2Axis.Title.FontSpec.Size = 14.0F;
            myPane.Y2Axis.Scale.FontSpec.Size = myPane.Y2Axis.Title.FontSpec.Size = 16.0F;

            lbValueT.Visible = true;
            label1.Visible = true;

            myCurv.Line.Width = 2.0F;
            myPane.YAxis.Title.FontSpec.FontColor = Color.Red;
            myPane.Legend.IsVisible = myPane.Title.IsVisible = false;

            myPane.YAxis.Scale.MaxAuto = true;
            myPane.YAxis.Scale.MinAuto = true;
            myPane.YAxis.Scale.MagAuto = false;
            myPane.YAxis.Scale.Mag = 0;

            myPane.XAxis.Scale.MagAuto = false;
            myPane.XAxis.Scale.Mag = 0;

            GraphControl.AllowDrop = false;
            GraphControl.ContextMenu = null;
            GraphControl.ContextMenuStrip = null;

            // These flags turn off the built-in zoom, pan, edit and selection, so only
            // SetTimeScale and the Y scale methods move the axes.
            GraphControl.IsAutoScrollRange = false;
            GraphControl.IsEnableHEdit = false;
            GraphControl.IsEnableHPan = false;
            GraphControl.IsEnableHZoom = false;
            GraphControl.IsEnableSelection = false;
            GraphControl.IsEnableVEdit = false;
            GraphControl.IsEnableVPan = false;
            GraphControl.IsEnableVZoom = false;
            GraphControl.IsEnableWheelZoom = false;
            GraphControl.IsEnableZoom = false;

            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            myPane.XAxis.Title.Text = "Время";
            myPane.YAxis.Title.Text = "Давление";

            myPane.XAxis.Title.FontSpec.Size = myPane.YAxis.Title.FontSpec.Size = 14;

            GraphControl.AllowDrop = false;
            GraphControl.ContextMenu = null;
            GraphControl.ContextMenuStrip = null;

            GraphControl.IsAutoScrollRange = false;
            GraphControl.IsEnableHEdit = false;
            GraphControl.IsEnableHPan = false;
            GraphControl.IsEnableHZoom = false;
            GraphControl.IsEnableSelection = false;
            GraphControl.IsEnableVEdit = false;
            GraphControl.IsEnableVPan = false;
            GraphControl.IsEnableVZoom = false;
            GraphControl.IsEnableWheelZoom = false;
            GraphControl.IsEnableZoom = false;

            // The X values are OLE dates, as produced by ToOADate in the Add methods.
            myPane.XAxis.Type = AxisType.Date;
            myPane.XAxis.Scale.FontSpec.Size = myPane.YAxis.Scale.FontSpec.Size = myPane.XAxis.Title.FontSpec.Size = myPane.YAxis.Title.FontSpec.Size = 16;

            // Fill the axis background with a gradient
            myPane.Chart.Fill = new Fill(Color.White, Color.Gray, 45.0F);

            #region Refresh
            // Make sure the Graph gets redrawn
            GraphControl.AxisChange();
            // AxisChange recalculates the axes before Invalidate queues the repaint.
            GraphControl.Invalidate();
            #endregion
            }

        /// <summary>
        /// Copies the sensor's ranges and unit, empties both curves so old data isn't scaled
        /// against the new ranges, and shows or hides the temperature parts.
        /// </summary>
        public void SetSensor(ISensorPT sensor, Boolean modeT)
            {
            ModeT = modeT;

            RangeDownP = sensor.RangeDownP;
            RangeUpP = sensor.RangeUpP;
            RangeDownT = sensor.RangeDownT;
            RangeUpT = sensor.RangeUpT;
            tbUnit.Text = sensor.Unit;

            GraphControl.GraphPane.CurveList[0].Clear();
            GraphControl.GraphPane.CurveList[1].Clear();

            lbValueT.Visible = modeT;
            label1.Visible = modeT;

            GraphControl.GraphPane.CurveList[1].IsY2Axis = modeT;
            GraphControl.GraphPane.Y2Axis.IsVisible = modeT;
            }
        #endregion

        #region Accessors
        public TimeSpan TimeScale { get; set; }
        #endregion

        #region Interfaces
        public void AddValueT(double value)
            {
            // The cast works because GraphConfig built curve 1 from a PointPairList.
            PointPairList points = GraphControl.GraphPane.CurveList[1].Points as PointPairList;

            points.Add(DateTime.Now.ToOADate(), value);

            // Time since the previous temperature sample; on the first call it is negative because
            // the previous time starts at MaxValue.
            this.time = (DateTime.Now - this.prevSetValueTTime).TotalSeconds;
            this.prevSetValueTTime = DateTime.Now;

            // The redraw itself is deferred to the Idle handler.
            UpdatePending = true;

            // 20 * 100000 ticks of 100 ns is 0.2 s, which limits how often the readout is queued.
            if ((DateTime.Now - prevShowValueTTime).Ticks > 20 * 100000)
                {
                // BeginInvoke runs the text update on the control's UI thread without blocking the
                // caller.
                this.BeginInvoke(
                    new MethodInvoker(
                        () =>
                            {
                            PointPairList _points = GraphControl.GraphPane.CurveList[1].Points as PointPairList;

                            if (_points.Count > 0)
                                {
                                // Shows the latest point in the list when the callback runs, not
                                // necessarily the value passed here.
                                SetValueT(_points[_points.Count - 1].Y);
                                }
                            }));
                }
            }

        public void AddValue(double value)
            {
            if (GraphControl.IsDisposed)
                {
                return;
                }

            PointPairList points = GraphControl.GraphPane.CurveList[0].Points as PointPairList;

            points.Add(DateTime.Now.ToOADate(), value);

            this.time = (DateTime.Now - this.prevSetValueTime).TotalSeconds;
            this.prevSetValueTime = DateTime.Now;

            UpdatePending = true;

            if ((DateTime.Now - prevShowValueTime).Ticks > 20 * 100000)
                {
                this.BeginInvoke(
                    new MethodInvoker(
                        () =>
                            {
                            // Stamping the display time inside the callback keeps later calls from
                            // queueing another update for 0.2 s.
                            prevShowValueTime = DateTime.Now;

                            try
                                {
                                PointPairList _points = GraphControl.GraphPane.CurveList[0].Points as PointPairList;

                                if (_points.Count > 0)
                                    {
                                    SetValue(_points[_points.Count - 1].Y);
                                    }
                                }
                            catch
                                {
                                }
                            // Fewer decimals as the interval grows: 3.456 shows as 3.46, 45.6 as
                            // 45.6 and 150 as 150.
                            if (!double.IsNaN(this.time))
                                {
                                if (this.time < 10)
                                    {
                                    this.tbTime.Text = String.Format("T - {0:F2} c", this.time);
                                    }
                                else if (this.time < 100)
                                    {
                                    this.tbTime.Text = String.Format("T - {0:F1} c", this.time);
                                    }
                                else
                                    {
                                    this.tbTime.Text = String.Format("T - {0:F0} c", this.time);
                                    }
                                }
                            }));
                }
            }

        /// <summary>
        /// Runs when the UI message queue empties, so any number of samples since the last idle
        /// cause one rescale and redraw.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
            {
            if (UpdatePending)
                {
                UpdateGraph(ModeT);
                // The flag is cleared after the update, so a sample that sets it during
                // UpdateGraph is cleared without its own idle pass.
                UpdatePending = false;
                }
            }

        public void ClearValues()
            {
            (GraphControl.GraphPane.CurveList[0].Points as PointPairList).Clear();

            tbValue.Text = "";
            tbUnit.Text = "";
            tbTime.Text = "";
            // NaN makes AddValue's callback skip the interval text.
            time = double.NaN;

            UpdateGraph(ModeT);
            }

        /// <summary>
        /// Each text element keeps its size and style; only the family changes.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
            {
            // Update texts
            tbValue.Font = new Font(fontFamily, tbValue.Font.Size, tbValue.Font.Style);
            lbValueT.Font = new Font(fontFamily, tbValue.Font.Size, tbValue.Font.Style);

            tbTime.Font = new Font(fontFamily, tbTime.Font.Size, tbTime.Font.Style);
            }

        /// <summary>
        /// The parameter is passed the field of the same name; a false value leaves the Y2 scale as
        /// it was.
        /// </summary>
        public void UpdateGraph(Boolean ModeT)
            {
            // The time scale goes first because both Y scales use its limits to choose the visible
            // points.
            SetTimeScale();
            SetYScale();

            if (ModeT)
                {
                SetY2Scale();
                }

            GraphControl.AxisChange();

            // Make sure the Graph gets redrawn
            GraphControl.Invalidate();
            }
        #endregion

        /// <summary>
        /// Wired to the graph's Load event in InitializeComponent; it does nothing.
        /// </summary>
        private void GraphControl_Load(object sender, EventArgs e)
            {
            }
        }
    }
