/*
 * Shows message, input, progress and page pop-ups over one owner window, mostly as MahApps flyouts
 * rather than dialogs. Each flyout-based method creates a TaskCompletionSource and builds a flyout
 * through CustomFlyoutCreator. The flyout's button callbacks close it and settle the task. The
 * method then collapses every flyout already in the owner's Flyouts collection, and adds and opens
 * the new one. An IsOpenChanged handler removes the flyout once it closes and makes the remaining
 * flyouts visible again, so only the newest pop-up shows at a time. Callers await the returned
 * task for the user's choice; ShowProgress and HideDialog go through DialogManager instead.
 */
using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using QuavoTor.Common.Utility;
using WelneTia.Model;
using WelneTia.Model.Bindable;
using WelneTia.View;
using WelneTia.View.Pages;

namespace WelneTia.Service.Diaglog
{
    /// <summary>
    /// 视图窗口提示
    /// </summary>
    public class WindowDialogService
    {
        /// <summary>
        /// The window whose Flyouts collection receives every pop-up, and which DialogManager uses
        /// as the dialog host; it is set once in the constructor.
        /// </summary>
        private BaseWindow _owner;
        
        public WindowDialogService(BaseWindow owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// 隐藏消息
        /// </summary>
        public void HideDialog()
        {
            // The lookup is asynchronous, so the continuation may run off the UI thread, and the
            // hide call is routed through CommonHelper.InvokeOnUI. When no CustomDialog is open
            // the result is null and nothing is hidden.
            DialogManager.GetCurrentDialogAsync<CustomDialog>(_owner).ContinueWith(t =>
            {
                if (t.Result != null)
                {
                    CommonHelper.InvokeOnUI(() => DialogManager.HideMetroDialogAsync(_owner, t.Result));
                }
            });
        }

        /// <summary>
        /// 展示提示对话框
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="title">标题</param>
        public Task<bool> ShowMessage(string content, string title = "提示")
        {
            // Passes null button texts with DialogType.None; the private overload takes the title
            // first, so the argument order is swapped here.
            return ShowMessage(title, content, DialogType.None, null, null);
        }

        /// <summary>
        /// 展示带按钮的对话框
        /// </summary>
        public Task<bool> ShowMessageOkCancel(string content, string title = "提示", string left = "确认", string right = "取消")
        {
            return ShowMessage(title, content, DialogType.OkCancle, left, right);
        }

        /// <summary>
        /// 弹出输入框
        /// </summary>
        /// <param name="hint">标题</param>
        /// <param name="content">输入内容</param>
        public Task<string> ShowPopInput(string hint = "提示", string content = "请输入内容：")
        {
            TaskCompletionSource<string> source = new TaskCompletionSource<string>();

            var inputPage = new InputPage();
            inputPage.SetText(content);
            // This resolves to the private BasePopPage overload with its default button texts. The
            // continuation can run on a pool thread, so reading the input is marshalled to the
            // page's dispatcher.
            ShowPopPage(inputPage, DialogType.OkCancle).ContinueWith(s =>
            {
                inputPage.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    // True only when the page's OnConfirm task finished with true; Cancel or Close
                    // gives false, and the caller then receives null instead of text.
                    if (s.Result)
                    {
                        source.SetResult(inputPage.GetInput());
                    }
                    else
                    {
                        source.SetResult(null);
                    }
                }));
            });

            return source.Task;
        }

        /// <summary>
        /// 展示弹窗页面
        /// </summary>
        /// <param name="pageName">页面名称</param>
        /// <param name="dialogType">页面类型</param>
        public Task<bool> ShowPopPage(string pageName, DialogType dialogType, DeliverModel parameter = null, string okContent = "确定", string cancelContent = "取消")
        {
            // The name is mapped to a type name that CreateInstance looks up in
            // Config.CurrentAssembly. An unknown type, or one that is not a BasePopPage, makes the
            // method return a null Task rather than a completed one, so callers must check before
            // awaiting.
            var viewPath = ViewMapping.GetViewPath(pageName);
            var instance = Config.CurrentAssembly.CreateInstance(viewPath);
            if (instance is BasePopPage)
            {
                var page = instance as BasePopPage;
                // Init receives the parameter before the page is placed in a flyout.
                page.Init(parameter);
                return ShowPopPage(instance as BasePopPage, dialogType, okContent, cancelContent);
            }
            return null;
        }

        /// <summary>
        /// 展示页面
        /// 从右边滑出
        /// </summary>
        public Task<bool> ShowSlidePopPage(string pageName, DialogType dialogType, DeliverModel parameter = null)
        {
            var viewPath = ViewMapping.GetViewPath(pageName);
            var instance = Config.CurrentAssembly.CreateInstance(viewPath);
            if (instance is BasePopPage)
            {
                var page = instance as BasePopPage;
                page.Init(parameter);

                TaskCompletionSource<bool> source = new TaskCompletionSource<bool>();
                Flyout flyout = null;
                // flyout is declared first so that the CloseAction closure can refer to it.
                flyout = CustomFlyoutCreator.CreateFlyoutRight(page, new FlyoutSettings()
                {
                    AutoClose = false,
                    DialogType = dialogType,

                    CloseAction = () =>
                    {
                        // Setting IsOpen is dispatched, but the result is set to false
                        // synchronously. When the close button is used, TrySetResult therefore
                        // ignores the later true from the IsOpenChanged handler, even though
                        // OnConfirm still runs.
                        flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            flyout.IsOpen = false;
                        }));
                        source.TrySetResult(false);
                    },

                }, _owner);

                // Existing flyouts are collapsed before this one is added, so the new flyout is
                // the one left visible.
                HideOtherPopPage(Visibility.Collapsed);

                _owner.Flyouts.Items.Add(flyout);
                flyout.IsOpen = true;

                // Subscribed after IsOpen is set to true, so only the closing change reaches the
                // handler.
                flyout.IsOpenChanged += (a, b) =>
                {
                    if (!flyout.IsOpen)
                    {
                        // The Contains check makes the cleanup and OnConfirm run once, even if
                        // IsOpenChanged fires again after removal.
                        if (_owner.Flyouts.Items.Contains(flyout))
                        {
                            HideOtherPopPage(Visibility.Visible);
                            _owner.Flyouts.Items.Remove(flyout);
                            // OnConfirm runs whichever way the flyout closed; a null task
                            // completes the result at once.
                            var confirmTask = page.OnConfirm();
                            if (confirmTask == null)
                            {
                                source.TrySetResult(true);
                                return;
                            }
                            // A task that was built but not started (status Created) would never
                            // finish on its own, so it is started here before waiting on it.
                            if (confirmTask.Status == TaskStatus.Created)
                            {
                                confirmTask.Start();
                            }
                            // The result becomes true once the task ends, whether it succeeded,
                            // faulted or was cancelled.
                            confirmTask.ContinueWith(t =>
                            {
                                source.TrySetResult(true);
                            });
                        }
                    }
                };

                // The page closes the slide-out through OnInvoke. That path sets no result itself,
                // so the task becomes true only after OnConfirm completes.
                page.OnInvoke = on =>
                {
                    flyout.IsOpen = false;
                };

                return source.Task;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 展示进度框
        /// </summary>
        public Task<ProgressDialogController> ShowProgress(string message, string title = "提示", bool isCancelable = true, string cancelContent = "确定")
        {
            // Uses a MahApps progress dialog instead of a flyout; callers update and close it
            // through the returned controller.
            return DialogManager.ShowProgressAsync(_owner, title, message, isCancelable,
                new MetroDialogSettings()
                {
                    DialogTitleFontSize = 18,
                    DialogMessageFontSize = 16,
                    NegativeButtonText = cancelContent
                });
        }

        /// <summary>
        /// 隐藏别的页面
        /// </summary>
        private void HideOtherPopPage(Visibility visble)
        {
            if (_owner.Flyouts.HasItems == false)
            {
                return;
            }

            // Every flyout in the collection is changed, not only the previous one. With A and B
            // open, showing C collapses both, and closing C makes both A and B visible again. Each
            // item is cast to Flyout.
            foreach (var item in _owner.Flyouts.Items)
            {
                (item as Flyout).Visibility = visble;
            }
        }

        /// <summary>
        /// Shared body of both public message methods: it puts plain text in a top flyout and
        /// returns true for OK and false for Cancel or Close.
        /// </summary>
        private Task<bool> ShowMessage(string title, string content, DialogType dialogType, string left, string right)
        {

            TaskCompletionSource<bool> source = new TaskCompletionSource<bool>();

            Flyout flyout = null;

            var flyoutSetting = new FlyoutSettings()
            {
                AutoClose = false,
                DialogType = dialogType,
                Title = title,

                CancelAction = () =>
                {
                    // Each button callback closes the flyout on its dispatcher and then settles
                    // the task; TrySetResult keeps only the first answer.
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        flyout.IsOpen = false;
                    }));
                    source.TrySetResult(false);
                },

                OKAction = () =>
                {
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        flyout.IsOpen = false;
                    }));
                    source.TrySetResult(true);
                },

                CloseAction = () =>
                {
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        flyout.IsOpen = false;
                    }));
                    source.TrySetResult(false);
                },

            };


            // These two lines depend on their order. With the public defaults, both texts are
            // given and used as they are. With both null, OK takes the settings' initial cancel
            // text, and Cancel then copies that same value back from OKButtonContent.
            flyoutSetting.OKButtonContent = left ?? flyoutSetting.CancelButtonContent;
            flyoutSetting.CancelButtonContent = right ?? flyoutSetting.OKButtonContent;

            flyout = CustomFlyoutCreator.CreateFlyoutTop(content, flyoutSetting, _owner);

            HideOtherPopPage(Visibility.Collapsed);

            _owner.Flyouts.Items.Add(flyout);

            flyout.IsOpen = true;

            flyout.IsOpenChanged += (a, b) =>
            {
                if (!flyout.IsOpen)
                {
                    if (_owner.Flyouts.Items.Contains(flyout))
                    {
                        // Here the flyout is removed before the others are shown again, so
                        // HideOtherPopPage does not touch the closing one.
                        _owner.Flyouts.Items.Remove(flyout);
                        HideOtherPopPage(Visibility.Visible);
                    }
                }
            };

            return source.Task;
        }

        /// <summary>
        /// 展示弹窗
        /// </summary>
        /// <param name="page">弹窗内容</param>
        private Task<bool> ShowPopPage(BasePopPage page, DialogType dialogType, string okContent = "确定", string cancelContent = "取消")
        {
            TaskCompletionSource<bool> source = new TaskCompletionSource<bool>();

            Flyout flyout = null;
            // Set while an OnConfirm task is running, so repeated OK clicks cannot start another
            // confirmation.
            bool blocking = false;

            flyout = CustomFlyoutCreator.CreateFlyoutTop(page, new FlyoutSettings()
            {
                AutoClose = false,
                DialogType = dialogType,
                OKButtonContent = okContent,
                CancelButtonContent = cancelContent,

                CancelAction = () =>
                {
                    // Cancel sets IsOpen directly, without the dispatcher hop that the other
                    // callbacks use.
                    flyout.IsOpen = false;
                    source.TrySetResult(false);
                },

                OKAction = () =>
                {
                    if (blocking)
                    {
                        return;
                    }

                    var task = page.OnConfirm();
                    // A cold task returned by OnConfirm is started here. A null task leaves the
                    // flyout open and the result unset.
                    if (task != null && task.Status == TaskStatus.Created)
                    {
                        task.Start();
                    }
                    blocking = task != null;

                    task?.ContinueWith(ok =>
                    {
                        // Exception is checked first, so Result is never read from a faulted task.
                        // The flyout closes and true is returned only when the page confirms with
                        // true. Otherwise it stays open and blocking is cleared so the user can
                        // try again.
                        if (ok.Exception == null && !ok.IsCanceled && ok.Result)
                        {
                            flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                            {
                                flyout.IsOpen = false;
                            }));
                            source.TrySetResult(true);
                        }
                        blocking = false;
                    });
                },

                CloseAction = () =>
                {
                    flyout.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        flyout.IsOpen = false;
                    }));
                    source.TrySetResult(false);
                }

            }, _owner);

            HideOtherPopPage(Visibility.Collapsed);

            _owner.Flyouts.Items.Add(flyout);

            flyout.IsOpen = true;
            flyout.IsOpenChanged += (a, b) =>
            {
                if (!flyout.IsOpen)
                {
                    if (_owner.Flyouts.Items.Contains(flyout))
                    {
                        // Visibility is restored before removal, so the closing flyout is also set
                        // visible for a moment; the Contains check stops the cleanup from running
                        // twice.
                        HideOtherPopPage(Visibility.Visible);
                        _owner.Flyouts.Items.Remove(flyout);
                    }
                }
            };

            // The task settles only through the three button callbacks above.
            return source.Task;
        }
    }
}
