/*
 * Draws four animated bars, one per severity, each with a numeric label, plus a title showing the
 * total. Counts are stored in fields so that size changes can redraw with the last values. Each
 * redraw picks one scale for all bars from the largest count and the height of the bar row, then
 * animates every bar from its current height to count times scale.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace IssueGaugeExtension
{
  public partial class UserControl1 : UserControl
  {
    private Storyboard sbHigh;
    private Storyboard sbMedium;
    private Storyboard sbLow;
    private Storyboard sbInfo;

    private double maxPic = 200;
    /// <summary>
    /// Pixels per issue, recalculated on each redraw.
    /// </summary>
    private double scale = 20;

    private DoubleAnimation da1, da2, da3, da4;

    private double total;
    private double high;
    private double med;
    private double low;
    private double info;

    public UserControl1()
    {
        // Required to initialize variables
        InitializeComponent();
        sbHigh = new Storyboard();
        sbMedium = new Storyboard();
        sbLow = new Storyboard();
        sbInfo = new Storyboard();

        // Each bar changes height over 0.6 seconds; one animation per storyboard lets the bars run
        // independently.
        Duration duration = new Duration(TimeSpan.FromSeconds(.6));
        da1 = new DoubleAnimation();
        da1.Duration = duration;
        da2 = new DoubleAnimation();
        da2.Duration = duration;
        da3 = new DoubleAnimation();
        da3.Duration = duration;
        da4 = new DoubleAnimation();
        da4.Duration = duration;

        // Animations find their rectangles by name, resolved when each storyboard is begun with
        // this control as the scope.
        Storyboard.SetTargetName(da1, this.severityHigh.Name);
        Storyboard.SetTargetName(da2, this.severityMedium.Name);
        Storyboard.SetTargetName(da3, this.severityLow.Name);
        Storyboard.SetTargetName(da4, this.severityInfo.Name);
        Storyboard.SetTargetProperty(da1, new PropertyPath(Rectangle.HeightProperty));
        Storyboard.SetTargetProperty(da2, new PropertyPath(Rectangle.HeightProperty));
        Storyboard.SetTargetProperty(da3, new PropertyPath(Rectangle.HeightProperty));
        Storyboard.SetTargetProperty(da4, new PropertyPath(Rectangle.HeightProperty));

        sbHigh.Children.Add(da1);
        sbMedium.Children.Add(da2);
        sbLow.Children.Add(da3);
        sbInfo.Children.Add(da4);

        severityHigh.Height = 0;
        severityHighValue.Content = "0";
        severityMedium.Height = 0;
        severityMediumValue.Content = "0";
        severityLow.Height = 0;
        severityLowValue.Content = "0";
        severityInfo.Height = 0;
        severityInfoValue.Content = "0";

        maxPic = Height - 35;

        // Runs before layout, when ActualHeight is 0, so it only stores zero counts; the title
        // stays hidden until a redraw passes the layout checks.
        Reset();

        Title.Visibility = Visibility.Hidden;

        labelHigh.Content = Strings.Instance.GetString("High");
        labelMedium.Content = Strings.Instance.GetString("Medium");
        labelLow.Content = Strings.Instance.GetString("Low");
        labelInfo.Content = Strings.Instance.GetString("Info");
        labelTitle.Content = Strings.Instance.GetString("labelTitle");

        severityHighValue.SizeChanged += new SizeChangedEventHandler(value_SizeChanged);
    }

    void value_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The handler is wired to the high value label, but the test uses the info label's width:
        // all four counts show only when that width exceeds 30 pixels.
        Visibility visible = severityInfoValue.ActualWidth>30 ? Visibility.Visible : Visibility.Hidden;
        this.severityInfoValue.Visibility = visible;
        this.severityLowValue.Visibility = visible;
        this.severityHighValue.Visibility = visible;
        this.severityMediumValue.Visibility = visible;
    }

    private void UserControl1_SizeChanged(object sender, SizeChangedEventArgs e)
    {
       UpdateSeverity();
    }

    public void UpdateSeverity(double _total,double _high, double _med, double _low, double _info)
    {
        total = _total;
        high = _high;
        med = _med;
        low = _low;
        info = _info;
        UpdateSeverity();
    }

    public void UpdateSeverity()
    {
        // Any exception ends the redraw silently, leaving bars and labels as they were at that
        // point.
        try
        {
            // Before layout there is nothing to size against; the stored counts are drawn on a
            // later size change.
            if (ActualHeight == 0)
            {
                return;
            }
            Title.Visibility = Visibility.Visible;
            Title.Content = string.Format(Strings.Instance.GetString("Title"), total);

            System.Collections.ArrayList counts = new System.Collections.ArrayList(4);
            counts.Add(high);
            counts.Add(med);
            counts.Add(low);
            counts.Add(info);
            // Sorted ascending, so the last of the four is the largest count.
            counts.Sort();
            double max = (double)counts[3];
            double imageMax = LayoutRoot.RowDefinitions[1].ActualHeight;
            if (imageMax == 0)
            {
                return;
            }

            // Starts with a scale equal to the row height and halves it until the largest bar is
            // shorter than the row: with a 100-pixel row and a maximum of 30, the scale goes 100,
            // 50, 25, 12.5, 6.25, 3.125, and the tallest bar is 93.75. With all counts 0 the loop
            // does not run.
            scale = imageMax;
            while (scale * max >= imageMax)
                scale *= .5;

            // Starts from the bar's current height, so each change animates from where the bar is
            // drawn.
            da1.From = severityHigh.Height;
            da1.To = high * scale;
            severityHighValue.Content = high.ToString();
            sbHigh.Begin(this);

            da2.From = severityMedium.Height;
            da2.To = med * scale;
            severityMediumValue.Content = med.ToString();
            sbMedium.Begin(this);

            da3.From = severityLow.Height;
            da3.To = low * scale;
            severityLowValue.Content = low.ToString();
            sbLow.Begin(this);

            da4.From = severityInfo.Height;
            da4.To = info * scale;
            severityInfoValue.Content = info.ToString();
            sbInfo.Begin(this);
        }
        catch { }
    }

    public void Reset()
    {
        UpdateSeverity(0,0,0,0,0);
    }
  }
}
