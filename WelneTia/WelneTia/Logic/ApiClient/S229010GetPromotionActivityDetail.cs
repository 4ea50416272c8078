/*
 * Request for one activity's detail, selected by activityId.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S229010GetPromotionActivityDetail : QuavoTor.Model.Contract.S_Base
    {
        public string activityId { get; set; }
    }
}
