/*
 * Logs in through LoginManager against the host that the collection's StandIn starts, and checks
 * both the accepted and the refused path. The tests share the "BaseManager" collection, so xUnit
 * does not run them in parallel with the other tests of that collection.
 */
using QuavoTor.Logic.Manager;
using WelneTia.Logic.Manager;
using Xunit;

namespace WelneTia.Tests
{
    [Collection("BaseManager")]
    public class LoginManagerTests
    {
        public LoginManagerTests(StandIn standIn)
        {
            // The host is started from the fixture's Url before each test.
            StandIn.StartHost(standIn.Url);
        }

        private static (bool ok, string msg) Login(string usr, string pwd)
        {
            // The success and failure callbacks are folded into one tuple, so each test reads a
            // flag and the message.
            return DataStandIn.Wait<(bool, string)>(done => LoginManager.Login(usr, pwd, null,
                (msg, code) => done((true, msg)), (msg, code) => done((false, msg))));
        }

        [Fact]
        public void AccountFromTheAccountsFileLogsIn()
        {
            // These credentials must match an entry in the accounts file.
            var (ok, _) = Login("dealer01", "123456");

            Assert.True(ok);
            Assert.Equal("经销商", BaseManager.UserRole);
            Assert.Equal("10001", BaseManager.CustomerId);
            Assert.False(string.IsNullOrEmpty(BaseManager.Token));
        }

        /// <summary>
        /// The refusal's text is the one the error codes loaded at start give for its code.
        /// </summary>
        [Fact]
        public void WrongPasswordIsRefusedWithTheErrorCodesText()
        {
            // The correct account name with a wrong password must be refused.
            var (ok, msg) = Login("dealer01", "654321");

            Assert.False(ok);
            Assert.Equal("账号或密码错误", msg);
        }
    }
}
