/*
 * Holds the storyboard, target element and completion callback that derived animations share; Stop
 * halts the storyboard, which must already be assigned.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace QuavoTor.Common.Animations
{
    public abstract class AnimationBase
    {
        protected Storyboard _Storyboard;
        protected FrameworkElement AnimationTarget;
        protected Action<FrameworkElement> AnimationCompleted;

        public virtual void Stop()
        {
            _Storyboard.Stop();
        }
    }
}
