/*
 * Builds the list of print templates and loads one template's layout from the user template
 * folder. GetTemplateList rebuilds the shared BaseManager.PrintTemplateList from the template list
 * file on every call and then filters it by type. GetTemplateDataByKey checks that shared list, so
 * it returns a table only after GetTemplateList has loaded a list that contains the requested file
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using QuavoTor.Service.Printer;
using QuavoTor.Service.Printer.Custom;
using System.IO;

namespace QuavoTor.Logic.Manager
{
    public class PrintTemplateManager
    {
        /// <summary>
        /// 获取模板列表信息
        /// </summary>
        public static List<PrintTemplateModel> GetTemplateList(string type)
        {
            // GetDefaultTemplates replaces this empty list with the one read from the list file.
            BaseManager.PrintTemplateList = new List<PrintTemplateModel>();

            //默认打印模板
            GetDefaultTemplates();

            //自定义打印模板
            GetCustomTemplates();

            // TemplateType must match exactly, so an unknown type gives an empty list.
            return BaseManager.PrintTemplateList.Where(p => p.TemplateType == type).ToList();
        }

        public static CustomDataTable GetTemplateDataByKey(string xmlName)
        {
            var xmlFullPath = Path.Combine(Config.UserPrintTemplateFolder, xmlName);

            CustomDataTable customDataTable = null;

            // The check compares FilePath with the bare xmlName, not the combined full path; with
            // no match the method returns null.
            if (BaseManager.PrintTemplateList.Any(p => p.FilePath == xmlName))
            {
                //从本地取打印格式
                customDataTable = BaseManager.GetXMLByFile<CustomDataTable>(xmlFullPath);
            }

            return customDataTable;
        }

        /// <summary>
        /// 取模板文件列表
        /// </summary>
        private static void GetDefaultTemplates()
        {
            // The list read from UserPrintListFile becomes the shared list that both public
            // methods use.
            BaseManager.PrintTemplateList = BaseManager.GetXMLByFile<List<PrintTemplateModel>>(Config.UserPrintListFile);
        }

        /// <summary>
        /// 取自定义模板
        /// </summary>
        private static void GetCustomTemplates()
        {
        }
    }
}
