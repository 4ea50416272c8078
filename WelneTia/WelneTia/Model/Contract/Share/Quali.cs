/*
 * Carries four string fields: type, id, code and optype.
 */
namespace WelneTia.Model.Contract.Share
{
    public class Quali
    {
        public string type { get; set; }

        public string id { get; set; }
        public string code { get; set; }
        public string optype { get; set; }
    }
}
