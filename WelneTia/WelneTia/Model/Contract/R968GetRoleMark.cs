/*
 * Wraps a single Role968, which holds a role's title and mark along with its parent's title id and
 * mark.
 */
namespace WelneTia.Model.Contract
{
    public class R968RoleMark
    {
        public Role968 role { get; set; }
    }

    public class Role968
    {
        public string title { get; set; }
        public string titleId { get; set; }
        public string mark { get; set; }
        public string parentTitleId { get; set; }
        public string parentMark { get; set; }
    }
}
