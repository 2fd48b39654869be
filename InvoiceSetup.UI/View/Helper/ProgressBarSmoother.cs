/*
 * Attached SmoothValue property for a ProgressBar: each change starts a 250 ms animation of the
 * bar's Value from the old number to the new one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InvoiceSetup.UI.View.Helper
{
  public class ProgressBarSmoother
  {
    /// <summary>
    /// Default is 0, so a first set of 40 animates from 0 to 40; setting an equal value again
    /// starts nothing.
    /// </summary>
    public static readonly DependencyProperty SmoothValueProperty =
        DependencyProperty.RegisterAttached("SmoothValue",
                                            typeof(double),
                                            typeof(ProgressBarSmoother),
                                            new PropertyMetadata(0d, OnPropertyChanged));

    public static double GetSmoothValue(DependencyObject obj) => (double)obj.GetValue(SmoothValueProperty);

    public static void SetSmoothValue(DependencyObject obj, double value) => obj.SetValue(SmoothValueProperty, value);

    private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var animation = new DoubleAnimation((double)e.OldValue,
                                          (double)e.NewValue,
                                          new TimeSpan(0, 0, 0, 0, 250));
      (d as ProgressBar).BeginAnimation(ProgressBar.ValueProperty, animation, HandoffBehavior.Compose);
    }
  }
}
