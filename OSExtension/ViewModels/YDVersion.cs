/*
 * Describes one client release with an ID, a version string, a download address and an MD5 string
 * for the update.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// YDVersion
    /// </summary>
    [Serializable]
    public class YDVersion
    {
        /// <summary>
        /// All four strings start null until set.
        /// </summary>
        public YDVersion()
        { }
        #region Model
        /// <summary>
        /// Version is a plain string, so any ordering between releases is up to the caller.
        /// </summary>
        public string ID { set; get; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { set; get; }
        /// <summary>
        /// 下载url
        /// </summary>
        public string DownLoadUrl { set; get; }
        /// <summary>
        /// 更新版本的md5码
        /// </summary>
        public string UpdateMD5 { set; get; }
        #endregion Model

    }
}
