/*
 * Checks UpdateManager. CheckUpdate picks the highest version listed by the backend and offers it
 * only when it is above the given version. ForceUpdate is true only when the offered major version
 * exceeds the app's own.
 */
using System;
using WelneTia.Logic.Manager;
using WelneTia.Model.Contract;
using Xunit;

namespace WelneTia.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void NewestVersionOnTheBackendIsOffered()
        {
            // 测试版 is not a version, and 2.10.1 must beat 2.9.9 numerically, since comparing them
            // as text would rank 2.9.9 higher.
            using (new DataStandIn(("399_WR_APP_UPDATE", "[{\"ver\":\"测试版\"},{\"ver\":\"2.9.9\"},{\"ver\":\"2.10.1\"},{\"ver\":\"2.3.0\"}]")))
            {
                Assert.True(UpdateManager.CheckUpdate(out var latest, new Version("2.3.0")));
                Assert.Equal("2.10.1", latest.ver);
                // An equal version is not offered.
                Assert.False(UpdateManager.CheckUpdate(out latest, new Version("2.10.1")));
            }
        }

        [Fact]
        public void NoUpdateWhenTheBackendCannotBeReached()
        {
            // The backend is disposed before the check, so CheckUpdate returns false and leaves
            // latest null instead of throwing.
            new DataStandIn(("399_WR_APP_UPDATE", "[{\"ver\":\"9.0.0\"}]")).Dispose();
            Assert.False(UpdateManager.CheckUpdate(out var latest, new Version("1.0.0")));
            Assert.Null(latest);
        }

        [Fact]
        public void OnlyAHigherMajorVersionForcesTheUpdate()
        {
            // The same major with a higher minor, such as 2.99.0 against 2.x, does not force an
            // update. Only major+1 does.
            var major = new Version(QuavoTor.Config.AppVersion).Major;
            Assert.False(UpdateManager.ForceUpdate(new UpdateInfo { ver = major + ".99.0" }));
            Assert.True(UpdateManager.ForceUpdate(new UpdateInfo { ver = (major + 1) + ".0.0" }));
        }
    }
}
