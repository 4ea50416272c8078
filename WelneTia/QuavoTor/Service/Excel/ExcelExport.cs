using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using QuavoTor.Common.Utility;

namespace QuavoTor.Service.Excel
{
    /// <summary>
    /// 导出为xlsx：第一行为列名，其后每条数据一行，列的顺序与取值按传入的映射
    /// </summary>
    public class ExcelExport<T> : ExportBase<T> where T : class
    {
        private IWorkbook _workbook;
        private ISheet _sheet;

        public ExcelExport(IList<T> dataSource, List<KeyValuePair<string, Func<T, object>>> selectors, string filePath)
            : base(dataSource, selectors, filePath)
        {
        }

        protected override void Init()
        {
            _workbook = new XSSFWorkbook();
            _sheet = _workbook.CreateSheet("Sheet1");
        }

        protected override void GreateHeader()
        {
            var header = _sheet.CreateRow(0);
            for (int i = 0; i < Selectors.Count; i++)
            {
                header.CreateCell(i).SetCellValue(Selectors[i].Key);
            }
        }

        protected override void GreateBody()
        {
            for (int r = 0; r < DataToPrint.Count; r++)
            {
                var row = _sheet.CreateRow(r + 1);
                for (int i = 0; i < Selectors.Count; i++)
                {
                    var value = Selectors[i].Value(DataToPrint[r]);
                    var cell = row.CreateCell(i);
                    // 数字按数值写入，其余按文字
                    if (value is int || value is long || value is double || value is decimal || value is float)
                        cell.SetCellValue(Convert.ToDouble(value));
                    else
                        cell.SetCellValue(value?.ToString() ?? string.Empty);
                }
            }
        }

        protected override void Save()
        {
            using (var file = File.Create(FilePath))
            {
                _workbook.Write(file);
            }
        }
    }
}
