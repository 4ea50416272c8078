namespace WelneTia.Model.Contract
{ 
    /// <summary>
    /// 重设密码
    /// </summary>
    public class R115ResetPwd
    { 
    }
}
