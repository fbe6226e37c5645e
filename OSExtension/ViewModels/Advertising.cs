/*
 * Describes one advert as four string properties, a lookup code, two image paths and a link
 * target, with no logic.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 广告信息表
    /// </summary>
    [Serializable]
    public class Advertising
    {
        /// <summary>
        /// All four strings start null until set.
        /// </summary>
        public Advertising()
        { }
        #region Model
        /// <summary>
        /// 查询码
        /// </summary>
        public string SerialCode { set; get; }
        /// <summary>
        /// 图片路劲(内容图片)
        /// </summary>
        public string ImageUrl { set; get; }
        /// <summary>
        /// 图片路劲
        /// </summary>
        public string ImageUrl_ { set; get; }
        /// <summary>
        /// 跳转链接
        /// </summary>
        public string ImageLink { set; get; }
        #endregion Model

    }
}
