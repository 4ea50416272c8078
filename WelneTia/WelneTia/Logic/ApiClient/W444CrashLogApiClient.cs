/*
 * Uploads a crash log under API tag 444. It fills project, OS and app version from config and
 * DeviceHelper, names the file and adds the file's bytes if the file exists, then sends with
 * PostInfo.
 */
using QuavoTor.Logic.ApiClient;
using WelneTia.Model.Contract;
using QuavoTor.Model.Contract;
using QuavoTor.Common.Utility;
using System.IO;

namespace WelneTia.Logic.ApiClient
{
    public class W444CrashLogApiClient : BaseApiClient<S444Crash, object>
    {
        protected override short ApiTag => 444;

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public override R_InfoResult<object> Execute()
        {
            var result = GetSender();
            result.project = QuavoTor.Config.Project;
            // The text "null" is sent here, not a null value.
            result.manufacturer = "null";
            result.phonetype = "null";
            result.osver = DeviceHelper.OSVersion;
            result.appver = QuavoTor.Config.AppVersion;
            result.uploadFile = FileName;

            // FileInfo throws if FilePath is null or empty. If the file does not exist, the
            // request is still sent with its name but without fileData from this method.
            var file = new FileInfo(FilePath);
            if (file.Exists)
            {
                result.fileData = System.IO.File.ReadAllBytes(FilePath);
            }

            return PostInfo(result);
        }
    }
}
