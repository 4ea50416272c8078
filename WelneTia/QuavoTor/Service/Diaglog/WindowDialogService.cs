/*
 * Shows message, input, page and progress pop-ups as MahApps flyouts and dialogs on one owner
 * window, and gives each caller a task that completes when the user answers or the pop-up closes.
 * Each Show method builds a Flyout through CustomFlyoutCreator, adds it to the owner's Flyouts
 * collection, opens it, and completes a TaskCompletionSource from the flyout's button actions or
 * its IsOpenChanged handler. Most of them collapse every other flyout while the new one is open
 * and make all flyouts visible again when it closes, through HideOtherPopPage. Results are set
 * with TrySetResult, so whichever action finishes first decides the outcome.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.View;
using QuavoTor.View.Pages;

namespace QuavoTor.Service.Diaglog
{
    public class WindowDialogService
    {
        #region Fields

        /// <summary>
        /// Window that hosts every flyout and dialog this service shows; the constructor sets it.
        /// </summary>
        private BaseWindow _owner;

        #endregion

        /// <summary>
        /// Settable static instance that callers can share; nothing in this class assigns it.
        /// </summary>
        public static WindowDialogService HomeDialogService { get; set; }
        public WindowDialogService(BaseWindow owner)
        {
            _owner = owner;
        }

        #region Public Methods

        public void HideDialog()
        {
            // The continuation runs on a thread-pool thread, so hiding the dialog is sent back to
            // the UI thread. A null result means no CustomDialog is open, and then nothing
            // happens.
            _owner.GetCurrentDialogAsync<CustomDialog>().
                ContinueWith(t =>
                {
                    if (t.Result != null)
                        CommonHelper.InvokeOnUI(() => _owner.HideMetroDialogAsync(t.Result));
                });
        }

        /// <summary>
        /// With the default of 1000 ms, the message closes itself after one second and the task
        /// completes with true, unless a button answered first.
        /// </summary>
        public Task<bool> ShowMessageOnTime(string content, string title = "提示", int time = 1000)
        {
            return ShowMessage(title, content, DialogType.None, timeSpan: time);
        }

        /// <summary>
        /// This wrapper takes content before title, while the core overload takes title first; a
        /// call with exactly two strings binds to this one.
        /// </summary>
        public Task<bool> ShowMessage(string content, string title = "提示")
        {
            return ShowMessage(title, content, DialogType.None);
        }

        public Task<bool> ShowMessageOkCancel(string content, string title = "提示", string left = "确认", string right = "取消")
        {
            return ShowMessage(title, content, DialogType.OkCancle, left, right);
        }

        /// <summary>
        /// Completes with the entered text when the user confirms, or with null on cancel or close.
        /// </summary>
        public Task<string> ShowPopInput(string hint = "提示", string content = "请输入内容：")
        {
            TaskCompletionSource<string> t = new TaskCompletionSource<string>();
            InputPage inputPage = new InputPage();
            inputPage.SetText(content);

            ShowPopPage(inputPage, DialogType.OkCancle, "确定", "取消", true)
                .ContinueWith(s =>
                {
                    // The ShowPopPage continuation runs off the UI thread, so the input is read on
                    // the page's own dispatcher before the result is set.
                    inputPage.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        if (s.Result)
                            t.SetResult(inputPage.GetInput());
                        else
                            t.SetResult(null);
                    }));
                });
            return t.Task;
        }

        #region 页面弹出框

        public Task<bool> ShowPopPage(string pageName, DialogType dialogType, DeliverModel parameter = null, bool acceptsReturn = true, string okContent = "确定", string cancelContent = "取消", bool isHidePrevDialog = true)
        {
            TaskCompletionSource<bool> t = new TaskCompletionSource<bool>();
            // Resolves the page by name. A missing view or one that is not a BasePopPage completes
            // immediately with false instead of showing anything.
            BasePopPage page = ViewMapping.GetView(pageName) as BasePopPage;
            if (page != null)
            {
                page.Init(parameter);
                return ShowPopPage(page, dialogType, okContent, cancelContent, isHidePrevDialog,acceptsReturn);
            }
            t.SetResult(false);
            return t.Task;
        }

        public Task<bool> ShowPopPage(string pageName, DeliverModel parameter = null, bool isHidePrevDialog = true)
        {
            TaskCompletionSource<bool> t = new TaskCompletionSource<bool>();
            BasePopPage page = ViewMapping.GetView(pageName) as BasePopPage;
            if (page != null)
            {
                // Init receives the parameter before the page is placed in a flyout.
                page.Init(parameter);
                // This overload's task completes when the no-title flyout closes.
                return ShowPopPage(page, isHidePrevDialog);
            }
            t.SetResult(false);
            return t.Task;
        }
        #endregion

        #region 左侧滑动页面
        /// <summary>
        /// Opens the page in a flyout at the right edge. Unlike the other page overloads, it does
        /// not collapse other flyouts when it opens, but it still makes them visible when it
        /// closes.
        /// </summary>
        public virtual Task<bool> ShowSlidePopPage(string pageName, DialogType dialogType, DeliverModel parameter = null, bool isShowTitle = true)
        {
            BasePopPage page = ViewMapping.GetView(pageName) as BasePopPage;
            if (page != null)
            {
                page.Init(parameter);
                var t = new TaskCompletionSource<bool>();
                Flyout flyout = null;
                flyout =
                    Custom.CustomFlyoutCreator.CreateFlyoutRight(page, new FlyoutSettings()
                    {
                        AutoClose = false,
                        DialogType = dialogType,
                        ShowTitle = isShowTitle,
                        CloseAction = () =>
                        {
                            flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                            {
                                flyout.IsOpen = false;
                            }));
                            // Closing through the title bar completes with false first, so the
                            // true set later by the IsOpenChanged handler is ignored.
                            t.TrySetResult(false);
                        },
                    }, _owner);
                _owner.Flyouts.Items.Add(flyout);
                flyout.IsOpen = true;
                flyout.IsOpenChanged += (a, b) =>
                {
                    // The Contains check makes the cleanup run only on the first close, because
                    // the flyout is removed just after.
                    if (!flyout.IsOpen && _owner.Flyouts.Items.Contains(flyout))
                    {
                        HideOtherPopPage(Visibility.Visible);
                        _owner.Flyouts.Items.Remove(flyout);
                        // Any close, including the one CloseAction causes, runs the page's
                        // OnConfirm. A cold task is started, and a null task counts as already
                        // finished.
                        var confirmTask = page.OnConfirm() ?? Task.FromResult(true);
                        if (confirmTask.Status == TaskStatus.Created)
                            confirmTask.Start();
                        // The result becomes true once confirmation ends, whether it succeeded,
                        // failed or was canceled.
                        confirmTask.ContinueWith(j => { t.TrySetResult(true); });
                    }
                };
                // Assignment replaces any OnInvoke handler the page already had, while the other
                // ShowPopPage overloads add theirs with +=.
                page.OnInvoke = (on) =>
                {
                    flyout.IsOpen = false;
                };
                return t.Task;
            }
            // A name that does not resolve to a BasePopPage returns null here rather than a
            // completed task.
            return null;
        }
        #endregion

        /// <summary>
        /// The returned controller is how the caller updates and closes the progress dialog; the
        /// negative button uses cancelContent.
        /// </summary>
        public virtual Task<ProgressDialogController> ShowProgress(string message, string title = "提示", bool isCancelable = true, string cancelContent = "确定")
        {
            return
                _owner.ShowProgressAsync(title, message, isCancelable, new MetroDialogSettings()
                {
                    DialogTitleFontSize = 18,
                    DialogMessageFontSize = 16,
                    NegativeButtonText = cancelContent
                });
        }

        #endregion

        #region Private Methods

        #region 隐藏其他弹出框
        /// <summary>
        /// Sets the same visibility on every flyout in the owner's collection, including one that
        /// is still open, so restoring makes all of them visible, not just the previous one.
        /// </summary>
        public virtual void HideOtherPopPage(Visibility visble)
        {
            // No collection or no items means there is nothing to change.
            if (_owner.Flyouts == null || !_owner.Flyouts.HasItems)
                return;
            foreach (var flyout in _owner.Flyouts.Items)
            {
                (flyout as Flyout).Visibility = visble;
            }
        }
        #endregion

        /// <summary>
        /// 显示消息弹出框
        /// </summary>
        public Task<bool> ShowMessage(string title, string content, DialogType dialogType, string left = null, string right = null, int? timeSpan = null)
        {
            // Completes with true for OK or when the timer fires, and with false for cancel or
            // close.
            TaskCompletionSource<bool> t = new TaskCompletionSource<bool>();
            // Declared before the settings so the action lambdas can capture the variable; it is
            // assigned before any action can run.
            Flyout flyout = null;
            var settingModel = new FlyoutSettings()
            {
                AutoClose = false,
                DialogType = dialogType,
                Title = title,
                CancelAction = () =>
                {
                    // Closing goes through the flyout's dispatcher because the action may be
                    // invoked from another thread.
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { flyout.IsOpen = false; }));
                    t.TrySetResult(false);
                },
                OKAction = () =>
                {
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { flyout.IsOpen = false; }));
                    t.TrySetResult(true);
                },
                CloseAction = () =>
                {
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { flyout.IsOpen = false; }));
                    t.TrySetResult(false);
                }
            };
            settingModel.OKButtonContent = left ?? settingModel.CancelButtonContent;
            settingModel.CancelButtonContent = right ?? settingModel.OKButtonContent;
            flyout =
                Custom.CustomFlyoutCreator.CreateFlyoutTop(content, settingModel
                    , _owner);
            // Other flyouts are collapsed so only this message shows; the IsOpenChanged handler
            // restores them.
            HideOtherPopPage(Visibility.Collapsed);
            _owner.Flyouts.Items.Add(flyout);
            flyout.IsOpen = true;
            flyout.IsOpenChanged += (a, b) =>
                {
                    // Handles only the first close; removing the flyout makes later changes skip
                    // this block.
                    if (!flyout.IsOpen && _owner.Flyouts.Items.Contains(flyout))
                    {
                        _owner.Flyouts.Items.Remove(flyout);
                        HideOtherPopPage(Visibility.Visible);
                    }
                };
            if (timeSpan != null && timeSpan.HasValue)
            {
                // A DispatcherTimer ticks on the dispatcher of the thread that created it. With
                // timeSpan 1000 it fires once after one second, stops itself and closes the
                // flyout.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(timeSpan.Value);
                timer.Tick += (a, b) =>
                {
                    timer?.Stop();
                    flyout.IsOpen = false;
                    // If a button already answered, this result is ignored, but the flyout is
                    // still set to closed.
                    t.TrySetResult(true);
                    timer = null;
                };
                timer.Start();
            }

            return t.Task;
        }

        /// <summary>
        /// OK only completes the task after the page's OnConfirm reports success, so the page can
        /// validate its input and keep the flyout open.
        /// </summary>
        public Task<bool> ShowPopPage(BasePopPage page, DialogType dialogType, string okContent = "确定", string cancelContent = "取消", bool isHidePrevDialog = true,bool acceptsReturn = true)
        {
            var t = new TaskCompletionSource<bool>();
            Flyout flyout = null;
            // True while a confirmation task is running, so repeated OK presses do not start a
            // second OnConfirm.
            bool blocking = false;
            flyout =
                Custom.CustomFlyoutCreator.CreateFlyoutTop(page, new FlyoutSettings()
                {
                    AutoClose = false,
                    DialogType = dialogType,
                    OKButtonContent = okContent,
                    CancelButtonContent = cancelContent,
                    AcceptsReturn = acceptsReturn,
                    CancelAction = () =>
                    {
                        flyout.IsOpen = false;
                        t.TrySetResult(false);
                    },
                    OKAction = () =>
                    {
                        // Ignores OK while an earlier confirmation is still pending.
                        if (blocking)
                            return;
                        var task = page.OnConfirm();
                        blocking = task != null;
                        // OnConfirm may return a cold task, which is started here. A null task
                        // does not set blocking, so OK still responds.
                        if (task?.Status == TaskStatus.Created)
                            task.Start();
                        task?.ContinueWith((ok) =>
                        {
                            // Only a task that ran to completion with true closes the flyout; a
                            // false, faulted or canceled result clears blocking so OK can be
                            // pressed again.
                            if (ok.Status == TaskStatus.RanToCompletion && ok.Result)
                            {
                                flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { flyout.IsOpen = false; blocking = false; }));
                                t.TrySetResult(true);
                            }
                            else
                                blocking = false;
                        });
                    },
                    CloseAction = () =>
                    {
                        flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { flyout.IsOpen = false; }));
                        t.TrySetResult(false);
                    }
                }, _owner);
            // When false, earlier flyouts stay visible beneath this one, but closing this one
            // still makes all flyouts visible.
            if (isHidePrevDialog)
            {
                HideOtherPopPage(Visibility.Collapsed);
            }
            _owner.Flyouts.Items.Add(flyout);
            flyout.IsOpen = true;
            flyout.IsOpenChanged += (a, b) =>
                {
                    if (!flyout.IsOpen && _owner.Flyouts.Items.Contains(flyout))
                    {
                        HideOtherPopPage(Visibility.Visible);
                        _owner.Flyouts.Items.Remove(flyout);
                    }
                };
            // The page can close its own flyout through OnInvoke; this closes it without setting
            // the result.
            page.OnInvoke += (on) =>
            {
                flyout.IsOpen = false;
            };
            return t.Task;
        }

        /// <summary>
        /// Shows the page in a flyout without a title or buttons. The task completes with true when
        /// the page raises OnInvoke and with false when it closes any other way.
        /// </summary>
        public Task<bool> ShowPopPage(BasePopPage page, bool isHidePrevDialog = true)
        {
            var t = new TaskCompletionSource<bool>();
            Flyout flyout = null;
            flyout =
                Custom.CustomFlyoutCreator.CreateNoTitleFlyoutTop(page, _owner);
            if (isHidePrevDialog)
            {
                HideOtherPopPage(Visibility.Collapsed);
            }
            _owner.Flyouts.Items.Add(flyout);
            flyout.IsOpen = true;
            flyout.IsOpenChanged += (a, b) =>
                {
                    if (!flyout.IsOpen && _owner.Flyouts.Items.Contains(flyout))
                    {
                        HideOtherPopPage(Visibility.Visible);
                        _owner.Flyouts.Items.Remove(flyout);
                        // A close that OnInvoke caused has already set true, so this false is
                        // ignored.
                        t.TrySetResult(false);
                    }
                };
            page.OnInvoke += (on) =>
            {
                // The result is set before closing so the close handler's false cannot win.
                t.TrySetResult(true);
                flyout.IsOpen = false;
            };
            return t.Task;
        }

        #endregion

    }
}
