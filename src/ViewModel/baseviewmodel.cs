namespace pridelin.ViewModel
{
    using pridelin.Helper;
    using System.Security.Permissions;

    /// <summary>
    /// 基本的ViewModel基类
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class BaseViewModel : NotificationObject
    {
        /// <summary>
        /// 类的构造函数
        /// </summary>
        public BaseViewModel()
        {
        }
    }
}
