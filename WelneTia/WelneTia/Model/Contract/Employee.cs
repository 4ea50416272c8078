/*
 * Holds one employee row as plain settable properties with no logic. Times, status and both
 * permission flags are strings, so callers compare them as text.
 */
namespace WelneTia.Model.Contract
{
    public class Employee
    {
        public string created { get; set; }
        /// <summary>
        /// Nullable, so an absent id stays null rather than reading as zero.
        /// </summary>
        public int? custEmpId { get; set; }
        public string custFirstLoginTime { get; set; }
        public string custLastLoginTime { get; set; }
        public string custStatus { get; set; }
        public string custTitle { get; set; }
        public string mobile { get; set; }
        public string nickName { get; set; }
        public int orgId { get; set; }
        public int rowNum { get; set; }
        public string updated { get; set; }
        public string canEditPrice { get; set; }//是否有编辑价格权限  1有 0没有
        public string canEditQuantity { get; set; }//是否有批量修改数量权限  1有 0没有
    }
}
