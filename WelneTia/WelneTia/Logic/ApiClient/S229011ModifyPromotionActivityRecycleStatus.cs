/*
 * Request that sets an activity's isDelete state. Operator is renamed in JSON because operator is
 * a C# keyword, while operatorName already matches its JSON name.
 */
using Newtonsoft.Json;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S229011ModifyPromotionActivityRecycleStatus : QuavoTor.Model.Contract.S_Base
    {
        public string activityId { get; set; }

        public string isDelete { get; set; }

        [JsonProperty("operator")]
        public string Operator { get; set; }

        public string operatorName { get; set; }
    }
}
