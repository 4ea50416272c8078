/*
 * Drives a print preview window. OnInit takes the BasePrintSource passed in DeliverContext.Info
 * and creates a PrintTemplateRender. OnLoaded then picks the template, padding, printer, paper and
 * toggles from saved config, and LoadData fetches the data and starts the first render. Each later
 * setting change saves the choice, pushes it into the shared PrintRender, sets IsLoaded to false
 * and re-renders on the UI thread; the renderer's OnLoadCompleted event hands back the finished
 * FixedDocumentSequence and sets IsLoaded to true. CheckPrinter commits the chosen paper to the
 * selected queue and picks paging or no paging from how the printer reports that size back, and
 * Print sends the renderer's paginator to that queue.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Xps.Packaging;
using QuavoTor.Logic.Manager;
using QuavoTor.Common.Logging;
using MahApps.Metro.Controls.Dialogs;
using QuavoTor.Global.Extension;
using System.Windows.Media;

using System.IO;
using QuavoTor.Service.Printer.Custom;
using System.Resources;
using QuavoTor.Service.Printer;
using QuavoTor.Common.Utility;
using System.Drawing.Printing;
using QuavoTor.Service.Printer.Render;
using System.ServiceProcess;
using QuavoTor.Service.Diaglog;
using System.Diagnostics;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Bindable;

namespace QuavoTor.ViewModel
{
    /// <summary>
    /// Subclasses can override the empty CheckQualipassed and ResetDealerDeclaration hooks and
    /// reach the renderer through the protected PrintRender field.
    /// </summary>
    public class PrintViewModel : BaseViewModel
    {
        public PrintViewModel()
        {
        }

        #region Property

        /// <summary>
        /// Paper currently chosen; its Width_Px and Height_Px feed both CheckPrinter and Print, so
        /// it must be set before either runs.
        /// </summary>
        private CustomPaperSize _pageMediaSize;

        private ObservableCollection<CustomPaperSize> _pageMediaSizes;

        /// <summary>
        /// Copy count written into the print ticket; DropDownCountCmd keeps it at 1 or more, while
        /// DropUpCountCmd has no upper limit.
        /// </summary>
        private int _printCount = 1;

        private List<PrintTemplateModel> _printTemplates;

        private PrintTemplateModel _selectedTemplate;

        /// <summary>
        /// Template data loaded from the selected template's file; the header, SrInfo and dealer
        /// toggles and the padding are read from and written to this object, so it must be loaded
        /// before GetPadding or LoadSettingConfig run.
        /// </summary>
        private CustomDataTable _currentTemplate;
        /// <summary>
        /// Source handed in through DeliverContext.Info; it supplies templates, default toggles,
        /// paging mode and the data, and is told through PrintComplate whether printing happened.
        /// </summary>
        private BasePrintSource PrintPreviewData;
        /// <summary>
        /// Queue that CheckPrinter commits paper sizes to and Print sends the job to; set by
        /// GetPrinterList and by the CurrentPrintQueue setter.
        /// </summary>
        private PrintQueue currentQueue;
        /// <summary>
        /// Created in OnInit only when a BasePrintSource was passed, and disposed and nulled in
        /// OnClosed; every setter that re-renders goes through it.
        /// </summary>
        protected PrintTemplateRender PrintRender;

        private string _currentPrintQueue;

        /// <summary>
        /// Display text of the current padding, rebuilt by GetPadding and after the padding dialog.
        /// </summary>
        private string _paddingStr;

        private List<string> _printQueueList;

        private List<KeyValuePair<PrintPagingMode, string>> _printPagingModeEnums;

        /// <summary>
        /// A struct, so until OnInit assigns it the pair holds the enum's default key and a null
        /// label.
        /// </summary>
        private KeyValuePair<PrintPagingMode, string> _selectedPagingMode;

        public string PrintTitle
        {
            get { return _printTitle; }
            set { Set(() => this.PrintTitle, ref this._printTitle, value); }
        }
        /// <summary>
        /// 是否已签署经销商约定
        /// </summary>
        public bool IsHasDealerDeclaration
        {
            get { return _isHasDealerDeclaration; }
            set
            {
                // The field is stored first so the binding shows the new value at once, even when
                // the qualification check below later replaces it.
                Set(() => this.IsHasDealerDeclaration, ref this._isHasDealerDeclaration, value);
                // Only turning the option on needs the check, and only while
                // BaseManager.CheckQualipassed is false; in this class CheckQualipassed is empty,
                // so the callback runs only when a subclass invokes it.
                if(value && !BaseManager.CheckQualipassed)
                {
                    CheckQualipassed((result)=>
                    {
                        // The hook receives the requested value, while the property is then
                        // overwritten with the check's result.
                        ResetDealerDeclaration(value);
                        Set(() => this.IsHasDealerDeclaration, ref this._isHasDealerDeclaration, result);
                    });
                    return;
                }
                ResetDealerDeclaration(value);
            }
        }

        public bool SupplierDeclarationVisble
        {
            get { return _supplierDeclarationVisble; }
            set { Set(() => this.SupplierDeclarationVisble, ref this._supplierDeclarationVisble, value); }
        }

        public bool SrInfoVisble
        {
            get { return _srInfoVisble; }
            set { Set(() => this.SrInfoVisble, ref this._srInfoVisble, value); }
        }

        public bool IsHasHeader
        {
            get { return _isHasHeader; }
            set
            {
                Set(() => this.IsHasHeader, ref this._isHasHeader, value);
                // Setting IsLoaded to false before the render marks the preview as stale until
                // OnLoadCompleted sets it back.
                IsLoaded = false;
                CurrentTemplate.IsHasHeader = value;
                // Saved as bool.ToString(), e.g. "True", which is the text LoadSettingConfig
                // parses back with Boolean.TryParse.
                CommonHelper.SaveConfigToFile("HasHeader", value.ToString());
                CommonHelper.InvokeOnUI(() => PrintRender.Render());
            }
        }
        public bool IsHasSrInfo
        {
            get { return _isHasSrInfo; }
            set
            {
                Set(() => this.IsHasSrInfo, ref this._isHasSrInfo, value);
                IsLoaded = false;
                // Same save-and-render pattern as IsHasHeader, under the "HasSrInfo" key.
                CurrentTemplate.IsHasSrInfo = value;
                CommonHelper.SaveConfigToFile("HasSrInfo", value.ToString());
                CommonHelper.InvokeOnUI(() => PrintRender.Render());
            }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { Set(() => this.IsLoaded, ref this._isLoaded, value); }
        }

        public FixedDocumentSequence PrintDocments
        {
            get
            {
                return _printDocments;
            }
            set
            {
                Set(() => this.PrintDocments, ref this._printDocments, value);
            }
        }

        public CustomDataTable CurrentTemplate
        {
            get
            {
                return _currentTemplate;
            }
            set
            {
                Set(() => this.CurrentTemplate, ref this._currentTemplate, value);
            }
        }

        public string PaddingStr
        {
            get { return _paddingStr; }
            set { Set(() => this.PaddingStr, ref this._paddingStr, value); }
        }

        public PrintTemplateModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                Set(() => this.SelectedTemplate, ref this._selectedTemplate, value);
                // Null is stored but triggers nothing, so the previous CurrentTemplate and
                // renderer state are kept.
                if (value != null)
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintTempalte, value.Name);
                    // A fresh template object is loaded, so the toggles and padding held by the
                    // previous one are not carried over; LoadSettingConfig and GetPadding below
                    // copy them in again before the render.
                    CurrentTemplate = PrintTemplateManager.GetTemplateDataByKey(value.FilePath);
                    PrintRender.SetCustomDataTable(CurrentTemplate);
                    // Runs on the UI thread because LoadSettingConfig raises property changes and
                    // the render builds WPF documents.
                    CommonHelper.InvokeOnUI(() =>
                    {
                        LoadSettingConfig();
                        IsLoaded = false;
                        GetPadding();
                        PrintRender.Render();
                    });
                }
            }
        }

        public List<PrintTemplateModel> PrintTemplates
        {
            set { Set(() => this.PrintTemplates, ref this._printTemplates, value); }
            get { return _printTemplates; }
        }

        public CustomPaperSize PageMediaSize
        {
            get { return _pageMediaSize; }
            set
            {
                Set(() => this.PageMediaSize, ref this._pageMediaSize, value);
                // Same null handling as SelectedTemplate; the name is saved so GetPapers can
                // reselect this paper next time.
                if (value != null)
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintPaper, value.PaperName);
                    PrintRender.SetCustomPaperSize(PageMediaSize);
                    CommonHelper.InvokeOnUI(() =>
                    {
                        IsLoaded = false;
                        // CheckPrinter runs before the render because it commits the new size to
                        // the queue and may switch the renderer's paging mode.
                        CheckPrinter();
                        PrintRender.Render();
                    });
                }
            }
        }

        public ObservableCollection<CustomPaperSize> PageMediaSizes
        {
            get
            {
                // Created on first read so bindings never see null before GetPapers fills it.
                if (_pageMediaSizes == null)
                {
                    _pageMediaSizes = new ObservableCollection<CustomPaperSize>();
                }
                return _pageMediaSizes;
            }
            set
            {
                Set(() => this.PageMediaSizes, ref this._pageMediaSizes, value);
            }
        }

        public int PrintCount
        {
            get { return _printCount; }
            set { Set(() => this.PrintCount, ref this._printCount, value); }
        }

        public List<string> PrintQueueList
        {
            get { return _printQueueList; }
            set { Set(() => this.PrintQueueList, ref this._printQueueList, value); }
        }

        public List<KeyValuePair<PrintPagingMode, string>> PrintPagingModeEnums
        {
            get
            {
                // Built once and never changed: Paging labelled "分页" (paging) first, UnPaging
                // labelled "不分页" (no paging) second, so FirstOrDefault() in OnInit picks Paging.
                if (_printPagingModeEnums == null)
                {
                    _printPagingModeEnums = new List<KeyValuePair<PrintPagingMode, string>>();
                    _printPagingModeEnums.Add(new KeyValuePair<PrintPagingMode, string>(PrintPagingMode.Paging, "分页"));
                    _printPagingModeEnums.Add(new KeyValuePair<PrintPagingMode, string>(PrintPagingMode.UnPaging, "不分页"));
                }
                return _printPagingModeEnums;
            }
        }

        public KeyValuePair<PrintPagingMode, string> SelectedPagingMode
        {
            get { return _selectedPagingMode; }
            set
            {
                Set(() => this.SelectedPagingMode, ref this._selectedPagingMode, value);
                // Only the renderer's mode changes here; CheckPrinter also sets the renderer's
                // mode directly without touching this property.
                PrintRender.SetPagingMode(value.Key);
                CommonHelper.InvokeOnUI(() =>
                {
                    IsLoaded = false;
                    PrintRender.Render();
                });
            }
        }

        public string CurrentPrintQueue
        {
            get { return _currentPrintQueue; }
            set
            {
                Set(() => this.CurrentPrintQueue, ref this._currentPrintQueue, value);
                // Null or empty names are stored but leave currentQueue and the saved config
                // unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    Config.LocalConfig.AddOrSetConfigValue(Consts.APP_SelectPrintQueue, value);
                    // The paper list is not rebuilt for the new queue; only CheckPrinter reruns
                    // against the current paper.
                    currentQueue = LocalPrinter.GetPrintQueue(value);
                    CommonHelper.InvokeOnUI(() =>
                    {
                        CheckPrinter();
                    });
                }
            }
        }

        private RelayCommand _newPrintTemplateCmd;

        public RelayCommand NewPrintTemplateCmd
        {
            get
            {
                // Each command is created once on first read and cached in its backing field, so
                // bindings always get the same instance.
                return _newPrintTemplateCmd ?? (_newPrintTemplateCmd = new RelayCommand(
              () =>
              {
                  // 在当前模板上设计，确定后按它重新排版
                  DialogService.ShowPopPage("CustomPrintTemplatePage", DialogType.OkCancle, new WelneTia.Model.Bindable.DeliverPrintModel() { DiaLogService = DialogService, CurrentTemplate = CurrentTemplate }, true, "确定", "取消", true)
                  .ContinueWith((arg) =>
                  {
                      // The continuation may run off the UI thread, which is why the render is
                      // marshalled back through InvokeOnUI; no template is reloaded, so the render
                      // uses the CurrentTemplate object that was passed to the dialog.
                      if (arg.Result)
                      {
                          CommonHelper.InvokeOnUI(() => PrintRender.Render());
                      }
                  });
              }));
            }
        }

        private RelayCommand _dropDownCountCmd;
        /// <summary>
        /// Gets the DropDownCountCmd.
        /// </summary>
        public RelayCommand DropDownCountCmd
        {
            get
            {
                return _dropDownCountCmd
                    ?? (_dropDownCountCmd = new RelayCommand(
                    () =>
                    {
                        // Keeps the copy count from going below 1, e.g. 1 stays 1 while 3 becomes
                        // 2.
                        if (PrintCount > 1)
                        {
                            PrintCount--;
                        }
                    }));
            }
        }
        private RelayCommand _dropUpCountCmd;
        /// <summary>
        /// Gets the DropUpCountCmd.
        /// </summary>
        public RelayCommand DropUpCountCmd
        {
            get
            {
                return _dropUpCountCmd
                    ?? (_dropUpCountCmd = new RelayCommand(
                    () =>
                    {
                        PrintCount++;
                    }));
            }
        }

        private RelayCommand _changePaddingCmd;

        public RelayCommand ChangePaddingCmd
        {
            get
            {
                return _changePaddingCmd
                    ?? (_changePaddingCmd = new RelayCommand(
                    () =>
                    {
                        // The dialog gets the same CurrentPadding instance the template holds, so
                        // on OK that object's values are what get saved and displayed.
                        DialogService.ShowPopPage("ChangePrintPaddingPage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService, Info = CurrentTemplate.CurrentPadding }, true, "确定", "取消", true)
                        .ContinueWith((args) =>
                        {
                            if (args.Result)
                            {
                                CurrentTemplate.CurrentPadding.SavePaddingToFile();
                                // Same text format as GetPadding, e.g. Top 10, Bottom 10, Left 5,
                                // Right 5 gives "上:10 下:10 左:5 右:5".
                                PaddingStr = string.Format("上:{0} 下:{1} 左:{2} 右:{3}", CurrentTemplate.CurrentPadding.Top, CurrentTemplate.CurrentPadding.Bottom,
                                    CurrentTemplate.CurrentPadding.Left, CurrentTemplate.CurrentPadding.Right);

                                CommonHelper.InvokeOnUI(() => PrintRender.Render());
                            }
                        });
                    }));
            }
        }

        private RelayCommand _newPaperCmd;

        public RelayCommand NewPaperCmd
        {
            get
            {
                return _newPaperCmd
                    ?? (_newPaperCmd = new RelayCommand(
                    () =>
                    {
                        DialogService.ShowPopPage("NewPaperPage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService }, true, "确定", "取消", true)
                        .ContinueWith((arg) =>
                        {
                            if (arg.Result)
                            {
                                CommonHelper.InvokeOnUI(() =>
                                {
                                    // Rebuilding the list picks up the new paper and reselects the
                                    // saved paper name, or the first entry if that name is gone.
                                    GetPapers();
                                    PrintRender.Render();
                                });
                            }
                        });

                    }));
            }
        }

        private RelayCommand<IDocumentPaginatorSource> _printCmd;

        /// <summary>
        /// Gets the PrintCmd.
        /// </summary>
        public RelayCommand<IDocumentPaginatorSource> PrintCmd
        {
            get
            {
                return _printCmd
                    ?? (_printCmd = new RelayCommand<IDocumentPaginatorSource>(
                    (source) =>
                    {
                        // The command parameter is ignored; Print always takes its pages from the
                        // renderer's paginator.
                        Print();
                    }));
            }
        }

        private FixedDocumentSequence _printDocments;

        private RelayCommand _setPrintMsgCmd;

        private bool _isLoaded;

        private bool _isHasDealerDeclaration;

        private bool _isHasHeader;

        private bool _isHasSrInfo;

        private string _printTitle = "";

        /// <summary>
        /// Starts true, while the SrInfo flag starts false and is replaced from the print source in
        /// LoadSettingConfig.
        /// </summary>
        private bool _supplierDeclarationVisble = true;

        private bool _srInfoVisble;

        public RelayCommand SetPrintMsgCmd
        {
            get
            {
                return _setPrintMsgCmd
                    ?? (_setPrintMsgCmd = new RelayCommand(
                    () =>
                    {
                        DialogService.ShowPopPage("AddPrintMessagePage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService }, true, "确定", "取消", true)
                       .ContinueWith((arg) =>
                       {
                           if (arg.Result)
                           {
                               CommonHelper.InvokeOnUI(() =>
                               {
                                   // Re-rendering is all that happens here; whatever the dialog
                                   // stored is picked up by the renderer during the render.
                                   PrintRender.Render();
                               });
                           }
                       });
                    }));
            }
        }
        #endregion
        #region Func

        /// <summary>
        /// Hook for the dealer declaration qualification check; an override should call the
        /// callback with the outcome, which becomes the new IsHasDealerDeclaration value.
        /// </summary>
        protected virtual void CheckQualipassed(Action<bool> checkResultAction) { }

        protected override void OnInit()
        {
            base.OnInit();
            // Uses the header passed in, or "打印预览" (print preview) when none was given.
            PrintTitle = string.IsNullOrEmpty(DeliverContext?.Header) ? "打印预览" : DeliverContext?.Header;
            // Without a BasePrintSource the window is closed and PrintRender stays null, so
            // nothing after this may assume the renderer exists.
            if (DeliverContext.Info is BasePrintSource)
            {
                IsLoaded = false;
                PrintPreviewData = DeliverContext.Info as BasePrintSource;
                PrintRender = new PrintTemplateRender();
                PrintRender.OnError += PrintRender_OnError;
                PrintRender.OnLoadCompleted += PrintRender_OnLoadCompleted;
            }
            else
            {
                QuavoTor.Service.Navigation.WindowNaviService.Current.CloseOnly("PrintWindow", false);
            }
            // Written through Set on the backing field so the setter's SetPagingMode and render
            // are skipped; they would fail while PrintRender is null and are not needed before
            // data arrives.
            Set(() => this.SelectedPagingMode, ref _selectedPagingMode, PrintPagingModeEnums.FirstOrDefault());
        }


        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Order matters: templates first because GetPadding and LoadSettingConfig use
            // CurrentTemplate, the printer list before the papers and CheckPrinter because both
            // use currentQueue, and the paper before CheckPrinter because it reads PageMediaSize.
            GetPrintTemplates();
            GetPadding();
            GetPrinterList();
            GetPapers();
            CheckPrinter();
            LoadSettingConfig();
            // LoadData is last so the renderer receives the final paging mode, template and paper
            // before the first render.
            LoadData();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        protected override void OnClosed()
        {
            // Reports false to the print source when the window closes, then releases the preview
            // document and the renderer.
            PrintPreviewData.PrintComplate(false);
            PrintDocments = null;
            PrintRender.Dispose();
            PrintRender = null;
        }

        private void LoadSettingConfig()
        {
            // Keys are the ones the IsHasHeader and IsHasSrInfo setters write; stored text wins
            // only when it parses as a bool, e.g. "False" gives false while an empty value or
            // "yes" falls back to the default.
            var hasHeader = CommonHelper.GetConfigFromFile("HasHeader");
            var hasSrInfo = CommonHelper.GetConfigFromFile("HasSrInfo");
            var hasDealerDeclaration = CommonHelper.GetConfigFromFile("HasDealerDeclaration");
            SrInfoVisble = PrintPreviewData.GetSrInfoVisble();
            Boolean temp = true;
            if (!string.IsNullOrEmpty(hasDealerDeclaration) && Boolean.TryParse(hasDealerDeclaration, out temp))
            {
                // Backing fields are written through Set so the setters' saving, qualification
                // check and render are skipped while settings are only being restored; the
                // template flag is therefore copied by hand.
                Set(() => this.IsHasDealerDeclaration, ref _isHasDealerDeclaration, temp);
                CurrentTemplate.IsHasDealerDeclaration = IsHasDealerDeclaration;

            }
            else
            {
                // Without a stored value the dealer declaration and header defaults come from the
                // print source, while SrInfo below defaults to false.
                Set(() => this.IsHasDealerDeclaration, ref _isHasDealerDeclaration, PrintPreviewData.GetIsHasDealerDeclaration());
                CurrentTemplate.IsHasDealerDeclaration = IsHasDealerDeclaration;
            }
            if (!string.IsNullOrEmpty(hasHeader) && Boolean.TryParse(hasHeader, out temp))
            {
                Set(() => this.IsHasHeader, ref _isHasHeader, temp);
                CurrentTemplate.IsHasHeader = IsHasHeader;
            }
            else
            {
                Set(() => this.IsHasHeader, ref _isHasHeader, PrintPreviewData.GetIsHasHeader());
                CurrentTemplate.IsHasHeader = IsHasHeader;
            }
            if (!string.IsNullOrEmpty(hasSrInfo) && Boolean.TryParse(hasSrInfo, out temp))
            {
                Set(() => this.IsHasSrInfo, ref _isHasSrInfo, temp);
                CurrentTemplate.IsHasSrInfo = IsHasSrInfo;
            }
            else
            {
                Set(() => this.IsHasSrInfo, ref _isHasSrInfo, false);
                CurrentTemplate.IsHasSrInfo = IsHasSrInfo;
            }
            // If the source's mode matches neither entry, FirstOrDefault yields the default pair;
            // this selection's key reaches the renderer only through LoadData or the
            // SelectedPagingMode setter.
            Set(() => this.SelectedPagingMode, ref _selectedPagingMode, PrintPagingModeEnums.FirstOrDefault(p => p.Key == PrintPreviewData.GetPagingMode()));
        }

        private void GetPadding()
        {
            // Reloads the padding from file into the current template before formatting it, so a
            // newly selected template shows the loaded values.
            CurrentTemplate.CurrentPadding.LoadPaddingFromFile();
            PaddingStr = string.Format("上:{0} 下:{1} 左:{2} 右:{3}", CurrentTemplate.CurrentPadding.Top, CurrentTemplate.CurrentPadding.Bottom,
                CurrentTemplate.CurrentPadding.Left, CurrentTemplate.CurrentPadding.Right);
        }

        private void GetPrintTemplates()
        {
            PrintTemplates = PrintPreviewData.GetPrintTemplates();
            var selectPrintTemplate = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintTempalte);
            // Choice order: the name saved in config, then either of two built-in template names,
            // then the first template; an empty list leaves it null and the FilePath access below
            // throws.
            var selectedTemplate = PrintTemplates.FirstOrDefault(p => p.Name == selectPrintTemplate);
            selectedTemplate = selectedTemplate ?? PrintTemplates.FirstOrDefault(p => p.Name == "订单模板二" || p.Name == "库存模板一");
            selectedTemplate = selectedTemplate ?? PrintTemplates.FirstOrDefault();
            // Set on the backing field avoids the SelectedTemplate setter, which would save the
            // name and render before the printer and paper are chosen.
            Set(() => this.SelectedTemplate, ref _selectedTemplate, selectedTemplate);
            Set(() => this.CurrentTemplate, ref _currentTemplate, PrintTemplateManager.GetTemplateDataByKey(selectedTemplate.FilePath));


        }

        private void GetPapers()
        {
            var papers = new List<CustomPaperSize>();
            try
            {
                // The three built-in sizes come first, so DistinctBy keeps them and drops a
                // printer paper with the same name.
                papers.Add(new CustomPaperSize(Consts.Paper_Half2_Name, Consts.Paper_Half2_Width_CM, Consts.Paper_Half2_Height_CM));
                papers.Add(new CustomPaperSize(Consts.Paper_Half3_Name, Consts.Paper_Half3_Width_CM, Consts.Paper_Half3_Height_CM));
                papers.Add(new CustomPaperSize(Consts.Paper_A4_Name, Consts.Paper_A4_Width_CM, Consts.Paper_A4_Height_CM));
                //搜集所有纸张
                try
                {
                    foreach (System.Drawing.Printing.PaperSize paper in LocalPrinter.PaperSizeList)
                    {
                        // Only A3, A5 and custom printer papers are offered, and only when their
                        // height reaches the Half3 height converted by PxConvert.ConvertCm2Inch
                        // and their width is at least 400 in PaperSize units.
                        if (paper.Kind == System.Drawing.Printing.PaperKind.A3 || paper.Kind == System.Drawing.Printing.PaperKind.A5 || paper.Kind == System.Drawing.Printing.PaperKind.Custom)
                        {
                            if (paper.Height >= PxConvert.ConvertCm2Inch(Consts.Paper_Half3_Height_CM) && paper.Width >= 400)
                                papers.Add(new CustomPaperSize(paper, currentQueue));
                        }
                    }
                    papers = papers.DistinctBy(p => p.PaperName).ToList();
                }
                catch (PrintQueueException exp)
                {
                    DialogService.ShowMessage("当前打印机初始化失败！请尝试切换打印机。","提示");
                    Logger.Log(LogType.Exception, "打印机纸张获取失败", exp);
                }
                catch (Exception e)
                {
                    Logger.Log(LogType.Exception, "获取打印纸张列表和默认纸张失败", e);
                }
                // Whatever failed in the inner block, papers still holds at least the three
                // built-in sizes, so a selection is always attempted; only a PrintQueueException
                // is shown to the user.
                var selectPaper = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintPaper);
                var defaultPaper = papers.FirstOrDefault(p => p.PaperName == selectPaper);
                defaultPaper = defaultPaper ?? papers.FirstOrDefault();
                // Stored through Set so the setter's save, CheckPrinter and render are skipped;
                // OnLoaded calls CheckPrinter itself afterwards.
                Set(() => this.PageMediaSize, ref _pageMediaSize, defaultPaper);
            }
            catch (Exception e)
            {
                Logger.LogException("纸张获取错误！", e);

            }
            // Assigned even after an error, so the list shows whatever papers were collected.
            PageMediaSizes = papers.ToObservableCollection();
        }

        private void GetPrinterList()
        {
            PrintQueueList = LocalPrinter.GetLocalPrinters();

            var selectPrintQueue = Config.LocalConfig.GetConfigValue(Consts.APP_SelectPrintQueue);
            // A saved name that is no longer in the list, or a null list, falls back to the system
            // default print queue.
            var defaultPrinterName = PrintQueueList?.FirstOrDefault(p => p == selectPrintQueue);
            if (defaultPrinterName == null)
            {
                currentQueue = LocalPrintServer.GetDefaultPrintQueue();
                defaultPrinterName = currentQueue.Name;
            }
            else
            {
                currentQueue = LocalPrinter.GetPrintQueue(defaultPrinterName);
            }
            // Backing field set directly so the setter's save and CheckPrinter are skipped during
            // loading.
            Set(() => this.CurrentPrintQueue, ref _currentPrintQueue, defaultPrinterName);
        }

        private void LoadData()
        {
            // The callback reports success, an error message and the data; it may run off the UI
            // thread, so the render is marshalled through InvokeOnUI.
            PrintPreviewData.GetData((IsSucessed, ErrorMsg, PrintData) =>
            {
                if (IsSucessed)
                {
                    // All renderer inputs are pushed again right before the render so it uses the
                    // selections made during OnLoaded.
                    PrintRender.SetPagingMode(SelectedPagingMode.Key);
                    PrintRender.SetCustomDataTable(CurrentTemplate);
                    PrintRender.SetCustomPaperSize(PageMediaSize);

                    PrintRender.SetPrintSource(PrintData);
                    CommonHelper.InvokeOnUI(() =>
                    {
                        PrintRender.Render();
                    });
                }
                else
                {
                    // The window closes only when the message dialog returns true.
                    DialogService.ShowMessage(ErrorMsg, "提示").ContinueWith(result =>
                    {
                        if (result.Result)
                        {
                            CommonHelper.InvokeOnUI(() =>
                            {
                                QuavoTor.Service.Navigation.WindowNaviService.Current.CloseOnly("PrintWindow", false);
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
                PrintDialog pDialog = new PrintDialog();
                // WPF PageMediaSize takes width and height in device-independent pixels (1/96
                // inch), which is why the paper's _Px values are used.
                PageMediaSize pageSize = new PageMediaSize(PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                pDialog.PrintQueue = currentQueue;
                // The size, borderless, media type and portrait settings go on the queue's
                // UserPrintTicket; CopyCount carries PrintCount, so copies are requested in the
                // ticket rather than by repeating pages.
                pDialog.PrintQueue.UserPrintTicket.PageMediaSize = pageSize;
                pDialog.PrintQueue.UserPrintTicket.PageBorderless = PageBorderless.Borderless;
                pDialog.PrintQueue.UserPrintTicket.PageMediaType = PageMediaType.AutoSelect;
                pDialog.PrintQueue.UserPrintTicket.PageOrientation = PageOrientation.Portrait;
                pDialog.PrintQueue.UserPrintTicket.CopyCount = PrintCount;
                pDialog.PrintDocument(PrintRender.GetDocumentPaginator(), "惠经商打印");
                // Success is reported and the window closed only after PrintDocument returns
                // without throwing.
                PrintPreviewData.PrintComplate(true);
                CloseAction();
            }
            catch (ArgumentException)
            {
                // An ArgumentException runs FontsClearup.FixRegistryFonts and leaves the window
                // open for another attempt; any other exception is only logged.
                FontsClearup.FixRegistryFonts(null);
            }
            catch(Exception err)
            {
                Logger.Log(LogType.Exception, "调用打印失败", err);
            }
        }

        private void PrintRender_OnLoadCompleted(FixedDocumentSequence document)
        {
            // Called by the renderer when a render finishes; IsLoaded goes back to true only here.
            PrintDocments = document;
            IsLoaded = true;
        }

        private void PrintRender_OnError(string message)
        {
            // The window closes once the message is dismissed, whatever the dialog returns.
            DialogService.ShowMessage(message, "提示").ContinueOnUI((result) =>
            {
                CloseAction();
            });
        }



        private void CheckPrinter()
        {
            try
            {
                PrintDialog pDialog = new PrintDialog();
                // An Unknown name with explicit dimensions builds a custom size from the selected
                // paper; a null PageMediaSize throws here and ends in the catch below.
                var pageSize = new PageMediaSize(PageMediaSizeName.Unknown, PageMediaSize.Width_Px, PageMediaSize.Height_Px);
                pDialog.PrintQueue = currentQueue;
                pDialog.PrintQueue.UserPrintTicket.PageMediaSize = pageSize;
                // Commit writes the ticket to the queue so that CheckInvalidBound can read back
                // the size the printer actually holds.
                pDialog.PrintQueue.Commit();
                bool invalid = CheckInvalidBound(pDialog, pageSize);
                // Branch order: offline first, then a size mismatch on an available queue under
                // the XP major version, then any other mismatch, and Paging only when the size
                // comes back unchanged; none of the branches re-render or update
                // SelectedPagingMode.
                if (LocalPrinter.CheckPrinterOffline(currentQueue.Name))
                {
                    PrintRender.SetPagingMode(PrintPagingMode.Paging);
                    DialogService.ShowMessage("当前打印机处于脱机状态！","提示");
                }
                else if (invalid && !currentQueue.IsNotAvailable && Environment.OSVersion.Version.Major == Consts.XpSystemVersionMajor)//xp打印组件问题，修复或者不分页打印
                {                    
                    DialogService.ShowMessageOkCancel("打印异常，您的Xp操作系统可能丢失打印组件或选择了错误的纸张大小，是否尝试修复打印组件？", "警告", "确认", "取消").ContinueWith((processCtrl) =>
                    {
                        // Accepting the repair downloads and runs the installer, and Paging is set
                        // once the repair dialog is closed, whatever the outcome; refusing falls
                        // back to UnPaging.
                        if (processCtrl?.Result == true)
                        {
                            FixXpPrintSuite((success) =>
                            {
                                PrintRender.SetPagingMode(PrintPagingMode.Paging);
                            });
                        }
                        else
                        {
                            PrintRender.SetPagingMode(PrintPagingMode.UnPaging);
                        }
                    });
                }
                else if (invalid)
                {
                    DialogService.ShowPopPage("PrintDriverTipPage", DialogType.OkCancle, new DeliverModel() { DiaLogService = DialogService, Info = CurrentPrintQueue }, true, "确定", "取消", true)
                    .ContinueWith((result) =>
                    {
                        Logger.Log(LogType.Warning, "打印自定义纸张出错，打印范围与纸张大小不符！");
                        // OK in the driver tip page falls back to UnPaging, while cancel closes
                        // the print window.
                        if (result.Result)
                        {
                            PrintRender.SetPagingMode(PrintPagingMode.UnPaging);
                        }
                        else
                        {
                            CloseAction();
                        }
                    });
                }
                else
                {
                    PrintRender.SetPagingMode(PrintPagingMode.Paging);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing paper or queue, ends in UnPaging.
                PrintRender.SetPagingMode(PrintPagingMode.UnPaging);
                Logger.LogException("无法检查打印机状态！", ex);
            }
        }

        /// <summary>
        /// Returns true when the printer's current ticket differs from the request by 5 or more
        /// units in either dimension; e.g. a request of 793.7 by 1122.5 read back as 793.7 by 1100
        /// differs by 22.5 in height and counts as invalid.
        /// </summary>
        static bool CheckInvalidBound(PrintDialog pDialog, PageMediaSize pageSize)
        {
            // Refresh reloads the queue's properties so the ticket read below reflects the Commit
            // made by CheckPrinter.
            pDialog.PrintQueue.Refresh();
            var h = pDialog.PrintQueue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize.Height.Value;
            var w = pDialog.PrintQueue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize.Width.Value;
            return (Math.Abs(h - pageSize.Height.Value) < 5d && Math.Abs(w - pageSize.Width.Value) < 5d) ? false : true;
        }

        /// <summary>
        /// Runs on the UI thread: shows a progress dialog, downloads the installer into a fresh
        /// folder, runs it silently, and reports through fixAction only when the user closes the
        /// dialog.
        /// </summary>
        private void FixXpPrintSuite(Action<bool> fixAction)
        {
            CommonHelper.InvokeOnUI(() =>
            {
                // Captured by the Exited handler and read by the Canceled handler, so fixAction
                // gets true only when the installer exited with code 0 before the dialog was
                // closed.
                var result = false;
                Logger.LogInfo("正在尝试修复Xp打印组件（XP-KB971276-v3-x86）");
                DialogService.ShowProgress("正在尝试修复Xp打印组件（XP-KB971276-v3-x86），可能需要1-2分钟时间，请稍后。。", "提示", false, "确定").ContinueWith(pCtrl =>
                {
                    pCtrl.Result.SetIndeterminate();
                    pCtrl.Result.SetProgress(0);
                    var web = new ExtendedWebClient(45000);
                    // A new GUID folder per attempt keeps downloads apart, and the whole folder is
                    // deleted afterwards.
                    var tempFolderPath = Path.Combine(Config.UserFolder, "TempFolder", Guid.NewGuid().ToString());
                    var saveFilePath = Path.Combine(tempFolderPath, "WindowsXP-KB971276-v3-x86-ENU.exe");
                    DirectoryInfo tempFolder = new DirectoryInfo(tempFolderPath);
                    tempFolder.Create();
                    web.DownloadProgressChanged += (sender, process) =>
                    {
                        // Converts the percentage to the 0 to 1 range that SetProgress also gets
                        // elsewhere here, e.g. 37 becomes 0.37.
                        pCtrl.Result.SetProgress((double)process.ProgressPercentage / 100);
                    };
                    web.DownloadFileCompleted += (sender, completed) =>
                    {
                        // The dialog becomes closable only after the install ends or fails, so
                        // this handler is how the dialog gets closed and fixAction called.
                        pCtrl.Result.Canceled += (a, b) =>
                        {
                            pCtrl.Result.CloseAsync();
                            fixAction?.Invoke(result);
                        };
                        Process process = new Process();
                        try
                        {
                            if (completed.Error == null)
                            {
                                pCtrl.Result.SetMessage("正在安装打印组件XP-KB971276-v3-x86，请稍后...");
                                process.StartInfo.FileName = saveFilePath;
                                // "/quiet /norestart" runs the installer without its own UI and
                                // without restarting the system.
                                process.StartInfo.Arguments = "/quiet /norestart";
                                process.StartInfo.UseShellExecute = false;
                                process.StartInfo.RedirectStandardError = true;
                                process.StartInfo.RedirectStandardOutput = true;
                                process.StartInfo.RedirectStandardInput = true;
                                process.StartInfo.CreateNoWindow = false;
                                // EnableRaisingEvents must be true before Start for Exited to
                                // fire.
                                process.EnableRaisingEvents = true;
                                process.Exited += (p, e) =>
                                 {
                                     try
                                     {
                                         pCtrl.Result.SetCancelable(true);
                                         // A non-zero exit code is shown with the code but leaves
                                         // result false.
                                         if ((p as Process).ExitCode == 0)
                                         {
                                             pCtrl.Result.SetProgress(1);
                                             pCtrl.Result.SetMessage("Xp打印组件修复成功！");
                                             result = true;
                                         }
                                         else
                                         {
                                             pCtrl.Result.SetMessage(string.Format("Xp打印组件修复完成({0})！", (p as Process).ExitCode));
                                         }
                                         Logger.LogInfo(string.Format("Xp打印组件修复完成({0})！", (p as Process).ExitCode));
                                         // Deleting the folder also removes the installer; a
                                         // failure there is only logged.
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
                                // On a download error the folder is removed and the dialog made
                                // closable, with result still false.
                                tempFolder.Delete(true);
                                pCtrl.Result.SetCancelable(true);
                                pCtrl.Result.SetMessage("打印组件XP-KB971276-v3-x86下载失败，请稍后重试！");
                                Logger.LogInfo("打印组件XP-KB971276-v3-x86下载失败，请稍后重试！");
                            }
                        }
                        catch (Exception ex)
                        {
                            pCtrl.Result.SetCancelable(true);
                            try
                            {
                                // HasExited throws InvalidOperationException when the process
                                // never started, which is swallowed below.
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
                            catch (Exception)
                            {
                                Logger.LogInfo("删除打印组件缓存文件失败！");
                            }
                            Logger.LogException("打印组件安装失败，", ex);
                        }
                    };
                    // The download starts only after all handlers are attached; the address comes
                    // from config.
                    web.DownloadFileAsync(new Uri(Config.Url_DownloadWindowsXP_KB971276_v3_x86_ENU), saveFilePath);
                });
            });
        }

        /// <summary>
        /// Hook called with the requested dealer declaration state; empty in this class.
        /// </summary>
        protected virtual void ResetDealerDeclaration(bool isVisble)
        {
            return;
        }
        #endregion
    }
}
