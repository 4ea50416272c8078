/*
 * Drives a print preview and print window. It picks a template, a printer and a paper size,
 * restoring each from local config. It then builds a FlowDocument from the records an
 * IPrintPreview supplies and renders it into an in-memory XPS FixedDocumentSequence for display.
 * OnInit takes the preview source from DeliverContext, and OnLoaded loads templates, padding,
 * printers and papers, checks the printer and requests the data, in that order. ClearBreak acts as
 * a gate: CheckPrinter resets it to null and then decides it, and LoadXps renders nothing while it
 * is null. Print sends the same paginated content, with its page labels, to the chosen queue.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Utility;
using WelneTia.Service.Printer;
using WelneTia.Service.Diaglog;
using MahApps.Metro.Controls.Dialogs;
using System.Drawing.Printing;
using System.Printing;
using QuavoTor.Global.Extension;
using System.Windows;
using System.Windows.Controls;
using WelneTia.Model.Bindable;
using WelneTia.Service.Navigation;
using WelneTia.Model.Print;
using WelneTia.Logic.Manager;
using WelneTia.Model.Design;
using WelneTia.View.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.IO;

namespace WelneTia.ViewModel
{
    public class PrintViewModel : BaseViewModel
    {
        /// <summary>
        /// Null means the printer check has not reached a verdict yet. True makes LoadXps use the
        /// continuous layout (BuildFlow); false makes it use one page-broken section per record
        /// (Build).
        /// </summary>
        private bool? _clearBreak;

        /// <summary>
        /// 是否允许自动换页
        /// </summary>
        public bool? ClearBreak
        {
            get { return _clearBreak; }
            set
            {
                Set(() => ClearBreak, ref _clearBreak, value);
                // The return value of Set is not checked, so every assignment reloads the preview,
                // even one that repeats the current value. The null assignment at the start of
                // CheckPrinter also ends up here: LoadXps bumps the version and returns early, so
                // any build work still queued from an earlier load is dropped.
                CommonHelper.InvokeOnUI(() => { LoadXps(); });
            }
        }

        /// <summary>
        /// Assigned only in OnInit, and only when the deliver header matches. It is the source of
        /// the template list, the record data and the print-status submission.
        /// </summary>
        private IPrintPreview PrintPreviewData;
        /// <summary>
        /// The resolved queue for the selected printer name. Null means no usable printer, which
        /// both Print and CheckPrinter test before touching it.
        /// </summary>
        private PrintQueue currentQueue;
        /// <summary>
        /// The running total of flow pages, used by Build to work out how many pages the latest
        /// record added.
        /// </summary>
        private int currentPageNo;
        private FlowDocument FlowContent = new FlowDocument();
        /// <summary>
        /// Holds one label per output page, in page order, and is handed to MyDocumentPaginator for
        /// both preview and print. It is cleared and refilled together with FlowContent so the two
        /// stay aligned.
        /// </summary>
        private List<string> indexs = new List<string>();
        /// <summary>
        /// Incremented by every LoadXps call. Queued build steps compare it with the value they
        /// captured and quit when they are stale.
        /// </summary>
        private int loadVersion;

        /// <summary>
        /// False while the preview is being rebuilt; set true only after SaveXpsToDocument has
        /// produced a document.
        /// </summary>
        private bool _isLoaded = false;
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                Set(() => IsLoaded, ref _isLoaded, value);
            }
        }

        private System.Windows.Documents.FixedDocumentSequence _printDocments;
        public System.Windows.Documents.FixedDocumentSequence PrintDocments
        {
            get { return _printDocments; }
            set
            {
                Set(() => PrintDocments, ref _printDocments, value);
            }
        }


        /// <summary>
        ///  当前打印模板数据
        /// </summary>
        private CustomDataTable _currentTemplate;

        public CustomDataTable CurrentTemplate
        {
            get { return _currentTemplate; }
            set
            {
                Set(() => CurrentTemplate, ref _currentTemplate, value);
            }
        }

        /// <summary>
        /// 外边距
        /// </summary>
        private string _paddingStr;
        public string PaddingStr
        {
            get { return _paddingStr; }
            set
            {
                Set(() => PaddingStr, ref _paddingStr, value);
            }
        }

        private PrintTemplateModel _selectedTemplate;
        /// <summary>
        /// 当前模板
        /// </summary>
        public PrintTemplateModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                Set(() => SelectedTemplate, ref _selectedTemplate, value);
                if (value != null)
                {
                    // Stores the chosen name so that GetPrintTemplates can restore the same
                    // template on the next load.
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintTempalte, value.Name);
                    CurrentTemplate = PrintTemplateManager.GetTemplateDataByKey(value.FilePath);
                    // GetPadding runs first because LoadXps reads CurrentPadding for the page
                    // padding of the new template.
                    CommonHelper.InvokeOnUI(() => { GetPadding(); LoadXps(); });
                }
            }
        }

        private List<PrintTemplateModel> _printTemplates;
        /// <summary>
        /// 模板列表
        /// </summary>
        public List<PrintTemplateModel> PrintTemplates
        {
            get { return _printTemplates; }
            set
            {
                Set(() => PrintTemplates, ref _printTemplates, value);
            }
        }


        private CustomPaperSize _pageMediaSize;

        /// <summary>
        /// 当前纸张
        /// </summary>
        public CustomPaperSize PageMediaSize
        {
            get { return _pageMediaSize; }
            set
            {
                Set(() => PageMediaSize, ref _pageMediaSize, value);
                if (value != null)
                {
                    // Only the paper name is persisted. GetPapers matches it by name against the
                    // rebuilt list.
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintPaper, value.PaperName);
                    // Re-checking the printer assigns ClearBreak, and that setter reloads the
                    // preview, so changing the paper redraws indirectly.
                    CommonHelper.InvokeOnUI(() => { CheckPrinter(); });//切换纸张重新检测打印机是否可以使用
                }
            }
        }

        private ObservableCollection<CustomPaperSize> _pageMediaSizes;
        /// <summary>
        /// 纸张列表
        /// </summary>
        public ObservableCollection<CustomPaperSize> PageMediaSizes
        {
            get
            {
                // Created lazily so that bindings never receive a null collection before GetPapers
                // runs.
                if (_pageMediaSizes == null)
                    _pageMediaSizes = new ObservableCollection<CustomPaperSize>();
                return _pageMediaSizes;
            }
            set
            {
                Set(() => PageMediaSizes, ref _pageMediaSizes, value);
            }
        }



        /// <summary>
        /// 打印数量
        /// </summary>
        private int _printCount = 1;
        public int PrintCount
        {
            get { return _printCount; }
            set
            {
                Set(() => PrintCount, ref _printCount, value);
            }
        }

        private List<string> _printQueueList;
        /// <summary>
        /// 打印机列表
        /// </summary>
        public List<string> PrintQueueList
        {
            get { return _printQueueList; }
            set
            {
                Set(() => PrintQueueList, ref _printQueueList, value);
            }
        }

        private string _currentPrintQueue;
        /// <summary>
        /// 当前打印机
        /// </summary>
        public string CurrentPrintQueue
        {
            get { return _currentPrintQueue; }
            set
            {
                Set(() => CurrentPrintQueue, ref _currentPrintQueue, value);
                // An empty name is still stored, but it neither resolves a queue nor re-checks, so
                // currentQueue keeps pointing at the previous printer.
                if (!string.IsNullOrEmpty(value))
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintQueue, value);
                    currentQueue = LocalPrinter.GetPrintQueue(value);
                    CheckPrinter();
                }
            }
        }

        private PrintDataSource _printSource;

        /// <summary>
        /// 数据
        /// </summary>
        public PrintDataSource PrintSource
        {
            get { return _printSource; }
            set
            {
                Set(() => PrintSource, ref _printSource, value);
            }
        }
        private RelayCommand _newPrintTemplateCmd;

        public RelayCommand NewPrintTemplateCmd
        {
            get
            {
                return _newPrintTemplateCmd ?? (_newPrintTemplateCmd = new RelayCommand(() =>
                {
                }));
            }
        }

        private RelayCommand _dropDownCountCmd;
        /// <summary>
        /// 减少打印数量
        /// </summary>
        public RelayCommand DropDownCountCmd
        {
            get
            {
                return _dropDownCountCmd ?? (_dropDownCountCmd = new RelayCommand(() =>
                {
                    // This command never lowers PrintCount below 1.
                    if (PrintCount > 1)
                        PrintCount--;
                }));
            }
        }

        private RelayCommand _dropUpCountCmd;

        /// <summary>
        /// 增加打印数量
        /// </summary>
        public RelayCommand DropUpCountCmd
        {
            get
            {
                return _dropUpCountCmd ?? (_dropUpCountCmd = new RelayCommand(() =>
                {
                    PrintCount++;
                }));
            }
        }

        private RelayCommand _changePaddingCmd;
        /// <summary>
        /// 修改外边距
        /// </summary>
        public RelayCommand ChangePaddingCmd
        {
            get
            {
                return _changePaddingCmd ?? (_changePaddingCmd = new RelayCommand(() =>
                {
                    // The padding object itself is passed as Info. On OK, the values it holds
                    // afterwards are saved to file and shown.
                    DialogService.ShowPopPage(nameof(ChangePrintPaddingPage), DialogType.OkCancle, new DeliverModel
                    {
                        DiaLogService = DialogService,
                        Info = CurrentTemplate.CurrentPadding
                    }, "确定", "取消").ContinueWith(args =>
                    {
                        if (args.Result)
                        {
                            CurrentTemplate.CurrentPadding.SavePaddingToFile();
                            // For example, Top 5, Bottom 5, Left 10 and Right 10 give "上:5 下:5
                            // 左:10 右:10".
                            PaddingStr = string.Format("上:{0} 下:{1} 左:{2} 右:{3}", CurrentTemplate.CurrentPadding.Top, CurrentTemplate.CurrentPadding.Bottom, CurrentTemplate.CurrentPadding.Left, CurrentTemplate.CurrentPadding.Right);
                            // The continuation may run off the UI thread, and the FlowDocument
                            // work has to run on it, hence InvokeOnUI.
                            CommonHelper.InvokeOnUI(() => { LoadXps(); });
                        }
                    });
                }));
            }
        }

        private RelayCommand _newPaperCmd;

        /// <summary>
        /// 自定义纸张大小
        /// </summary>
        public RelayCommand NewPaperCmd
        {
            get
            {
                return _newPaperCmd ?? (_newPaperCmd = new RelayCommand(() =>
                {
                    DialogService.ShowPopPage(nameof(NewPaperPage), DialogType.OkCancle, new DeliverModel
                    {
                        DiaLogService = DialogService,
                    }, "确定", "取消").ContinueWith(arg =>
                    {
                        if (arg.Result)
                        {
                            // GetPapers sets PageMediaSize through its backing field, which skips
                            // the setter and therefore skips CheckPrinter. The preview is reloaded
                            // explicitly for that reason.
                            CommonHelper.InvokeOnUI(() => { GetPapers(); LoadXps(); });
                        }
                    });
                }));
            }
        }

        private RelayCommand<System.Windows.Documents.IDocumentPaginatorSource> _printCmd;

        /// <summary>
        /// 调起打印
        /// </summary>
        public RelayCommand<System.Windows.Documents.IDocumentPaginatorSource> PrintCmd
        {
            get
            {
                // The command parameter is ignored; Print always uses FlowContent.
                return _printCmd ?? (_printCmd = new RelayCommand<System.Windows.Documents.IDocumentPaginatorSource>((source) =>
                {
                    Print();
                }));
            }
        }


        public PrintViewModel()
        {

        }

        protected override void OnInit()
        {
            base.OnInit();

            // The font names form a fallback list, tried left to right when a glyph or font is
            // missing.
            FlowContent.FontFamily = new System.Windows.Media.FontFamily("微软雅黑,宋体,黑体,Tahoma,Courier New");
            FlowContent.FontSize = 14;

            // For any other header, PrintPreviewData stays null.
            if (DeliverContext.Header == "打印预览")
            {
                PrintPreviewData = DeliverContext.Info as IPrintPreview;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The order matters. Templates set CurrentTemplate, which GetPadding reads.
            // GetPrinterList sets currentQueue, which GetPapers uses to build printer paper sizes.
            // CheckPrinter gives ClearBreak a value, and LoadData supplies PrintSource; LoadXps
            // renders only once both are present.
            GetPrintTemplates();
            GetPadding();
            GetPrinterList();
            GetPapers();
            CheckPrinter();
            LoadData();
        }

        private void GetPadding()
        {
            CurrentTemplate.CurrentPadding.LoadPaddingFromFile();
            PaddingStr = string.Format("上:{0} 下:{1} 左:{2} 右:{3}", CurrentTemplate.CurrentPadding.Top, CurrentTemplate.CurrentPadding.Bottom, CurrentTemplate.CurrentPadding.Left, CurrentTemplate.CurrentPadding.Right);
        }

        /// <summary>
        /// 获取打印模板列表
        /// </summary>
        private void GetPrintTemplates()
        {
            PrintTemplates = PrintPreviewData.GetPrintTemplates();
            string selectPrintTemplate = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintTempalte);
            // The saved name is matched exactly. If nothing matches, the template with the fixed
            // fallback name is used.
            var printTemplate = PrintTemplates.FirstOrDefault(p => p.Name == selectPrintTemplate);
            if (printTemplate == null)
            {
                printTemplate = PrintTemplates.FirstOrDefault(p => p.Name == "订单模板二");
            }
            // Both backing fields are set directly, which bypasses the SelectedTemplate setter. No
            // config write and no reload happen during startup.
            Set(() => SelectedTemplate, ref _selectedTemplate, printTemplate);
            Set(() => CurrentTemplate, ref _currentTemplate, PrintTemplateManager.GetTemplateDataByKey(printTemplate.FilePath));
        }

        /// <summary>
        /// 获取纸张列表
        /// </summary>
        private void GetPapers()
        {
            List<CustomPaperSize> defaultPapers = new List<CustomPaperSize>();

            try
            {
                // The two fixed paper sizes are added before the printer lookup, so they remain in
                // the list even if that lookup fails.
                defaultPapers.Add(new CustomPaperSize("惠下单二等分纸", 21, 13.97));
                defaultPapers.Add(new CustomPaperSize("惠下单三等分纸", 21, 9.31));

                try
                {
                    //屏蔽其它无用尺寸，使用原有的A4 A3 A5去掉重复项
                    foreach (var p in LocalPrinter.PaperSizeList)
                    {
                        var ps = p as PaperSize;
                        // Only A4, A3, A5 and custom-kind printer sizes are kept; every other size
                        // the printer reports is skipped.
                        if (ps.Kind == PaperKind.A4 || ps.Kind == PaperKind.A3 || ps.Kind == PaperKind.A5 || ps.Kind == PaperKind.Custom)
                        {
                            defaultPapers.Add(new CustomPaperSize(ps, currentQueue));
                        }
                    }
                    // Drops entries whose PaperName repeats, for example the same A4 reported more
                    // than once. If an exception fires inside the loop, this step is skipped and
                    // the partial list is kept as is.
                    defaultPapers = defaultPapers.DistinctBy(p => p.PaperName).ToList();
                }
                catch (PrintQueueException)
                {
                    DialogService.ShowMessage("当前打印机初始化失败！请尝试切换打印机。", "提示");
                }
                catch (Exception ex)
                {
                    Logger.Log(LogType.Exception, "获取打印纸张列表和默认纸张失败", ex);
                }

                string selectPaper = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintPaper);
                CustomPaperSize selectedPaperSize = defaultPapers.FirstOrDefault(p => p.PaperName == selectPaper);
                if (selectedPaperSize == null)
                {
                    // Falls back to the first paper when the saved name is not in the list. This
                    // is null only if the list is empty.
                    selectedPaperSize = defaultPapers.FirstOrDefault();
                }

                // Assigning the backing field skips the setter, so loading the list neither writes
                // config nor re-checks the printer.
                Set(() => PageMediaSize, ref _pageMediaSize, selectedPaperSize);
            }
            catch (Exception ex)
            {
                Logger.LogException("纸张获取错误！", ex);
            }
            // The list is published even when selecting a paper failed, so the dropdown still
            // shows whatever was collected.
            PageMediaSizes = defaultPapers.ToObservableCollection();

        }

        private void GetPrinterList()
        {
            PrintQueueList = LocalPrinter.GetLocalPrinters();
            var selectPrintQueue = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintQueue);
            var printO = PrintQueueList.FirstOrDefault(p => p == selectPrintQueue);
            // If the saved printer is not installed, the system default queue is used. With no
            // default, both currentQueue and the name stay null.
            if (printO == null)
            {
                currentQueue = LocalPrintServer.GetDefaultPrintQueue();
                printO = currentQueue?.Name;
            }
            else
            {
                currentQueue = LocalPrinter.GetPrintQueue(printO);
            }
            // Bypasses the CurrentPrintQueue setter, so no config write and no CheckPrinter happen
            // here; OnLoaded calls CheckPrinter next.
            Set(() => CurrentPrintQueue, ref _currentPrintQueue, printO);
        }

        private void LoadData()
        {
            // The callback reports success, an error message and the data. LoadXps is triggered
            // only on success.
            PrintPreviewData.GetData((IsSucessed, ErrorMsg, PrintData) =>
            {
                if (IsSucessed)
                {
                    PrintSource = PrintData;
                    CommonHelper.InvokeOnUI(() => { LoadXps(); });
                }
                else
                {
                    // On failure the window is closed only when the message dialog returns true.
                    DialogService.ShowMessage(ErrorMsg, "提示").ContinueWith(result =>
                    {
                        if (result.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                WindowNaviService.Current.CloseOnly("PrintWindow", false);
                            });
                        }
                    });
                }
            });
        }

        private void Print()
        {
            try
            {
                if (currentQueue != null)
                {
                    // The copy count comes from PrintCount, so the driver handles the repetition
                    // rather than the document.
                    PrintDialog printDialog = new PrintDialog { PrintQueue = currentQueue, PrintTicket = { CopyCount = PrintCount } };
                    // The ticket's page size is taken from the selected paper's pixel size, the
                    // same size LoadXps lays out against.
                    PageMediaSize pageSize = new PageMediaSize(PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                    printDialog.PrintTicket.PageMediaSize = pageSize;
                    printDialog.PrintTicket.PageMediaType = PageMediaType.AutoSelect;
                    // Status is submitted and CloseAction runs before the document is sent. The
                    // document still comes from FlowContent and indexs held in this object.
                    SubmitPrintStatusChanges();
                    // Wrapping the paginator with indexs gives the printed pages the same labels
                    // the preview shows.
                    printDialog.PrintDocument(new MyDocumentPaginator(((IDocumentPaginatorSource)FlowContent).DocumentPaginator, indexs), "惠经商打印");
                }
                else
                {
                    DialogService.ShowMessage("当前打印机无法访问，请重试！", "提示");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Exception, "调用打印失败", ex);
            }
        }

        private void SubmitPrintStatusChanges()
        {
            PrintPreviewData.SubmitPrintStatusChanges(null, null);
            CloseAction();
        }

        private void CheckPrinter()
        {
            // Null blocks LoadXps until one of the branches below assigns a verdict.
            ClearBreak = null;
            try
            {
                if (currentQueue != null)
                {
                    // A throwaway dialog with the paper size applied, used only to read the
                    // printable area the driver reports for that size.
                    PrintDialog printDialog = new PrintDialog();
                    PageMediaSize pageSize = new PageMediaSize(PageMediaSizeName.Unknown, PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                    printDialog.PrintQueue = currentQueue;
                    printDialog.PrintTicket.PageMediaSize = pageSize;
                    bool isInvalid = CheckInvalidBound(printDialog, pageSize);
                    // The branches are tried in order: offline, then bad bounds on the OS version
                    // in Consts, then bad bounds elsewhere, otherwise a healthy printer.
                    if (LocalPrinter.CheckPrinterOffline(currentQueue.Name))
                    {
                        ClearBreak = false;
                        DialogService.ShowMessage("当前打印机处于脱机状态！", "提示");
                    }
                    else if (isInvalid && !currentQueue.IsNotAvailable && Environment.OSVersion.Version.Major == Consts.XpSystemVersionMajor)
                    {
                        DialogService.ShowMessageOkCancel("打印异常，您的Xp操作系统可能丢失打印组件或选择了错误的纸张大小，是否尝试修复打印组件？", "警告", "确认", "取消")
                            .ContinueWith(processCtrl =>
                            {
                                if (processCtrl?.Result == true)
                                {
                                    // A successful repair yields false (page-broken layout); a
                                    // failed or abandoned repair yields true (continuous layout).
                                    FixXpPrintSuite((success) => { ClearBreak = !success; });
                                }
                                else
                                {
                                    ClearBreak = true;
                                }
                            });
                    }
                    else if (isInvalid)
                    {
                        // The printer name is passed to the tip page. OK continues with the
                        // continuous layout; Cancel calls CloseAction.
                        DialogService.ShowPopPage(nameof(PrintDriverTipPage),
                                DialogType.OkCancle, new DeliverModel
                                {
                                    DiaLogService = DialogService,
                                    Info = CurrentPrintQueue
                                }, "确定", "取消")
                            .ContinueWith(result =>
                            {
                                Logger.Log(LogType.Warning, "打印自定义纸张出错，打印范围与纸张大小不符");
                                if (result.Result)
                                {
                                    ClearBreak = true;
                                }
                                else
                                {
                                    CloseAction();
                                }
                            });
                    }
                    else
                    {
                        ClearBreak = false;
                    }
                }
                else
                {
                    // With no queue, ClearBreak is true, so the preview still renders in the
                    // continuous layout.
                    ClearBreak = true;
                    DialogService.ShowMessage("当前打印机不可用，请选择可用打印机！", "提示");
                }

            }
            catch (Exception ex)
            {
                // Any failure while checking falls back to the page-broken layout so that the
                // preview can still load.
                ClearBreak = false;
                Logger.LogException("无法检查打印机状态！", ex);

            }
        }

        /// <summary>
        /// 检测异常打印限制
        /// </summary>
        /// <param name="pDialog"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        private static bool CheckInvalidBound(PrintDialog pDialog, PageMediaSize pageSize)
        {
            // Flags a mismatch of 5 units or more on either axis. Example: a page 794 wide and
            // 1123 high, with a printable area 780 wide and 1123 high, differs by 14 in width, so
            // it is invalid.
            return Math.Abs(pDialog.PrintableAreaHeight - pageSize.Height.Value) >= 5 || Math.Abs(pDialog.PrintableAreaWidth - pageSize.Width.Value) >= 5;
        }

        /// <summary>
        /// Downloads an installer into a unique temp folder and runs it silently, showing progress
        /// in a dialog. fixAction is called only when the user closes that dialog after it has
        /// become cancelable, and it receives true only when the installer exits with code 0.
        /// </summary>
        private void FixXpPrintSuite(Action<bool> fixAction)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                var fixResult = false;
                Logger.LogInfo("正在尝试修复Xp打印组件（XP-KB971276-v3-x86）");
                DialogService.ShowProgress("正在尝试修复Xp打印组件（XP-KB971276-v3-x86），可能需要1-2分钟时间，请稍后。。", "提示", false, "确定")
                    .ContinueWith((pCtrl) =>
                    {
                        // Indeterminate until the first progress event arrives.
                        pCtrl.Result.SetIndeterminate();
                        pCtrl.Result.SetProgress(0);
                        System.Net.WebClient webClient = new System.Net.WebClient();
                        // A fresh GUID folder keeps repeated attempts from colliding on the same
                        // file path.
                        var tempDic = Path.Combine(Config.UserFolder, "TempFolder", Guid.NewGuid().ToString());
                        var saveFilePath = Path.Combine(tempDic, "WindowsXP-KB971276-v3-x86-ENU.exe");
                        var tempFolder = new DirectoryInfo(tempDic);
                        tempFolder.Create();
                        webClient.DownloadProgressChanged += (sender, process) =>
                        {
                            // The percent is scaled to the 0 to 1 range the dialog expects, so 45
                            // becomes 0.45.
                            pCtrl.Result.SetProgress(process.ProgressPercentage / 100d);
                        };
                        webClient.DownloadFileCompleted += (sender, completed) =>
                        {
                            // The close handler is attached only after the download finishes, so
                            // closing earlier does not report a result.
                            pCtrl.Result.Canceled += (a, b) =>
                            {
                                pCtrl.Result.CloseAsync();
                                fixAction?.Invoke(fixResult);
                            };
                            var proc = new System.Diagnostics.Process();
                            try
                            {
                                if (completed.Error == null)
                                {
                                    pCtrl.Result.SetMessage("正在安装打印组件XP-KB971276-v3-x86，请稍后...");
                                    proc.StartInfo.FileName = saveFilePath;
                                    proc.StartInfo.Arguments = "/quiet /norestart";//后台静默安装
                                    proc.StartInfo.UseShellExecute = false;
                                    proc.StartInfo.RedirectStandardError = true;
                                    proc.StartInfo.RedirectStandardOutput = true;
                                    proc.StartInfo.RedirectStandardInput = true;
                                    proc.StartInfo.CreateNoWindow = false;
                                    proc.EnableRaisingEvents = true;
                                    // Runs when the installer ends. It enables closing, records
                                    // success for exit code 0 and removes the temp folder.
                                    proc.Exited += (p, e) =>
                                    {
                                        pCtrl.Result.SetCancelable(true);
                                        if ((p as System.Diagnostics.Process).ExitCode == 0)
                                        {
                                            pCtrl.Result.SetProgress(1);
                                            pCtrl.Result.SetMessage("Xp打印组件修复成功！");
                                            fixResult = true;
                                        }
                                        else
                                        {
                                            pCtrl.Result.SetMessage($"Xp打印组件修复完成({(p as System.Diagnostics.Process).ExitCode})!");
                                        }
                                        Logger.LogInfo($"Xp打印组件修复完成({(p as System.Diagnostics.Process).ExitCode})!");
                                        tempFolder.Delete(true);
                                    };
                                    proc.Start();
                                }
                                else
                                {
                                    // Download failed: the folder is removed and closing is
                                    // enabled, while fixResult stays false.
                                    tempFolder.Delete(true);
                                    pCtrl.Result.SetCancelable(true);
                                    pCtrl.Result.SetMessage("打印组件XP-KB971276-v3-x86下载失败，请稍后重试...");
                                    Logger.LogInfo("打印组件XP-KB971276-v3-x86下载失败，请稍后重试...");
                                }
                            }
                            catch (Exception ex)
                            {
                                pCtrl.Result.SetCancelable(true);
                                // Best-effort cleanup: each step has its own catch so that one
                                // failure does not skip the other.
                                try
                                {
                                    if (!proc.HasExited)
                                    {
                                        proc.Close();
                                    }
                                }
                                catch (InvalidOperationException)
                                {
                                }
                                try
                                {
                                    tempFolder.Delete(true);
                                }
                                catch (Exception)
                                {
                                    Logger.LogInfo("删除打印组件缓存文件失败！");
                                }
                                Logger.LogException("打印组件安装失败，", ex);
                            }
                        };
                        webClient.DownloadFileAsync(new Uri(Config.Url_DownloadWindowsXP_KB971276_v3_x86_ENU), saveFilePath);
                    });

            });
        }

        /// <summary>
        /// 加载打印内容
        /// </summary>
        private void LoadXps()
        {
            // The version is bumped before the guard, so even an early return invalidates build
            // steps still queued from an earlier call.
            IsLoaded = false;
            int version = ++loadVersion;
            if (PrintSource == null || PageMediaSize == null || CurrentTemplate == null || !ClearBreak.HasValue)
                return;
            // A snapshot taken here, so queued steps all use the layout in force when this load
            // started.
            bool clearBreak = ClearBreak.Value;
            FlowContent.PageHeight = PageMediaSize.Height_Px;
            // The template table width is tied to the paper width so records render across the
            // full page.
            FlowContent.ColumnWidth = FlowContent.PageWidth = CurrentTemplate.TableWidth = PageMediaSize.Width_Px;
            FlowContent.MaxPageHeight = FlowContent.PageHeight;
            currentPageNo = 0;
            // Blocks and labels are cleared together; stale labels would otherwise shift page
            // numbering.
            FlowContent.Blocks.Clear();
            indexs.Clear();
            FlowContent.PagePadding = CurrentTemplate.CurrentPadding.GetThickness(true);
            int SourceLenght = PrintSource.DataSource.Count;
            if (PrintSource.DataType == PrintDataType.List)
            {
                foreach (var item in PrintSource.DataSource)
                {
                    // Each record is queued at idle priority so the UI stays responsive between
                    // records. Steps from an older version return without touching the document.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        if (version != loadVersion)
                            return;
                        if (clearBreak)
                        {
                            BuildFlow(item);
                        }
                        else
                        {
                            Build(item);
                        }
                        // The record whose index is last triggers the XPS save. With 3 records,
                        // index 2 equals 3 - 1 and saves after the third build. An empty list, or
                        // a data type other than List, queues nothing and leaves IsLoaded false.
                        if (SourceLenght - 1 == PrintSource.DataSource.IndexOf(item))
                        {
                            SaveXpsToDocument();
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// 填充打印内容-按分页
        /// </summary>
        /// <param name="data"></param>
        public void Build(IPrintData data)
        {
            PrintTemplate pt = BuildPrintTemplate(data);
            Section sec = new Section();
            // Every record except the first starts on a new page.
            if (FlowContent.Blocks.Count > 0)
            {
                sec.BreakPageBefore = true;
            }
            // The template's blocks are moved out of its document one at a time into the new
            // section.
            while (pt.FlowDoc.Blocks.Count > 0)
            {
                sec.Blocks.Add(pt.FlowDoc.Blocks.FirstBlock);
                pt.FlowDoc.Blocks.Remove(pt.FlowDoc.Blocks.FirstBlock);
            }
            FlowContent.Blocks.Add(sec);

            DocumentPaginator paginator = ((IDocumentPaginatorSource)FlowContent).DocumentPaginator;
            paginator.ComputePageCount();
            // Pages added by this record are the new total minus the old one. Example: 2 pages
            // after the first record and 5 after the second gives 3, labelled 第1/3页 to 第3/3页.
            // Numbering restarts for each record.
            currentPageNo = paginator.PageCount - currentPageNo;
            for (int i = 1; i <= currentPageNo; i++)
            {
                indexs.Add($"第{i}/{currentPageNo}页");
            }
            // The variable is reset to the running total for the next record.
            currentPageNo = paginator.PageCount;
        }

        /// <summary>
        /// 填充打印内容-自动排版
        /// </summary>
        /// <param name="data"></param>
        public void BuildFlow(IPrintData data)
        {
            PrintTemplate pt = BuildPrintTemplate(data);
            // The continuous layout adds no page breaks and no labels. Records are separated only
            // by the template's top and bottom padding, applied as section margins.
            Section sec = new Section() { Margin = new Thickness(0, CurrentTemplate.CurrentPadding.Top, 0, CurrentTemplate.CurrentPadding.Bottom) };
            while (pt.FlowDoc.Blocks.Count > 0)
            {
                sec.Blocks.Add(pt.FlowDoc.Blocks.FirstBlock);
                pt.FlowDoc.Blocks.Remove(pt.FlowDoc.Blocks.FirstBlock);
            }
            FlowContent.Blocks.Add(sec);
        }

        /// <summary>
        /// 读取Xps到文档
        /// </summary>
        private void SaveXpsToDocument()
        {
            // A fixed URI, so each save replaces the previously registered in-memory package.
            var wtf = new Uri("pack://InMemoryDocument.xps");

            //保存到内存文档,来避免第一次预览出错的问题
            var ms = new MemoryStream();
            var pkg = Package.Open(ms, FileMode.Create, FileAccess.ReadWrite);

            // The old package is removed before the new one is added under the same URI.
            PackageStore.RemovePackage(wtf);
            PackageStore.AddPackage(wtf, pkg);

            XpsDocument doc = new XpsDocument(pkg, CompressionOption.Fast, wtf.AbsoluteUri);
            //写入文档
            XpsDocument.CreateXpsDocumentWriter(doc).Write(new MyDocumentPaginator(((IDocumentPaginatorSource)FlowContent).DocumentPaginator, indexs));
            // Clearing the property first raises a change to null before the new sequence is
            // assigned.
            PrintDocments = null;
            PrintDocments = doc.GetFixedDocumentSequence();
            doc.Close();
            // Marks the preview as ready only after the document has been replaced.
            IsLoaded = true;
        }

        /// <summary>
        /// 生成打印模板
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public PrintTemplate BuildPrintTemplate(IPrintData data)
        {
            // Each record gets its own template with no margin and the shared font size. Page
            // spacing comes from FlowContent and the sections.
            PrintTemplate pt = new PrintTemplate() { Margin = new Thickness(0), FontSize = FlowContent.FontSize };
            // Rendering uses the source's field mapping and the current template data.
            pt.Render(data, PrintSource.FieldMapping, CurrentTemplate);
            return pt;
        }
    }
}
