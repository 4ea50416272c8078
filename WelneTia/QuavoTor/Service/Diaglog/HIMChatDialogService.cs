/*
 * Shows a named page in a flyout that slides in from the right of the owner window, and returns a
 * task that ends with the page's outcome. The page is kept in chatPage so a later call for the
 * same page type can reuse it. Other pop pages are collapsed while the flyout is open; closing
 * restores them, removes the flyout and settles the task.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;
using QuavoTor.Service.Diaglog.Custom;
using QuavoTor.View;

namespace QuavoTor.Service.Diaglog
{
    public class HIMChatDialogService : WindowDialogService
    {

        private BaseWindow _owner;

        /// <summary>
        /// Holds the last page built or reused; on the next call its full type name is compared
        /// with the mapped path.
        /// </summary>
        public BasePopPage chatPage;

        public HIMChatDialogService(BaseWindow owner) : base(owner)
        {
           _owner = owner;
        }
        public delegate void IsOpenChangedEventHandler(bool isOpen);

        public IsOpenChangedEventHandler IsOpenChangedEvent = null;

        /// <summary>
        /// forceNew 为 false 时沿用已建好的聊天页
        /// </summary>
        public Task<bool> ShowSlidePopPage(string pageName, DialogType dialogType, Model.Bindable.DeliverModel parameter, bool isShowTitle = false, bool forceNew = true)
        {
            // Clearing the cache makes the override create a fresh page.
            if (forceNew)
            {
                chatPage = null;
            }
            // The cast does not skip the override: virtual dispatch still runs the method below.
            return ((WindowDialogService)this).ShowSlidePopPage(pageName, dialogType, parameter, isShowTitle);
        }

        public override Task<bool> ShowSlidePopPage(string pageName, DialogType dialogType, Model.Bindable.DeliverModel parameter = null, bool isShowTitle = false)
        {
            string path = ViewMapping.GetViewPath(pageName);

            BasePopPage page = null;
            if(chatPage!=null && chatPage.GetType().ToString() == path)
            {
                page = chatPage;
            }
            else
            {
                // A null result, from an unknown path or from a type that is not a BasePopPage,
                // also clears the cache.
                page = chatPage=Config.CurrentAssembly.CreateInstance(path) as BasePopPage;
            }
           
            if (page != null)
            {
                page.Init(parameter);
                var taskSource = new TaskCompletionSource<bool>();

                Flyout flyout = null;
                // flyout is declared before this call so CloseAction can capture it; CloseAction
                // closes the flyout on its dispatcher and settles the task as false.
                flyout = CustomFlyoutCreator.CreateFlyoutRight(page, new FlyoutSettings() { AutoClose = false, DialogType = dialogType, ShowTitle= isShowTitle, CloseAction= () => {
                    flyout.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=> {
                        flyout.IsOpen = false;
                    }));
                    taskSource.TrySetResult(false);
                } }, _owner);
                HideOtherPopPage(System.Windows.Visibility.Collapsed);
                _owner.Flyouts.Items.Add(flyout);
                flyout.IsOpen = true;

                flyout.IsOpenChanged += (a, b) =>
                {
                    // The Contains check makes the cleanup run once per flyout, even if the event
                    // fires again after removal.
                    if (flyout.IsOpen == false && _owner.Flyouts.Items.Contains(flyout))
                    {
                        HideOtherPopPage( System.Windows.Visibility.Visible); 

                        _owner.Flyouts.Items.Remove(flyout);
                        // Confirm runs on every close, and the task takes the confirm's outcome
                        // (false when it faults) if CloseAction has not already set false.
                        page.OnConfirm().ContinueWith(new Action<Task<bool>>((Task<bool> t) =>
                        {
                            taskSource.TrySetResult(t.Status == TaskStatus.RanToCompletion && t.Result);
                        }));
                    }
                    IsOpenChangedEvent?.Invoke(flyout.IsOpen);
                };

                // Lets the page close its own flyout, which then runs the close handler above.
                page.OnInvoke = (on) =>
                {
                    flyout.IsOpen = false;
                };
                return taskSource.Task;
            }
            else
            {
                // Callers get null instead of a task when no page could be created.
                return null;
            }
        }


    }
}
