/*
 * Runs the installer's bootstrapper through Burn's callbacks with no Burn present. The constructor
 * builds the application with BootstrapperCore's factory over a FakeEngine, creates the
 * MainViewModel and completes detection, so each test starts from Ready. Tests then call
 * StartApply, raise progress, error and apply-complete callbacks themselves, and check the
 * InstallationViewModel's state, error message and command availability against what the engine
 * recorded. The close hook is swapped through Model, and the launch test depends on the fake
 * engine expanding [Name] references from its Variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CustomInstallUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBA;
using Xunit;

namespace CustomInstallUI.Tests
{
    /// <summary>
    /// The test plays Burn's host: BootstrapperCore's own factory creates the bootstrapper from the
    /// test host's config (the installer's BootstrapperCore.config), over an engine that records
    /// what it is asked; the test then raises the engine's callbacks.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh engine with empty
        /// records and variables.
        /// </summary>
        private readonly FakeEngine _engine = new FakeEngine();
        private readonly IBootstrapperApplication _ba;
        private readonly MainViewModel _main;
        private readonly InstallationViewModel _vm;

        public InstallerTests()
        {
            var command = new Command();
            // The factory is handed the fake engine and a default Command. The object it returns
            // is the one whose On* callbacks the tests raise, and the first test checks that
            // Model.Bootstrapper holds this same object.
            _ba = new BootstrapperApplicationFactory().Create(_engine, ref command);
            // The first test checks that this handle reaches the engine's Apply as the parent
            // window, so 42 is only a recognisable value.
            _main = new MainViewModel { ViewWindowHandle = new IntPtr(42) };
            _vm = _main.InstallationViewModel;
            // Detection begins and completes with status 0; after this the view model reports
            // Ready.
            _ba.OnDetectBegin(false, 1);
            _ba.OnDetectComplete(0);
        }

        /// <summary>
        /// The fake engine never calls back on its own, so plan-complete and apply-begin are raised
        /// here. By the time this returns, the engine has recorded Plan(Install) and Apply with the
        /// view's handle.
        /// </summary>
        private void StartApply()
        {
            _vm.InstallCommand.Execute(null);
            _ba.OnPlanComplete(0);
            _ba.OnApplyBegin();
        }

        [Fact]
        public void InstallPlansAppliesAndReachesAppliedWithProgress()
        {
            Assert.Same(Model.Bootstrapper, _ba);
            Assert.Equal(InstallState.Ready, _vm.State);

            StartApply();
            Assert.Equal(LaunchAction.Install, _engine.Planned);
            Assert.Equal(new IntPtr(42), _engine.ApplyParent);
            Assert.True(_vm.CancelCommand.CanExecute(null));
            Assert.False(_vm.InstallCommand.CanExecute(null));

            // Both progress callbacks must answer Ok while nothing is cancelled; with these inputs
            // the view model's Progress reads 75.
            Assert.Equal(Result.Ok, _ba.OnCacheAcquireProgress("app", "app.msi", 10, 10, 100));
            Assert.Equal(Result.Ok, _ba.OnExecuteProgress("app", 50, 50));
            Assert.Equal(75, _vm.Progress);
            _ba.OnApplyComplete(0, ApplyRestart.None);

            Assert.Equal(InstallState.Applied, _vm.State);
            Assert.Equal(0, Model.Result);
            Assert.True(_vm.CompleteCommand.CanExecute(null));
        }

        [Fact]
        public void CloseDuringApplyCancelsAndTheEngineGetsCancel()
        {
            StartApply();
            bool closed = false;
            // The hook records a window close instead of closing anything, so the test can tell a
            // cancel apart from a close.
            Model.CloseView = () => closed = true;
            // the panel's close during apply only cancels: closing the window ends the process
            _main.CloseCommand.Execute(null);

            Assert.False(closed);
            // After the close command, the next progress callback answers Cancel, which is how the
            // engine is asked to stop.
            Assert.Equal(Result.Cancel, _ba.OnExecuteProgress("app", 30, 30));
            // The unchecked cast is needed because the status exceeds int.MaxValue. Even with a
            // failing status after a cancel, the view model ends in Canceled with no error
            // message, and installing is offered again.
            _ba.OnApplyComplete(unchecked((int)0x80070642), ApplyRestart.None);

            Assert.Equal(InstallState.Canceled, _vm.State);
            Assert.Null(_vm.ErrorMessage);
            Assert.True(_vm.InstallCommand.CanExecute(null));
        }

        [Fact]
        public void FailedApplyShowsTheEnginesError()
        {
            StartApply();
            // The error callback's message text is the one the view model shows once the apply
            // fails.
            _ba.OnError(ErrorType.WindowsInstaller, "app", 1603, "安装程序遇到错误", 0, 0, new string[0], 0);
            _ba.OnApplyComplete(unchecked((int)0x80070643), ApplyRestart.None);

            Assert.Equal(InstallState.Failed, _vm.State);
            Assert.Equal("安装程序遇到错误", _vm.ErrorMessage);
            Assert.False(_vm.CompleteCommand.CanExecute(null));
        }

        [Fact]
        public void TryItNowStartsTheInstalledProgramAndClosesTheInstaller()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string program = Path.Combine(dir, "WelneTia");
            // The "program" is a shell script that creates "<path>.started" when run, so the test
            // needs /bin/sh and chmod on the host.
            File.WriteAllText(program, "#!/bin/sh\ntouch \"$0.started\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            _engine.Variables["InstallFolder"] = dir;
            // FakeEngine.FormatString turns "[InstallFolder]/WelneTia" into dir + "/WelneTia",
            // which is the script written above.
            _engine.Variables["LaunchTarget"] = "[InstallFolder]/WelneTia";
            bool closed = false;
            Model.CloseView = () => closed = true;

            StartApply();
            _ba.OnApplyComplete(0, ApplyRestart.None);
            _vm.CompleteCommand.Execute(null);

            Assert.True(closed);
            // The process starts asynchronously, so the marker file is polled up to 50 times at
            // 100 ms, about five seconds, before the final check.
            for (int i = 0; i < 50 && !File.Exists(program + ".started"); i++) Thread.Sleep(100);
            Assert.True(File.Exists(program + ".started"));
        }

        /// <summary>
        /// Burn's side of BootstrapperCore's engine interface: records the requests and formats
        /// [Variable] references from its variables.
        /// </summary>
        private class FakeEngine : IBootstrapperEngine
        {
            public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
            public LaunchAction Planned;
            public IntPtr ApplyParent;

            public void Plan(LaunchAction action) { Planned = action; }
            public void Apply(IntPtr hwndParent) { ApplyParent = hwndParent; }

            /// <summary>
            /// Replacement repeats while any [word] remains, so a variable whose value holds
            /// another reference is expanded as well. A name missing from Variables throws
            /// KeyNotFoundException from the indexer. The length is set to the expanded string's
            /// length and 0 is returned.
            /// </summary>
            public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
            {
                string value = wzIn;
                while (Regex.IsMatch(value, @"\[(\w+)\]"))
                    value = Regex.Replace(value, @"\[(\w+)\]", m => Variables[m.Groups[1].Value]);
                wzOut.Append(value);
                pcchOut = value.Length;
                return 0;
            }

            /// <summary>
            /// Log messages are dropped.
            /// </summary>
            public void Log(LogLevel level, string wzMessage) { }
            /// <summary>
            /// This member and every one after it throws NotSupportedException, so a test fails as
            /// soon as the bootstrapper calls any engine method the fake does not support.
            /// </summary>
            public void GetPackageCount(out int pcPackages) { throw new NotSupportedException(); }
            public int GetVariableNumeric(string wzVariable, out long pllValue) { throw new NotSupportedException(); }
            public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue) { throw new NotSupportedException(); }
            public int GetVariableVersion(string wzVariable, out long pqwValue) { throw new NotSupportedException(); }
            public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotSupportedException(); }
            public void EvaluateCondition(string wzCondition, out bool pf) { throw new NotSupportedException(); }
            public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { throw new NotSupportedException(); }
            public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { throw new NotSupportedException(); }
            public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { throw new NotSupportedException(); }
            public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { throw new NotSupportedException(); }
            public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { throw new NotSupportedException(); }
            public void SetVariableNumeric(string wzVariable, long llValue) { throw new NotSupportedException(); }
            public void SetVariableString(string wzVariable, IntPtr wzValue) { throw new NotSupportedException(); }
            public void SetVariableVersion(string wzVariable, long qwValue) { throw new NotSupportedException(); }
            public void CloseSplashScreen() { throw new NotSupportedException(); }
            public void Detect(IntPtr hwndParent) { throw new NotSupportedException(); }
            public int Elevate(IntPtr hwndParent) { throw new NotSupportedException(); }
            public void Quit(int dwExitCode) { throw new NotSupportedException(); }
            public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { throw new NotSupportedException(); }
        }
    }
}
