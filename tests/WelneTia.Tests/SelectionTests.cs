/*
 * Checks the change and selection flags on bindable rows. An employee row counts as changed while
 * any field differs from its record, and ResetData clears this by restoring the record's values. A
 * brand row raises OnSelectedAction only when it becomes selected. The constructor fills the
 * shared BaseManager.CommonDicts with the option lists these rows use.
 */
using System.Collections.Generic;
using QuavoTor.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    /// <summary>
    /// The row flags the list screens' saves read: a row counts as changed while it differs from its
    /// record, and ResetData puts the record's values back.
    /// </summary>
    public class SelectionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these static dictionaries are written
        /// again before every test. The keys match the codes the Employee below carries, for
        /// example custStatus "1" and canEditPrice "1".
        /// </summary>
        public SelectionTests()
        {
            BaseManager.CommonDicts["customerStatus"] = new List<KeyValuePair<string, string>> { Pair("1", "在职"), Pair("0", "离职") };
            BaseManager.CommonDicts["orderLimit"] = new List<KeyValuePair<string, string>> { Pair("1", "有"), Pair("0", "无") };
            BaseManager.CommonDicts["custTitle4Select"] = new List<KeyValuePair<string, string>> { Pair("业务员", "业务员") };
        }

        static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        [Fact]
        public void EditedRowIsChangedUntilItMatchesItsRecordAgain()
        {
            var row = new ShowEmployeeModel(new Employee { nickName = "张三", mobile = "13800000001", custTitle = "业务员", custStatus = "1", canEditPrice = "1", canEditQuantity = "0" });
            Assert.False(row.DataChanged);

            // Changing two fields marks the row as changed.
            row.NickName = "李四";
            row.EmployeeStatus = Pair("0", "离职");
            Assert.True(row.DataChanged);

            // Restoring only the name leaves the status differing from the record, so the row must
            // stay changed.
            row.NickName = "张三";
            Assert.True(row.DataChanged);

            // ResetData restores every field from the record, so the status key goes back to "1"
            // and the flag clears.
            row.ResetData();
            Assert.False(row.DataChanged);
            Assert.Equal("张三", row.NickName);
            Assert.Equal("1", row.EmployeeStatus.Key);
        }

        [Fact]
        public void SelectingARowRaisesItsActionOnceAndDeselectingDoesNot()
        {
            var selected = 0;
            var row = new ShowBrandModel(new Brand { brandCode = "B1" }) { OnSelectedAction = b => selected++ };

            // The second true is not a new selection and the false is a deselection, so the
            // counter must end at 1.
            row.IsSelected = true;
            row.IsSelected = true;
            row.IsSelected = false;

            Assert.Equal(1, selected);
        }
    }
}
