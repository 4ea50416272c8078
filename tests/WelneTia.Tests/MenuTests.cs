/*
 * Checks how ViewMapping.CreateMenu builds the main menu from the layout file view.xml and from
 * the static role flags in BaseManager. The constructor puts the shipped layout where CreateMenu
 * reads it, then resets the role state through Dispose. Each test therefore starts as a plain
 * dealer with these flags off, and xUnit calls Dispose again after the test. Tests set a role or
 * flags, build the menu, and check the ids, order, visibility and access of menus and items. One
 * test rewrites the layout file and restores its text afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuavoTor;
using QuavoTor.Logic.Manager;
using Xunit;

// The client keeps its user, role and server addresses in static BaseManager state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelneTia.Tests
{
    public class MenuTests : IDisposable
    {
        public MenuTests()
        {
            // The program reads the Windows path Resource\ui\view.xml; here that is a plain file name.
            var path = Path.Combine(Config.ExeFolder, ViewMapping.Path_View_Xml);
            // The copy is made only once: later constructions find the file and keep it, so a
            // layout a test changes would stay unless that test restores it.
            if (!File.Exists(path))
            {
                File.Copy(Path.Combine(Config.ExeFolder, "Resource", "ui", "view.xml"), path);
            }
            // Calling Dispose here runs the reset before each test as well as after, so the role
            // and these four flags start from the same values whatever ran earlier.
            Dispose();
        }

        public void Dispose()
        {
            BaseManager.UserRole = "经销商";
            BaseManager.IsDst = BaseManager.IsVtc = BaseManager.IsBRATENEX = BaseManager.IsPlatformDealer = false;
        }

        // Positions after _fxsgl, _zztgl and _jhdgl are taken out:
        // _home _ddgl _spgl _khzgl _rygl _fygl _cxxx _syfx _jxc _setting _huiwallet _dhh _wdyhq _djq
        [Fact]
        public void AccessCodeAndCashierRoleFilterTheShippedMenu()
        {
            BaseManager.UserRole = "收单员";

            // The code has fourteen comma-separated entries, one per menu id in the list above.
            var menus = ViewMapping.CreateMenu("1,10x,1,0,1,2,1,1,1,1,1,1,1,1");

            Assert.Equal(new[] { "_home", "_ddgl", "_spgl", "_khzgl", "_rygl", "_fygl", "_cxxx", "_syfx", "_jxc", "_setting", "_huiwallet", "_dhh", "_wdyhq", "_djq" }, menus.Select(m => m.Id));
            Assert.False(menus[0].Visible);
            var orders = menus[1].Items;
            Assert.True(orders[0].Visible && orders[0].AccessEnable);
            Assert.False(orders[1].AccessEnable);
            Assert.False(orders[2].Visible);
            Assert.False(orders[3].AccessEnable);
            Assert.False(orders.Single(s => s.Page == ViewMapping.Page_DistributorRestock).Visible);
            Assert.True(menus[3].Visible && menus[3].Items.All(s => !s.AccessEnable));
            Assert.False(menus[4].Items.Single(s => s.Page == ViewMapping.Page_EmployeeList).AccessEnable);
            Assert.True(menus[4].Items.Where(s => s.Page != ViewMapping.Page_EmployeeList).All(s => s.AccessEnable));
            Assert.False(menus[5].Visible);
            // Nothing in this test sets this flag directly; it is read after CreateMenu, which the
            // test expects to have set it.
            Assert.True(BaseManager.IsHasVoucher);
        }

        [Fact]
        public void DistributorGetsPurchaseOrdersAfterOrdersAndLosesOrderMeetings()
        {
            BaseManager.IsDst = true;

            var menus = ViewMapping.CreateMenu();

            Assert.Equal("_jhdgl", menus[2].Id);
            Assert.False(menus.Single(m => m.Id == "_dhh").Visible);
            Assert.False(menus.Single(m => m.Id == "_wdyhq").Items.Single(s => s.Page == ViewMapping.Page_DstIssuingCouponList).Visible);
            Assert.DoesNotContain(menus, m => m.Id == "_fxsgl");
        }

        [Fact]
        public void MenusTheLayoutFileLacksAreLeftOut()
        {
            var path = Path.Combine(Config.ExeFolder, ViewMapping.Path_View_Xml);
            var shipped = File.ReadAllText(path);
            try
            {
                var layout = XDocument.Parse(shipped);
                // With both menus gone from the layout, the asserts check that CreateMenu drops
                // their slots rather than returning null entries, and that _fxsgl moves up to
                // follow _spgl.
                layout.Root.Elements("MainMenu").Where(m => (string)m.Attribute("Id") == "_zztgl" || (string)m.Attribute("Id") == "_jhdgl").Remove();
                layout.Save(path);
                BaseManager.IsPlatformDealer = BaseManager.IsDst = true;

                var menus = ViewMapping.CreateMenu();

                Assert.DoesNotContain(null, menus);
                Assert.Equal("_fxsgl", menus[menus.FindIndex(m => m.Id == "_spgl") + 1].Id);
            }
            finally
            {
                // Writing the saved text back keeps the removal from reaching other tests, which
                // read the same file.
                File.WriteAllText(path, shipped);
            }
        }
    }
}
