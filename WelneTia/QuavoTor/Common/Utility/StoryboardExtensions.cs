/*
 * Helpers that build DoubleAnimation timelines aimed at a property path on a WPF object. The
 * AddAnimation overloads only attach a timeline to a storyboard the caller owns, so several
 * properties or elements can run together from one Begin call. The Animate overloads create their
 * own storyboard with a single animation and start it at once. That start can be delayed, and a
 * Completed handler can be attached. Durations are in milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 动态动画类
    /// </summary>
    public static class StoryboardExtensions
    {
        /// <summary>
        /// 向指定的对象添加动画
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="element"></param>
        /// <param name="timeline"></param>
        /// <param name="propertyPath"></param>
        public static void AddAnimation(this Storyboard storyboard, DependencyObject element, Timeline timeline, string propertyPath)
        {
            // The timeline keeps any From, To or Duration it already carries; only its target and
            // property are set here.
            storyboard.Children.Add(timeline);
            Storyboard.SetTarget(timeline, element);
            Storyboard.SetTargetProperty(timeline, new PropertyPath(propertyPath));
        }

        /// <summary>
        /// 向指定的对象添加动画
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="element"></param>
        /// <param name="duration"></param>
        /// <param name="toValue"></param>
        /// <param name="propertyPath"></param>
        /// <param name="easingFunction"></param>
        public static void AddAnimation(this Storyboard storyboard, DependencyObject element, int duration,
                                        double toValue, string propertyPath, EasingFunctionBase easingFunction = null)
        {
            // Equals is used instead of == because NaN == NaN is false, while double.Equals treats
            // two NaN values as equal. A NaN target returns without adding anything to the
            // storyboard.
            if (toValue.Equals(double.NaN)) return; //如果toValue是NaN的话，动画将为黑色，无法正确执行。

            // Only To is set, so the animation starts from the property's current value; e.g.
            // duration 300 and toValue 1 move the property to 1 over 300 ms.
            var animationUp = new DoubleAnimation
            {
                To = toValue,
                Duration = TimeSpan.FromMilliseconds(duration)
            };

            if (easingFunction != null)
                animationUp.EasingFunction = easingFunction;

            storyboard.Children.Add(animationUp);
            Storyboard.SetTarget(animationUp, element);
            Storyboard.SetTargetProperty(animationUp, new PropertyPath(propertyPath));
        }

        /// <summary>
        /// 给指定的对象添加动画
        /// </summary>
        /// <param name="storyboard"></param>
        /// <param name="element"></param>
        /// <param name="duration"></param>
        /// <param name="fromValue"></param>
        /// <param name="toValue"></param>
        /// <param name="propertyPath"></param>
        /// <param name="easingFunction">渐变属性</param>
        public static void AddAnimation(this Storyboard storyboard, DependencyObject element, int duration,
                                        double fromValue, double toValue, string propertyPath, EasingFunctionBase easingFunction = null)
        {
            // Setting From makes the animation start at fromValue whatever the property holds at
            // that moment. This overload has no NaN check on its values.
            var animationUp = new DoubleAnimation
            {
                From = fromValue,
                To = toValue,
                Duration = TimeSpan.FromMilliseconds(duration)
            };

            if (easingFunction != null)
                animationUp.EasingFunction = easingFunction;

            storyboard.Children.Add(animationUp);
            Storyboard.SetTarget(animationUp, element);
            Storyboard.SetTargetProperty(animationUp, new PropertyPath(propertyPath));
        }

        /// <summary>
        /// 对指定的对象执行动画
        /// </summary>
        /// <param name="element"></param>
        /// <param name="propertyPath"></param>
        /// <param name="duration"></param>
        /// <param name="toValue"></param>
        /// <param name="easingFunction"></param>
        /// <param name="completed"></param>
        public static void Animate(this DependencyObject element, string propertyPath, int duration, double toValue, EasingFunctionBase easingFunction = null, EventHandler completed = null)
        {
            var animation = new DoubleAnimation
            {
                To = toValue,
                Duration = TimeSpan.FromMilliseconds(duration)
            };

            if (easingFunction != null)
                animation.EasingFunction = easingFunction;

            // Each call gets its own storyboard, so separate calls run independently and the
            // Completed handler belongs to this animation alone.
            var storyboard = new Storyboard();

            if (completed != null)
            {
                storyboard.Completed += completed;
            }

            storyboard.Children.Add(animation);
            // Target and property are set on the storyboard, not on the animation. The child has
            // none of its own, so it takes them from its parent storyboard.
            Storyboard.SetTarget(storyboard, element);
            Storyboard.SetTargetProperty(storyboard, new PropertyPath(propertyPath));

            storyboard.Begin();
        }

        /// <summary>
        /// 对指定的对象执行动画
        /// </summary>
        /// <param name="element"></param>
        /// <param name="propertyPath"></param>
        /// <param name="duration"></param>
        /// <param name="startingDuration"></param>
        /// <param name="toValue"></param>
        /// <param name="easingFunction"></param>
        /// <param name="completed"></param>
        public static void Animate(this DependencyObject element, string propertyPath, int duration, int startingDuration, double toValue, EasingFunctionBase easingFunction = null, EventHandler completed = null)
        {
            var animation = new DoubleAnimation
            {
                To = toValue,
                Duration = TimeSpan.FromMilliseconds(duration)
            };

            if (easingFunction != null)
                animation.EasingFunction = easingFunction;

            var storyboard = new Storyboard();

            if (completed != null)
            {
                storyboard.Completed += completed;
            }

            storyboard.Children.Add(animation);
            Storyboard.SetTarget(storyboard, element);
            Storyboard.SetTargetProperty(storyboard, new PropertyPath(propertyPath));
            // BeginTime delays the start: startingDuration 200 with duration 500 starts the change
            // 200 ms after Begin and ends it at about 700 ms, when Completed fires.
            storyboard.BeginTime = TimeSpan.FromMilliseconds(startingDuration);

            storyboard.Begin();
        }
    }
}
