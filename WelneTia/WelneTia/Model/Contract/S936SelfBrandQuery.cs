/*
 * Own-brand query: S936SelfBrandQuery passes SelfBrandQuery, which holds only dealerId, as its
 * conditions type.
 */
using QuavoTor.Model.Contract;

namespace WelneTia.Model.Contract
{
    public class SelfBrandQuery
    {
        /// <summary>
        /// 运营商id
        /// </summary>
        public string dealerId { get; set; }
    }
    public class S936SelfBrandQuery : S_Base_With_Conditions<SelfBrandQuery>
    {


    }
}
