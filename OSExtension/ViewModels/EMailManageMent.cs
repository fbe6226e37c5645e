/*
 * Stores one mail-sending setup, a lookup code, the send mode, the account, its key and a message
 * template, all as strings with no logic.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// email管理表
    /// </summary>
    [Serializable]
    public class EMailManageMent
    {
        /// <summary>
        /// All five strings start null, and nothing here checks that the account and key are set
        /// together.
        /// </summary>
        public EMailManageMent()
        { }
        #region Model
        public string SerialCode { set; get; }
        /// <summary>
        /// email发送方式
        /// </summary>
        public string EMailSendMode { set; get; }
        /// <summary>
        /// 邮箱账号
        /// </summary>
        public string EmailAccount { set; get; }
        /// <summary>
        /// 邮箱密匙
        /// </summary>
        public string EmailPwd { set; get; }
        /// <summary>
        /// 邮箱模板
        /// </summary>
        public string EmailTemplate { set; get; }
        #endregion Model

    }
}
