/*
 * Cross-fades two elements with one storyboard holding two opacity animations of equal length, 800
 * ms for Slow and 400 ms otherwise, then calls the given handler.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace ValroVia.LockerPlayer
{
    /// <summary>
    /// The speeds of a cross fade.
    /// </summary>
    public enum OpacityAnimation
    {
        Normal,
        Slow
    }

    public static class CrossFadeExtensions
    {
        /// <summary>
        /// Fades this element out and the other one in, then calls back.
        /// </summary>
        public static void CrossFade(this UIElement from, UIElement to, OpacityAnimation speed, EventHandler completed)
        {
            var duration = new Duration(TimeSpan.FromMilliseconds(speed == OpacityAnimation.Slow ? 800 : 400));
            var storyboard = new Storyboard();

            // From is set explicitly, so each element jumps to full or zero opacity at the start,
            // whatever its current value.
            var fadeOut = new DoubleAnimation { From = 1, To = 0, Duration = duration };
            Storyboard.SetTarget(fadeOut, from);
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath("Opacity"));
            storyboard.Children.Add(fadeOut);

            var fadeIn = new DoubleAnimation { From = 0, To = 1, Duration = duration };
            Storyboard.SetTarget(fadeIn, to);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath("Opacity"));
            storyboard.Children.Add(fadeIn);

            // Subscribed before Begin; Completed fires once, after both animations end, since they
            // share one storyboard and one duration.
            storyboard.Completed += completed;
            storyboard.Begin();
        }
    }
}
