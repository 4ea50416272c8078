/*
 * Uploads an image through the numbered-API base client instead of a REST one. The constructor
 * fixes opcode, clears belongsid and copies customerId into userid. Execute attaches the file's
 * bytes and posts.
 */
using System.IO;
using System.Windows;





using WelneTia.Logic.Manager;
using QuavoTor.Logic.ApiClient;
using QuavoTor.Model.Contract;

namespace WelneTia.Logic.ApiClient
{
    public class W898UploadImageApiClient : BaseApiClient<S898ImgInfo, object>
    {
        /// <summary>
        /// The new modifier hides any inherited Sender, and Execute passes this instance to
        /// PostInfo.
        /// </summary>
        public new S898ImgInfo Sender { get; private set; }
        public string FilePath { get; set; }

        protected override short ApiTag => 898;

        public W898UploadImageApiClient()
        {
            Sender = GetSender();

            Sender.opcode = "addpics";
            Sender.belongsid = "";
            Sender.userid = this.Sender.customerId;
            
        }

        public override R_InfoResult<object> Execute()
        {


            // If FilePath is empty or names no existing file, fileData is left as it was and the
            // request is still posted.
            if (!string.IsNullOrEmpty(FilePath) && new FileInfo(FilePath).Exists)
            {
                Sender.fileData = File.ReadAllBytes(FilePath);
            }



            return PostInfo(Sender);
        }

    }
}
