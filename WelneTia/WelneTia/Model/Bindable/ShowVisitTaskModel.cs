/*
 * Holds the editable state of one visit task, either blank or loaded from an R98007findSrTask.
 * Init must run first, because it builds the task-type list from the local "SrAllTaskType"
 * dictionary, the photo counts "1" to "5" and the two targeting choices. Setters cascade into
 * derived state: TaskType sets IsPicTask and IsTextTask, SelectedTarget sets IsPartSr, and
 * SelectedPicNum copies its value into taskInfo.picNum. CheckInput then gates saving by requiring
 * a task name and, for a partial target, a non-empty SrList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using QuavoTor.Common;
using QuavoTor.Common.Logging;
using QuavoTor.Common.Serializer;
using QuavoTor.Logic.Manager;

namespace WelneTia.Model.Bindable
{
    public class ShowVisitTaskModel : QuavoTor.Model.Bindable.BaseDataGridModel
    {
        /// <summary>
        /// 所有业代
        /// </summary>
        private const string AllSr = "1";
        /// <summary>
        /// 部分业代
        /// </summary>
        private const string PartSr = "0";
        /// <summary>
        /// 任务详情
        /// </summary>
        public R98007findSrTask Info { get; set; }

        #region Private Property
        /// <summary>
        /// 控制组件可用性的属性,默认可删除
        /// </summary>
        private bool _canDelete = true;
        /// <summary>
        /// 控制组件是否可编辑（任务参数和是够业代）
        /// 默认可编辑
        /// </summary>
        private bool _isEdit = true;
        /// <summary>
        /// 业代定向必填
        /// </summary>
        private bool _required = true;
        /// <summary>
        /// 拍照参数
        /// </summary>
        public TaskInfo taskInfo = new TaskInfo();
        #endregion

        /// <summary>
        /// Both First calls depend on Init. First throws if the "SrAllTaskType" dictionary is
        /// empty. Choosing the first type also sets IsPicTask and IsTextTask, and choosing "1" as
        /// the photo count writes "1" into taskInfo.picNum.
        /// </summary>
        public ShowVisitTaskModel()
        {
            Init();
            this.TaskType = this.TaskTypeList.First();
            this.SelectedPicNum = this.PicNumList.First();
        }

        /// <summary>
        /// 实例化
        /// </summary>
        public ShowVisitTaskModel(R98007findSrTask info, int sortIndex)
        {
            // Init runs before anything else, because the lookups below search the lists it
            // builds.
            Init();
            this.SortIndex = sortIndex;
            this.Info = info;
            this.TaskName = info.taskName; //任务名称
            // If info.taskType matches no entry, the default pair with a null Key leaves both
            // IsPicTask and IsTextTask false.
            this.TaskType = TaskTypeList.FirstOrDefault(kv => kv.Key == info.taskType); //任务类型 key 转成 value 
            string json = info.typeParam; //参数
            try
            {
                // Only type "1" reads JSON from typeParam. Every other type keeps the fresh
                // TaskInfo, whose picNum is null.
                switch (info.taskType)
                {
                    case "1":
                        // A null or empty typeParam keeps the fresh TaskInfo, and a null result is
                        // replaced, so the SelectedPicNum setter always has a taskInfo.
                        if (!string.IsNullOrEmpty(json))
                        {
                            taskInfo = JsonNetSerializer.Deserialize<TaskInfo>(json) ?? new TaskInfo();
                        }
                        break;
                    // A null task type only logs a debug message, and construction continues with
                    // default values.
                    case null:
                        QuavoTor.Common.Logging.Logger.LogDebug("业代任务详情为空");
                        break;
                }
            }
            catch (Newtonsoft.Json.JsonReaderException ex)
            {
                // Only JSON reader errors are caught here. taskInfo keeps its fresh instance, so
                // SelectedPicNum becomes null, while any other exception escapes the constructor.
                QuavoTor.Common.Logging.Logger.LogException("业代任务详情反序列化异常", ex);
            }
            //拍照任务
            this.SelectedPicNum = taskInfo?.picNum; //拍照张数
            //是否可以删除
            this.CanDelete = info.delflag == 2 ? false : true;
            //业代定向是否必填
            this.Required = info.taskStatus != "0";
            // If isAllSr matches neither "1" nor "0", the default pair has a Key that is not "1",
            // so the setter marks the task as partial.
            this.SelectedTarget = TargetList.FirstOrDefault(kv => kv.Key == info.isAllSr);
            // For partial targeting, the stored names are shown. Otherwise info.srList itself is
            // overwritten with the selected target's display text, for example "全体业代" when isAllSr
            // is "1", or null when no target matched.
            if (info.isAllSr == "0")
            {
                this.SrNames = info.srList;
            }
            else
            {
                info.srList = this.SelectedTarget.Value;
            }
        }

        /// <summary>
        /// Resets every option list, and each constructor calls it before making any selection.
        /// </summary>
        private void Init()
        {

            this.TaskTypeList = BaseManager.GetLocalCommonDict("SrAllTaskType");
            var lst = new List<string>();
            // The bounds 1 and 6 produce the photo counts "1" through "5".
            for (int i = 1; i < 6; i++)
            {
                lst.Add(i.ToString());
            }
            this.PicNumList = lst;
            this.TargetList = new List<KeyValuePair<string, string>>()
            {
                 new KeyValuePair<string, string>(AllSr,"全体业代"),new KeyValuePair<string, string>(PartSr,"部分业代"),
            };
            // Writing the field directly skips OnSelectedChange, so IsPartSr keeps its default
            // false, which matches the all-staff choice selected here.
            this.Set(() => this.SelectedTarget, ref _selectedTarget, TargetList.First());
        }

        /// <summary>
        /// 控制删除按钮的可用性
        /// True 为可用
        /// </summary>
        public bool CanDelete
        {
            get { return _canDelete; }
            set { Set(() => CanDelete, ref _canDelete, value); }
        }

        /// <summary>
        /// 控制组件是否可编辑（任务参数和是够业代）
        /// 默认可编辑
        /// </summary>
        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        #region 拍照识别参数
        /// <summary>
        /// 是否拍照任务
        /// </summary>
        private bool _isPicTask;
        public bool IsPicTask
        {
            get { return _isPicTask; }
            set { Set(() => this.IsPicTask, ref _isPicTask, value); }
        }

        private bool _isTextTask;
        public bool IsTextTask
        {
            get { return _isTextTask; }
            set { Set(() => this.IsTextTask, ref _isTextTask, value); }
        }
        #endregion

        /// <summary>
        /// 任务名称
        /// </summary>
        private string _taskName;

        public string TaskName
        {
            get { return _taskName; }
            set { Set(() => this.TaskName, ref _taskName, value); }
        }
        /// <summary>
        /// 任务类型
        /// </summary>
        private KeyValuePair<string, string> _taskType;
        /// <summary>
        /// 任务类型
        /// </summary>
        public KeyValuePair<string, string> TaskType
        {
            get { return _taskType; }
            set
            {
                // Both flags are recomputed on every assignment: key "1" marks a photo task, "2" a
                // text task, and any other key clears both.
                Set(() => this.TaskType, ref _taskType, value);
                this.IsPicTask = value.Key == "1";
                this.IsTextTask = value.Key == "2";
            }
        }
        /// <summary>
        /// 任务类型列表
        /// </summary>
        public List<KeyValuePair<string, string>> TaskTypeList { get; set; }
        /// <summary>
        ///  业代定向时必填
        /// </summary>
        public bool Required
        {
            get { return _required; }
            set { Set(() => this.Required, ref _required, value); }
        }

        private string _selectedPicNum;
        /// <summary>
        /// 拍照张数
        /// </summary>
        public string SelectedPicNum
        {
            get { return _selectedPicNum; }
            set
            {
                Set(() => this.SelectedPicNum, ref _selectedPicNum, value);
                // Every assignment, null included, is copied into taskInfo.picNum, so taskInfo
                // always carries the selected count.
                this.taskInfo.picNum = value;
            }
        }
        /// <summary>
        /// 拍照张数列表
        /// </summary>
        public List<string> PicNumList { get; set; }


        #region 业代定向
        private KeyValuePair<string, string> _selectedTarget;
        /// <summary>
        /// 业代定向
        /// </summary>
        public KeyValuePair<string, string> SelectedTarget
        {
            get { return _selectedTarget; }
            set
            {
                Set(() => this.SelectedTarget, ref _selectedTarget, value);
                OnSelectedChange(value);
            }
        }

        private void OnSelectedChange(KeyValuePair<string, string> value)
        {
            // Only key "1" means all staff, and any other key, including the null Key of a default
            // pair, marks the task as partial.
            if (value.Key == "1")
            {
                this.IsPartSr = false;
            }
            else
            {
                this.IsPartSr = true;
            }
        }
        /// <summary>
        /// 业代定向列表
        /// </summary>
        public List<KeyValuePair<string, string>> TargetList { get; set; }
        /// <summary>
        /// 是否部分业代
        /// </summary>
        private bool _isPartSr;
        public bool IsPartSr
        {
            get { return _isPartSr; }
            set { Set(() => this.IsPartSr, ref _isPartSr, value); }
        }
        /// <summary>
        /// 业代名称列表
        /// </summary>
        private string _srNames;
        public string SrNames
        {
            get { return _srNames; }
            set { Set(() => this.SrNames, ref _srNames, value); }
        }

        /// <summary>
        /// 业代列表
        /// </summary>
        public IEnumerable<ShowSrModel> SrList { get; set; }
        #endregion
        /// <summary>
        /// 检查输入
        /// </summary>
        public bool CheckInput(ref string msg)
        {
            // Returns false at the first failure and puts the message in msg. For example, a task
            // with a name, IsPartSr true and an empty SrList fails with "请选择业代". SrNames is not
            // checked.
            bool result = false;
            if (string.IsNullOrEmpty(this.TaskName))
            {
                msg = "任务名称不能为空";
                return result;
            }
            else
            {
                if (IsPartSr)
                {
                    // Count() enumerates SrList to find out whether it is empty.
                    if (this.SrList == null || this.SrList.Count() == 0)
                    {
                        msg = "请选择业代";
                        return result;
                    }
                }
                result = true;
                return result;
            }
        }
    }
}
