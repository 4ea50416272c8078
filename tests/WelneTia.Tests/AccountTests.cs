using System.Collections.Generic;
using System.Linq;
using QuavoTor.Common.Utility;
using QuavoTor.Logic.Manager;
using WelneTia.Logic.ApiClient;
using WelneTia.Logic.Manager;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using WelneTia.Model.Contract.Share;
using Xunit;

namespace WelneTia.Tests
{
    public class AccountTests
    {
        [Fact]
        public void ForgottenPasswordIsVerifiedThenReset()
        {
            using (new DataStandIn())
            {
                // The failure callback is mapped onto the same done, prefixed with "failed", so
                // one Wait captures either outcome.
                var reply = DataStandIn.Wait<string>(done => LoginManager.ModifyPwd("13800000000", "abc12345", "6688", done, failed => done("failed: " + failed)));
                Assert.DoesNotContain("failed", reply);
            }
        }

        [Fact]
        public void PasswordChangeIsAccepted()
        {
            using (new DataStandIn())
            {
                // Both passwords are sent as MD5 strings, and the client is executed directly
                // rather than through a manager.
                var result = new W107PasswordModifyApiClient { OriginPassword = MD5.GetMd5String("123456"), NewPassword = MD5.GetMd5String("abc12345") }.Execute();
                Assert.True(result.Ok && result.Error == 0);
            }
        }

        [Fact]
        public void MinimumOrderAmountIsSavedAndReadBack()
        {
            using (new DataStandIn(("988", "[{\"minOrderAmount\":\"100\"}]")))
            {
                // A null amount only reads. The seeded 100 becomes 150 after the second call
                // saves, and the third read returns 150, showing the save persisted.
                Assert.Equal("100", DataStandIn.Wait<R988MinOrderAmount>(done => StartupManager.UpdateMinOrderAmount(null, (ok, msg, r) => done(r))).minOrderAmount);
                Assert.Equal("150", DataStandIn.Wait<R988MinOrderAmount>(done => StartupManager.UpdateMinOrderAmount("150", (ok, msg, r) => done(r))).minOrderAmount);
                Assert.Equal("150", DataStandIn.Wait<R988MinOrderAmount>(done => StartupManager.UpdateMinOrderAmount(null, (ok, msg, r) => done(r))).minOrderAmount);
            }
        }

        [Fact]
        public void QualificationStatementIsSubmittedAndReadBack()
        {
            using (new DataStandIn())
            {
                var licence = new ShowLicenseInfoModel { SelectedLicense = new KeyValuePair<string, string>("2", "食品经营许可证"), LicenseCode = "JY13702000001" };
                Assert.True(DataStandIn.Wait<bool>(done => QualifiManager.SubmitInfos("91370200MA3C", "青岛市市场监督管理局", new List<ShowLicenseInfoModel> { licence }, new List<Quali>(), (ok, msg) => done(ok))));

                // The read-back returns the code and authority submitted above, with the licence
                // filed under type "2".
                var (code, authority, data) = DataStandIn.Wait<(string, string, List<Quali>)>(done => QualifiManager.GetInfos((ok, c, a, d) => done((c, a, d))));
                Assert.Equal("91370200MA3C", code);
                Assert.Equal("青岛市市场监督管理局", authority);
                Assert.Equal("JY13702000001", data.Single(q => q.type == "2").code);
            }
        }

        /// <summary>
        /// Against the statement held: the business licence and an edited licence go as changes,
        /// a licence taken off the list as a deletion, an untouched one not at all.
        /// </summary>
        [Fact]
        public void QualificationChangesAreSentByKind()
        {
            var held = new List<Quali>
            {
                new Quali { id = "1", type = "1", code = "91370200MA3C" },
                new Quali { id = "2", type = "2", code = "JY1" },
                new Quali { id = "3", type = "3", code = "SC1" },
                new Quali { id = "4", type = "4", code = "GM1" },
            };
            // Only types "2" and "3" are given as the licence type dictionary.
            BaseManager.CommonDicts["quatificationTypes"] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("2", "食品经营许可证"), new KeyValuePair<string, string>("3", "生产许可证") };
            var edited = new ShowLicenseInfoModel(held[1]) { LicenseCode = "JY2" };
            var kept = new ShowLicenseInfoModel(held[2]);
            using (new DataStandIn())
            {
                Assert.True(DataStandIn.Wait<bool>(done => QualifiManager.SubmitInfos("91370200MA3D", "局", new List<ShowLicenseInfoModel> { edited, kept }, held, (ok, msg) => done(ok))));
                var sent = DataStandIn.Wait<List<Quali>>(done => QualifiManager.GetInfos((ok, c, a, d) => done(d)));
                // The expected list reads: the edited type 2 goes with optype 1 and its new code;
                // type 4, left off the submitted list, goes with optype 2 and an empty code; the
                // unchanged type 3 is absent; the business licence, type 1, goes last with optype
                // 1 and the new code.
                Assert.Equal(new[] { "1:2:JY2", "2:4:", "1:1:91370200MA3D" }, sent.Select(q => q.optype + ":" + q.type + ":" + q.code));
            }
        }
    }
}
