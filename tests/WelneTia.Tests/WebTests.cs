/*
 * Checks how BaseManager builds web page addresses. RemakeUrl swaps the placeholders for
 * configured values, and RemakeTemplatePageUrl appends the page name as a fragment to the local H5
 * file's URI.
 */
using System;
using QuavoTor;
using QuavoTor.Logic.Manager;
using Xunit;

namespace WelneTia.Tests
{
    public class WebTests
    {
        [Fact]
        public void MenuWebPagesOpenAtTheConfiguredAddresses()
        {
            using (var standIn = new DataStandIn())
            {
                Assert.Equal(Config.H5PcAddressUrl + "/#/wallet", BaseManager.RemakeUrl("{H5_PC_ADDRESS_URL}/#/wallet"));
                // While the DataStandIn is open, the H5HostDomain placeholder resolves to its Url.
                Assert.Equal(standIn.Url + "H5/dealerRatings/rewardDetails/rebate.html", BaseManager.RemakeUrl("{H5HostDomain}/H5/dealerRatings/rewardDetails/rebate.html"));
                Assert.Equal(new Uri(Config.LocalH5File).AbsoluteUri + "#/grade", BaseManager.RemakeTemplatePageUrl("grade"));
            }
        }
    }
}
