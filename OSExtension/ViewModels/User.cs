/*
 * Holds one user account row as a plain serializable object: contact and login fields, creation
 * and expiry times, invitation and reward counters, real-name verification flags and a sign-in
 * streak. Every member is an auto-property with no logic, so each value is whatever the code that
 * fills the object writes. Dates and several flags are kept as strings, counters as ints and two
 * flags as bools, so callers must convert each kind in its own way. [Serializable] lets the
 * runtime serializers copy the whole object, the Pwd field included.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 用户表
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// The empty constructor leaves every string null, the counters at 0 and both bools false,
        /// so IsAdult starts false, which its doc comment reads as under 18, and callers must set
        /// it explicitly.
        /// </summary>
        public User()
        { }
        #region Model
        /// <summary>
        /// ID
        /// </summary>
        public string ID { set; get; }
        /// <summary>
        /// 手机号码
        /// </summary>
        public string Phone { set; get; }
        /// <summary>
        /// 邮箱账号
        /// </summary>
        public string EMail { set; get; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd { set; get; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreatTime { set; get; }
        /// <summary>
        /// 用户到期时间
        /// </summary>
        public string BlockingTime { set; get; }
        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginCount { set; get; }
        /// <summary>
        /// 推广邀请码
        /// </summary>
        public string Invitation { set; get; }
        /// <summary>
        /// 推广邀请人数
        /// </summary>
        public int InvitationCount { set; get; }
        /// <summary>
        /// 是否白名单（1是白名单，0不是）
        /// </summary>
        public string State { set; get; }
        /// <summary>
        /// 用户qq头像
        /// </summary>
        public string QQHead { set; get; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string Name { set; get; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IDNumber { set; get; }
        /// <summary>
        /// 是否识别未满18岁(true表示普通玩家,false表示未满18岁)
        /// </summary>
        public bool IsAdult { set; get; }
        /// <summary>
        /// 是否已实名认证(1是已认证 0是未认证) 
        /// </summary>
        public bool IsVerified { set; get; }
        /// <summary>
        /// 认证状态(1表示没认证、2表示正在审核、3表示已认证、4表示认证失败)
        /// </summary>
        public string Authentication { set; get; }
        /// <summary>
        /// 身份证姓名
        /// </summary>
        public string AuthenticationName { set; get; }
        /// <summary>
        /// 是否永久封禁
        /// </summary>
        public string Blockedstate { set; get; }
        /// <summary>
        /// 是否可换绑 1：可以换绑 2：不能换绑
        /// </summary>
        public string Phonestate { set; get; }
        /// <summary>
        /// 推荐人奖励情况 1：已获奖励 0：未获得奖励
        /// </summary>
        public int Award { set; get; }
        /// <summary>
        /// 被推荐人判断是否已使用邀请码 1：已获得奖励 0：未获得奖励 2:非邀请注册
        /// </summary>
        public int InviteJudgment { set; get; }
        /// <summary>
        /// 转账储存码
        /// </summary>
        public string Transfer { set; get; }
        /// <summary>
        /// 连续签到次数
        /// </summary>
        public int Number { get; set; }
        #endregion Model

    }
}
