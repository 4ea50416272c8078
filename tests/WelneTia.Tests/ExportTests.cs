/*
 * Writes a two-employee list to a temporary .xlsx file through ExcelExport and reads it back with
 * NPOI. The test checks that the mapping's keys form row 0, that each item fills one row in
 * mapping order, that numbers stay numeric and that a null value reads back as empty text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using QuavoTor.Service.Excel;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// Export: the workbook a list screen writes has its ExportFieldMapping's names as the header row
    /// and one row per item, each column read by the mapping (numbers as numbers).
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void WorkbookFollowsTheMapping()
        {
            // The second employee has a null mobile, which checks how an empty value is written.
            var rows = new List<ShowEmployeeModel>
            {
                new ShowEmployeeModel(new Employee { nickName = "张三", mobile = "13800000001" }) { SortIndex = 1 },
                new ShowEmployeeModel(new Employee { nickName = "李四", mobile = null }) { SortIndex = 2 }
            };
            // The order of the mapping entries is the column order, and each key is its header.
            var mapping = new List<KeyValuePair<string, Func<ShowEmployeeModel, object>>>
            {
                new KeyValuePair<string, Func<ShowEmployeeModel, object>>("序号", p => p.SortIndex),
                new KeyValuePair<string, Func<ShowEmployeeModel, object>>("姓名", p => p.Employee.nickName),
                new KeyValuePair<string, Func<ShowEmployeeModel, object>>("手机号", p => p.Employee.mobile)
            };
            // A GUID file name keeps test runs from writing to the same file.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            Assert.True(new ExcelExport<ShowEmployeeModel>(rows, mapping, file).Generate());

            // The using block closes the file stream before the delete below.
            using (var stream = File.OpenRead(file))
            {
                var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                // LastRowNum counts from zero, so the header in row 0 plus two data rows gives 2.
                Assert.Equal(2, sheet.LastRowNum);
                Assert.Equal(new[] { "序号", "姓名", "手机号" }, new[] { 0, 1, 2 }.Select(i => sheet.GetRow(0).GetCell(i).StringCellValue));
                Assert.Equal(2, sheet.GetRow(2).GetCell(0).NumericCellValue);
                Assert.Equal("张三", sheet.GetRow(1).GetCell(1).StringCellValue);
                Assert.Equal("13800000001", sheet.GetRow(1).GetCell(2).StringCellValue);
                // The null mobile reads back as an empty string cell.
                Assert.Equal("", sheet.GetRow(2).GetCell(2).StringCellValue);
            }
            File.Delete(file);
        }
    }
}
