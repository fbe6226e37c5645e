/*
 * Records one redeem code, with its code, a duration, a state, the user who used it and the time
 * of use, all as strings without logic.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 邀请码核销记录表单
    /// </summary>
    [Serializable]
    public class CDKey
    {
        public CDKey()
        { }
        #region Model
        /// <summary>
        /// SerialCode is the only member without a doc comment, and every value stays null until
        /// set.
        /// </summary>
        public string SerialCode { set; get; }
        /// <summary>
        /// 时长
        /// </summary>
        public string Length { set; get; }
        /// <summary>
        /// 状态
        /// </summary>
        public string State { set; get; }
        /// <summary>
        /// 使用人
        /// </summary>
        public string UserEmail { set; get; }
        /// <summary>
        /// 使用时间
        /// </summary>
        public string UseTime { set; get; }
        #endregion Model

    }
}
