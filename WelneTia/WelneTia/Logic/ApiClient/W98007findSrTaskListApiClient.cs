/*
 * Fetches the task list over REST by posting Sender, taken from GetSender in the constructor, to
 * the RestApiTag path. The reply type is a bare List of R98007findSrTask rather than an R_List.
 */
using System.Collections.Generic;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W98007findSrTaskListApiClient : BaseSFARestApiClient<S98007findSrTaskList, List<R98007findSrTask>>
    {

        public S98007findSrTaskList Sender { get; set; }

        protected override string RestApiTag
        {
            get { return "/api/sfadealer/98007/v1/findSrTaskList"; }
        }

        public W98007findSrTaskListApiClient()
        {
            Sender = GetSender();
        }
        public override QuavoTor.Model.Contract.R_Rest_InfoResult<List<R98007findSrTask>> ExecutePost()
        {
            return PostInfo(Sender);
        }
    }
    /// <summary>
    /// Adds no fields, so the request carries only what S_Base provides.
    /// </summary>
    public class S98007findSrTaskList : S_Base
    {
    }
    public class R98007findSrTask
    {
        public string id { get; set; }
        public string taskName { get; set; }
        public string taskType { get; set; }
        public string created { get; set; }
        public string typeParam { get; set; }
        public string taskStatus { get; set; }
        /// <summary>
        /// delflag is the only int here; every other task field is a string or string array.
        /// </summary>
        public int delflag { get; set; }
        public string isAllSr { get; set; }
        /// <summary>
        /// srList is a single string while srCodeList is an array. Both are kept exactly as
        /// received.
        /// </summary>
        public string srList { get; set; }
        public string[] srCodeList { get; set; }
    }

}
