/*
 * Upload request for an image. It carries the file bytes from its base type plus owner, operation
 * and location fields.
 */
using WelneTia.Logic.Manager;        

using Newtonsoft.Json;

using QuavoTor.Model.Contract;
using QuavoTor.Logic.Manager;

namespace WelneTia.Logic.ApiClient
{
    public class S898ImgInfo : S_Base_With_FileBytes
    {
        public string uploadFileName { get; set; }

        public string userid { get; set; }

        /// <summary>
        /// Read from BaseManager when the object is created, so a later change to
        /// BaseManager.CustomerId does not reach this instance.
        /// </summary>
        public string customerId { get; set; } = BaseManager.CustomerId;

        public string opcode { get; set; }

        public string longitude { get; set; }

        public string latitude { get; set; }

        public string bstype { get; set; }

        public string belongsid { get; set; }

        /// <summary>
        /// lat/lon and latitude/longitude are separate fields, and W898UploadImageApiClient fills
        /// none of them.
        /// </summary>
        public string lat { get; set; }

        public string lon { get; set; }
    }
}
