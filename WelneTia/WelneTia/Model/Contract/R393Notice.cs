/*
 * A notice response: R393Notice.items lists name and link pairs.
 */
namespace WelneTia.Model.Contract
{
    public class NoticeItem
    {
        /// <summary>
        /// 站内发送名称
        /// </summary>
        public string resname { get; set; }

        /// <summary>
        /// 站内发送链接
        /// </summary>
        public string resurl { get; set; }
    }

    //最新通知
    public class R393Notice 
    {
        /// <summary>
        /// Null when unset; there is no initializer.
        /// </summary>
        public NoticeItem[] items { get; set; }    
    }
}
