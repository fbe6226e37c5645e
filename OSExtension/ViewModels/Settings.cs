/*
 * Holds app-wide settings: a lookup code, a registration block value, a default page, activity
 * text, a login image and an avatar API address.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// Settings
    /// </summary>
    [Serializable]
    public class Settings
    {
        public Settings()
        { }
        #region Model
        /// <summary>
        /// UserRegBlockTime is a DateTime, not a number of hours, so an unset instance holds
        /// DateTime.MinValue, not zero.
        /// </summary>
        public string SerialCode { set; get; }
        /// <summary>
        /// 用户注册封禁时间(小时)
        /// </summary>
        public DateTime UserRegBlockTime { set; get; }
        /// <summary>
        /// 默认打开网页
        /// </summary>
        public string DefaultPage { set; get; }
        /// <summary>
        /// 活动文本
        /// </summary>
        public string TxtHuoDong { set; get; }
        /// <summary>
        /// 登录界面投放图片
        /// </summary>
        public string LoginViewImg { set; get; }
        /// <summary>
        /// Q头像地址API
        /// </summary>
        public string QQHeadApi { set; get; }
        #endregion Model

    }
}
