namespace QuavoTor.Service.Printer
{
    /// <summary>
    /// 打印模板列表项（PrintTemplateList.xml）
    /// </summary>
    public class PrintTemplateModel
    {
        /// <summary>
        /// 模板名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 模板文件名（模板目录下的xml）
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 模板类型，如 OnlineOrder
        /// </summary>
        public string TemplateType { get; set; }
    }
}
