/*
 * Carries the About Us text as four title and content pairs in plain auto-properties, which don't
 * raise change notification; as a BaseModel it can be built from JSON through BaseModel.Create.
 */
namespace QuavoTor.Model
{
    /// <summary>
    /// 关于我们：四段标题与内容
    /// </summary>
    public class AboutUsModel : BaseModel
    {
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public string Title4 { get; set; }
        public string Content1 { get; set; }
        public string Content2 { get; set; }
        public string Content3 { get; set; }
        public string Content4 { get; set; }
    }
}
