/*
 * Drives a print preview window: it takes a print source handed in through the window's deliver
 * context, renders it into a fixed document, and prints it to a chosen local printer with a chosen
 * paper size and copy count. OnInit wires up the renderer, and OnLoaded then picks the printer,
 * then the paper, then checks the printer, then loads the data, which the renderer turns into
 * PrintDocments through its completion event. Changing the printer or the paper later persists the
 * choice to local config and re-runs the printer check. The printer check compares the driver's
 * actual page size with the requested one and tells the renderer whether to paginate, offering on
 * Windows XP to download and silently install a print component.
 */
#region

using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Printing;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using QuavoTor.Global.Extension;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Bindable;
using QuavoTor.Service.Diaglog;
using QuavoTor.Service.Navigation;
using QuavoTor.Service.Printer;
using QuavoTor.Service.Printer.Custom;
using QuavoTor.Service.Printer.Render;

#endregion

// ReSharper disable InconsistentNaming

namespace QuavoTor.ViewModel
{
    public class PrintPreviewViewModel : BaseViewModel
    {
        private int _printCount = 1;


        /// <summary>
        /// Selected paper. Its pixel width and height are what both CheckPrinter and Print put into
        /// the print ticket, so it must be set before either runs.
        /// </summary>
        private CustomPaperSize _pageMediaSize;
        private ObservableCollection<CustomPaperSize> _pageMediaSizes;
        private string _printTitle = "";
        /// <summary>
        /// Source handed in through DeliverContext.Info; it supplies the data through GetData and
        /// is told through PrintComplate whether a print happened.
        /// </summary>
        private BasePrintSource PrintPreviewData;
        /// <summary>
        /// Resolved queue for CurrentPrintQueue. It is kept in step by both the property setter and
        /// GetPrinterList, and it is the queue that CheckPrinter and Print send tickets to.
        /// </summary>
        private PrintQueue currentQueue;

        protected FixedDocumentRender PrintRender;
        private string _currentPrintQueue;
        private bool _isLoaded;
        private FixedDocument _printDocments;

        public string PrintTitle
        {
            get { return _printTitle; }
            set { Set(() => PrintTitle, ref _printTitle, value); }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        public FixedDocument PrintDocments
        {
            get { return _printDocments; }
            set { Set(() => PrintDocments, ref _printDocments, value); }
        }


        public CustomPaperSize PageMediaSize
        {
            get { return _pageMediaSize; }
            set
            {
                // A null value is still stored and raised, but it skips persistence and
                // re-rendering below.
                Set(() => PageMediaSize, ref _pageMediaSize, value);
                if (value != null)
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintPaper, value.PaperName);
                    PrintRender.SetCustomPaperSize(PageMediaSize);
                    // The previous document is treated as stale by clearing IsLoaded; the render's
                    // completion handler sets it back to true.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        IsLoaded = false;
                        CheckPrinter(); //检查打印机
                        PrintRender.Render();
                    });
                }
            }
        }

        public ObservableCollection<CustomPaperSize> PageMediaSizes
        {
            get
            {
                if (_pageMediaSizes == null)
                {
                    _pageMediaSizes = new ObservableCollection<CustomPaperSize>();
                }
                return _pageMediaSizes;
            }
            set { Set(() => PageMediaSizes, ref _pageMediaSizes, value); }
        }

        public int PrintCount
        {
            get { return _printCount; }
            set { Set(() => PrintCount, ref _printCount, value); }
        }

        private List<string> _printQueueList;

        /// <summary>
        ///     打印机列表
        /// </summary>
        public List<string> PrintQueueList
        {
            get { return _printQueueList; }
            set { Set(() => PrintQueueList, ref _printQueueList, value); }
        }

        /// <summary>
        ///     当前打印机
        /// </summary>
        public string CurrentPrintQueue
        {
            get { return _currentPrintQueue; }
            set
            {
                Set(() => CurrentPrintQueue, ref _currentPrintQueue, value);
                if (!string.IsNullOrEmpty(value))
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintQueue, value);
                    // Only the queue lookup and the printer check are redone here; the document is
                    // not re-rendered, because the paper size has not changed.
                    currentQueue = LocalPrinter.GetPrintQueue(value);

                    CommonHelper.InvokeOnUI(() =>
                    {
                        CheckPrinter(); //检查打印机状态
                    });
                }
            }
        }

        private RelayCommand _dropDownCountCmd;

        /// <summary>
        ///     打印份数减
        /// </summary>
        public RelayCommand DropDownCountCmd
        {
            get
            {
                // Keeps PrintCount at 1 or more; a press at 1 does nothing.
                return _dropDownCountCmd ?? (_dropDownCountCmd = new RelayCommand(() =>
                {
                    if (PrintCount > 1)
                    {
                        PrintCount--;
                    }
                }));
            }
        }


        private RelayCommand _dropUpCountCmd;

        /// <summary>
        ///     打印份数加
        /// </summary>
        public RelayCommand DropUpCountCmd
        {
            get
            {
                // No upper bound; the value goes straight into the ticket's CopyCount when
                // printing.
                return _dropUpCountCmd ?? (_dropUpCountCmd = new RelayCommand(() => { PrintCount++; }));
            }
        }


        private RelayCommand<IDocumentPaginatorSource> _printCmd;

        /// <summary>
        ///     打印
        /// </summary>
        public RelayCommand<IDocumentPaginatorSource> PrintCmd
        {
            // The command parameter is ignored; Print works from the view model's own renderer,
            // queue, paper and count.
            get { return _printCmd ?? (_printCmd = new RelayCommand<IDocumentPaginatorSource>(source => { Print(); })); }
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Falls back to a fixed preview title when no header is delivered.
            PrintTitle = string.IsNullOrEmpty(DeliverContext?.Header) ? "打印预览" : DeliverContext?.Header;

            // The renderer and its events exist only when a print source was delivered; otherwise
            // the window is closed at once and the later steps have nothing to work on.
            if (DeliverContext.Info is BasePrintSource)
            {
                IsLoaded = false;
                PrintPreviewData = DeliverContext.Info as BasePrintSource;
                PrintRender = new FixedDocumentRender();
                PrintRender.OnError += PrintRender_OnError;
                PrintRender.OnLoadCompleted += PrintRender_OnLoadCompleted;
            }
            else
            {
                WindowNaviService.Current.CloseOnly("PrintPreview", false); //关闭窗体
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Order matters: the printer must be resolved before the paper and the check, and the
            // paper must be set on the renderer before LoadData renders.
            GetPrinterList();
            GetPapers();
            CheckPrinter(); //检查打印机状态
            LoadData();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        protected override void OnClosed()
        {
            // Reports a non-print to the source on every close. A successful Print has already
            // reported true before it closed the window.
            PrintPreviewData.PrintComplate(false);
            PrintDocments = null;
            PrintRender = null;
        }

        /// <summary>
        ///     获取纸张信息
        /// </summary>
        private void GetPapers()
        {
            // Builds a list with a single fixed-size paper. If building it throws, the list stays
            // empty and PageMediaSize keeps its old value.
            var sizes = new List<CustomPaperSize>();

            try
            {
                var sMedia = new CustomPaperSize("云易配货标箱面单", Consts.Paper_BratenexSheet_Width_CM, Consts.Paper_BratenexSheet_Height_CM);

                sizes.Add(sMedia);
                // Writes the backing field through Set so the binding is notified without running
                // the property setter, which would save config, check the printer and render
                // before any data is loaded.
                Set(() => PageMediaSize, ref _pageMediaSize, sMedia);
                PrintRender.SetCustomPaperSize(sMedia);
            }
            catch (Exception ex)
            {
                Logger.LogException($"纸张获取错误！", ex);
            }
            PageMediaSizes = sizes.ToObservableCollection();
        }

        private void GetPrinterList()
        {
            // The saved printer name is matched exactly against the installed list; if it is
            // missing, for example because the printer was removed, the system default queue is
            // used instead.
            PrintQueueList = LocalPrinter.GetLocalPrinters(); ;

            var pQueueName = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintQueue);
            var queueName = PrintQueueList.FirstOrDefault(p => p == pQueueName);
            if (queueName == null)
            {
                currentQueue = LocalPrintServer.GetDefaultPrintQueue();
                queueName = currentQueue.Name;
            }
            else
            {
                currentQueue = LocalPrinter.GetPrintQueue(queueName);
            }

            // Backing field is set directly so that the setter's config write and printer check
            // are skipped; OnLoaded runs the check once afterwards.
            Set(() => CurrentPrintQueue, ref _currentPrintQueue, queueName);
           
        }

        private void LoadData()
        {
            // The callback gets a success flag, an error message and the data. On success the data
            // goes to the renderer and rendering is run on the UI thread. On failure the message
            // is shown, and the window closes only if the dialog result is true.
            PrintPreviewData.GetData((IsSucessed, ErrorMsg, PrintData) =>
            {
                if (IsSucessed)
                {
                    PrintRender.SetPrintSource(PrintData);
                    CommonHelper.InvokeOnUI(() => { PrintRender.Render(); });
                }
                else
                {
                    DialogService.ShowMessage(ErrorMsg, "提示").ContinueWith(result =>
                    {
                        if (result.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                WindowNaviService.Current.CloseOnly("PrintPreview", false);
                            });
                        }
                    });
                }
            }); //获取数据
        }

        /// <summary>
        ///     打印
        /// </summary>
        private void Print()
        {
            try
            {
                // The dialog targets the resolved queue instead of the user's default, and the
                // ticket edits below are made on that queue's user ticket.
                var pd = new PrintDialog {PrintQueue = currentQueue};
                var mediaSize = new PageMediaSize(PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                pd.PrintQueue.UserPrintTicket.PageMediaSize = mediaSize;
                pd.PrintQueue.UserPrintTicket.CopyCount = PrintCount;
                pd.PrintQueue.UserPrintTicket.PageBorderless = PageBorderless.Borderless; //无边距
                // Prints the renderer's paginator. If any step throws, the error is logged, the
                // window stays open and the source is not told that printing succeeded.
                pd.PrintDocument(PrintRender.GetDocumentPaginator(), "云易打印");
                PrintPreviewData.PrintComplate(true);
                CloseAction();
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "调用打印失败", ex);
            }
        }

        private void PrintRender_OnLoadCompleted(FixedDocument document)
        {
            // Raised by the renderer once a render finishes; the preview binds to PrintDocments
            // and the IsLoaded flag.
            PrintDocments = document;
            IsLoaded = true;
        }
        private void PrintRender_OnError(string message)
        {
            // A render error is shown, and the window is then closed whatever the dialog returns.
            DialogService.ShowMessage(message, "提示").ContinueOnUI(result =>
            {
                CloseAction();
            });
        }
        private void CheckPrinter()
        {
            try
            { 
                // Commits the requested paper size to the queue, then reads back what the driver
                // settled on so a mismatch can be detected. The dialogs below are not awaited, so
                // this method returns before the user answers and the pagination flag may be set
                // later.
                var pd = new PrintDialog();
                var pageSize = new PageMediaSize(PageMediaSizeName.Unknown, PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                pd.PrintQueue = currentQueue;
                pd.PrintQueue.UserPrintTicket.PageMediaSize = pageSize;
                pd.PrintQueue.Commit();

                var isInvalidBound = CheckInvalidBound(pd, pageSize);
             
                // Offline wins over every size check: pagination is turned off and a notice is
                // shown without waiting.
                if (LocalPrinter.CheckPrinterOffline(currentQueue.Name))//检查打印机是否离线
                {
                    PrintRender.SetIsPagination(false);
                    Task task = DialogService.ShowMessage("当前打印机处于脱机状态！", "提示");
                }
                else if (isInvalidBound && !currentQueue.IsNotAvailable && Environment.OSVersion.Version.Major == Consts.XpSystemVersionMajor)
                {
                    // Only on XP with an available queue is the component repair offered. A
                    // successful repair turns pagination off, while a failed or declined one turns
                    // it on.
                    DialogService.ShowMessageOkCancel("打印异常，您的Xp操作系统可能丢失打印组件或选择了错误的纸张大小，是否尝试修复打印组件？", "警告", "确认", "取消").ContinueWith(processCtrl =>
                    {
                        if (processCtrl?.Result == true)
                        {
                            FixXpPrintSuite(success =>
                            {
                                PrintRender.SetIsPagination(!success);
                            });
                        }
                        else
                        {
                            PrintRender.SetIsPagination(true);
                        }
                    });
                }
                else if (isInvalidBound)
                {
                    // Printer driver tip page for other size mismatches. OK forces printing with
                    // pagination on, and Cancel closes the preview.
                    DialogService.ShowPopPage("PrintDriverTipPage", DialogType.OkCancle, new DeliverModel { DiaLogService = DialogService, Info = CurrentPrintQueue },true, "确定", "取消", true).ContinueWith(result =>
                    {
                        Logger.Log(LogType.Warning, "打印自定义纸张出错，打印范围与纸张大小不符！");

                        if (result.Result) //强制打印
                        {                         
                            PrintRender.SetIsPagination(true);
                        }
                        else
                        {
                            CloseAction();
                        }

                    });
                }
                else
                {
                    // Driver size matches the request within tolerance, so pagination is turned
                    // off.
                    PrintRender.SetIsPagination(false);
                }
                
            }
            catch (Exception ex)
            {
                // If the check itself fails, for example because the ticket cannot be committed,
                // pagination is turned on and the error is logged.
                PrintRender.SetIsPagination(true);
                Logger.LogException("无法检查打印机状态！", ex);
            }
        }

        /// <summary>
        ///     检查自定义纸张是否能打印完整面单内容
        /// </summary>
        /// <returns></returns>
        private static bool CheckInvalidBound(PrintDialog pDialog, PageMediaSize pageSize)
        {
            // Refresh makes CurrentJobSettings reflect the ticket just committed in CheckPrinter.
            pDialog.PrintQueue.Refresh();
            double height = pDialog.PrintQueue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize.Height.Value;
            double width = pDialog.PrintQueue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize.Width.Value;

            // Either dimension off by 5 units or more counts as a mismatch. Example: a requested
            // width of 378 against a driver width of 374 differs by 4, which passes, but against
            // 372 it differs by 6, which fails.
            if (Math.Abs(height - pageSize.Height.Value) >= 5d) //预设的高度与默认高度不符合
            {
                return true;
            }
            return Math.Abs(width - pageSize.Width.Value) >= 5d;
        }

        /// <summary>
        ///     修复打印驱动
        /// </summary>
        private void FixXpPrintSuite(Action<bool> fixAction)
        {
            // Runs on the UI thread because it opens a progress dialog. fixAction is called only
            // when the user dismisses that dialog, with whatever isSuccess holds at that moment.
            CommonHelper.InvokeOnUI(() =>
            {
                var isSuccess = false;

                Logger.LogInfo($"正在尝试修复Xp打印组件（XP-KB971276-v3-x86）");

                DialogService.ShowProgress("正在尝试修复Xp打印组件（XP-KB971276-v3-x86），可能需要1-2分钟时间，请稍后。。", "提示", false, "确定").ContinueWith(pCtrl =>
                {
                    pCtrl.Result.SetIndeterminate();
                    pCtrl.Result.SetProgress(0d); //当前进度

                    var downloader = new ExtendedWebClient(45000); //45秒
                    // Each attempt downloads into a fresh GUID-named folder under the user folder,
                    // so repeated attempts do not collide; the folder is deleted on every
                    // finishing path that can reach it.
                    var tempFolderPath = Path.Combine(Config.UserFolder, "TempFolder", Guid.NewGuid().ToString());
                    var saveFilePath = Path.Combine(tempFolderPath, "WindowsXP-KB971276-v3-x86-ENU.exe");

                    var tempFolder = new DirectoryInfo(tempFolderPath);
                    tempFolder.Create();

                    downloader.DownloadFileCompleted += (sender, completed) =>
                    {
                        // Dismissal is hooked only after the download ends, and
                        // SetCancelable(true) is called on every outcome below, so the user can
                        // close the dialog only once the result is known.
                        pCtrl.Result.Canceled += (a, b) =>
                        {
                            pCtrl.Result.CloseAsync();
                            fixAction?.Invoke(isSuccess);
                        };

                        var process = new Process(); //安装组件
                        try
                        {
                            if (completed.Error == null) //成功
                            {
                                pCtrl.Result.SetMessage("正在安装打印组件XP-KB971276-v3-x86，请稍后...");
                                process.StartInfo.FileName = saveFilePath;
                                // Runs the installer silently with no restart, and exits are
                                // reported through the Exited event below.
                                process.StartInfo.Arguments = "/quiet /norestart";
                                process.StartInfo.UseShellExecute = false;
                                process.StartInfo.RedirectStandardError = true;
                                process.StartInfo.RedirectStandardOutput = true;
                                process.StartInfo.RedirectStandardInput = true;
                                process.StartInfo.CreateNoWindow = false;
                                process.EnableRaisingEvents = true;
                                process.Exited += (p, e) =>
                                {
                                    try
                                    {
                                        pCtrl.Result.SetCancelable(true);
                                        // Only an exit code of 0 counts as success; any other code
                                        // is shown and logged but leaves isSuccess false, so the
                                        // caller turns pagination on.
                                        if ((p as Process).ExitCode == 0)
                                        {
                                            pCtrl.Result.SetProgress(1d);
                                            pCtrl.Result.SetMessage("Xp打印组件修复成功！");
                                            isSuccess = true;
                                        }
                                        else
                                        {
                                            pCtrl.Result.SetMessage($"Xp打印组件修复完成({(p as Process).ExitCode})！");
                                        }
                                        Logger.LogInfo($"Xp打印组件修复完成({(p as Process).ExitCode})！");
                                        // A failure to delete the folder is caught here and only
                                        // logged; success has already been recorded.
                                        tempFolder.Delete(true);
                                    }
                                    catch (Exception)
                                    {
                                        Logger.LogInfo("删除打印组件缓存文件失败！");
                                    }
                                };
                                process.Start();
                            }
                            else
                            {
                                tempFolder.Delete(true);
                                pCtrl.Result.SetCancelable(true);
                                pCtrl.Result.SetMessage("打印组件XP-KB971276-v3-x86下载失败，请稍后重试！");
                                Logger.LogInfo($"打印组件XP-KB971276-v3-x86下载失败，请稍后重试！");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Cancel is enabled first so that the user is never stuck, then the
                            // process and the folder are cleaned up, each in its own guard.
                            pCtrl.Result.SetCancelable(true);
                            try
                            {
                                if (!process.HasExited)
                                {
                                    process.Close();
                                }
                            }
                            catch (InvalidOperationException)
                            {
                            }
                            try
                            {
                                tempFolder.Delete(true);
                            }
                            catch (IOException)
                            {
                            }
                            Logger.LogException("打印组件安装失败，", ex);
                        }
                    };

                    downloader.DownloadProgressChanged += (sender, process) =>
                    {
                        // Maps the download percentage to the dialog's 0–1 range; for example, 37
                        // percent becomes 0.37.
                        pCtrl.Result.SetProgress(process.ProgressPercentage / 100d);
                    };

                    downloader.DownloadFileAsync(new Uri(Config.Url_DownloadWindowsXP_KB971276_v3_x86_ENU), saveFilePath);
                });
            });
        }
    }
}
