/*
 * Holds one notice, with a lookup code, a name, a link and a category, each exposed through a
 * property over an explicit private field.
 */
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 公告信息表
    /// </summary>
    public class Announcement
    {
        /// <summary>
        /// Every field stays null until its property is set.
        /// </summary>
        public Announcement()
        { }
        #region Model
        /// <summary>
        /// These fields are read and written only through the matching properties below, and no
        /// setter checks its value.
        /// </summary>
        private string serialCode;
        private string announcementName;
        private string connectionAddress;
        private string classifyValue;
        /// <summary>
        /// 唯一查询码
        /// </summary>
        public string SerialCode
        {
            set { serialCode = value; }
            get { return serialCode; }
        }
        /// <summary>
        /// 公告名称
        /// </summary>
        public string AnnouncementName
        {
            set { announcementName = value; }
            get { return announcementName; }
        }
        /// <summary>
        /// 连接地址
        /// </summary>
        public string ConnectionAddress
        {
            set { connectionAddress = value; }
            get { return connectionAddress; }
        }
        /// <summary>
        /// 公告分类
        /// </summary>
        public string classify
        {
            // The lowercase classify property stores into classifyValue, so serializers and
            // binders see the member name classify, not ClassifyValue.
            set { classifyValue = value; }
            get { return classifyValue; }
        }
        #endregion Model

    }
}
