namespace QuavoTor.Module.IM.Contact
{
    /// <summary>
    /// 单聊联系人（门店、业务员）
    /// </summary>
    public class P2pContact : BaseContact
    {
        public P2pContact(string id, string nickName = null) : base(id, nickName)
        {
        }

        /// <summary>
        /// 角色："sr" 为业务员
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// 是否业务员（客服同事）
        /// </summary>
        public bool IsSRRole
        {
            get { return Role == "sr"; }
        }
    }
}
