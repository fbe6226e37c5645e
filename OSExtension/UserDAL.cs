/*
 * Reads and writes the program's MySQL records for the Announcement, CDKey, EMailManageMent, Game,
 * Settings, ShadowsocksR, YDVersion, Advertising and User models. Each method builds its SQL text
 * by joining ResourceLookup.ad fragments with values passed through Escape, then runs it through
 * SqlHelper against the single connection string that DatabaseConfig builds lazily. Lookups open a
 * reader and map either the first row or every row into a model. When nothing matches they return
 * null, an empty list or, for Find(id), a freshly built object. Writes return whether
 * ExecuteNonQuery reported at least one affected row. CDKeyFind and YDVersionFind first pass their
 * key through ContainsBlockedKeyword and return null on a hit; beyond the connection string, no
 * state is shared, so the methods can be called in any order.
 */
using OSExtension.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MySql.Data.MySqlClient;


namespace OSExtension
{
    /// <summary>
    /// The class has no instance fields, so one instance can serve any number of calls. Each method
    /// builds and runs its own statement and disposes its own reader before returning.
    /// </summary>
    public class UserDAL
    {
        /// <summary>
        /// Nothing to set up: the connection string lives in the nested DatabaseConfig and is built
        /// on first use, not here.
        /// </summary>
        public UserDAL()
        {
        }

        /// <summary>
        /// Returns true when text contains any listed keyword with the fragment
        /// ResourceLookup.ad(1165511786) directly before or after it. A keyword without that
        /// fragment next to it does not count. text must be non-null, because IndexOf is called on
        /// it directly.
        /// </summary>
        private bool ContainsBlockedKeyword(string text)
        {
            bool result = false;
            // The keyword list is fetched and split on '|' on every call, and each segment is
            // tested on its own. For example, a list "k1|k2" gives two keywords, so up to four
            // IndexOf searches run per call.
            string[] keywords = ResourceLookup.ad(1165511450).Split('|'); // 禁止访问的关键字
            foreach (string keyword in keywords)
            {
                // Both orders are tested. With keyword k and fragment s, the text matches if it
                // contains "sk" or "ks" anywhere. The loop breaks at the first keyword that
                // matches, so later keywords are not searched.
                if (text.IndexOf(ResourceLookup.ad(1165511786) + keyword) >= 0 || text.IndexOf(keyword + ResourceLookup.ad(1165511786)) >= 0)
                {
                    result = true;
                    break;
                }
            }
            // false when no keyword matched, including the case of a text shorter than any
            // fragment-plus-keyword pair.
            return result;
        }

        /// <summary>
        /// Every value a caller supplies reaches the SQL text through this helper: null stays null,
        /// and any other string goes through MySqlHelper.EscapeString first.
        /// </summary>
        private static string Escape(string value)
        {
            // Concatenating the null that comes back from a null input adds no characters, so a
            // null value leaves nothing between the fragments around it.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }


        /// <summary>
        /// Builds the MySQL connection string once, on the first read of MySqlConnectionString, and
        /// returns the same string to every later caller for the life of the process.
        /// </summary>
        public static class DatabaseConfig
        {
            /// <summary>
            /// Lazy&lt;T&gt; in its default mode runs the factory at most once, even when several
            /// threads read Value together, so concurrent first calls all receive one shared
            /// string.
            /// </summary>
            private static readonly Lazy<string> _mySqlConnectionString = new Lazy<string>(() =>
            {

                 string PORTDB = "<database>";
                 string PORTUID = "<user-id>";
                 string PORTPWD = "<password>";
                 string CONNECTIONSTRING = "<connection-prefix>";
                 // The prefix, database, user id and password are interpolated as quoted values,
                 // each after a ResourceLookup member and '='. Convert Zero Datetime=True makes
                 // the MySQL connector return zero dates as DateTime.MinValue instead of throwing
                 // when they are read, which SettingsFind relies on.
                 string MySqlConnectionString = $"{CONNECTIONSTRING}{ResourceLookup.w}='{PORTDB}';{ResourceLookup.E}='{PORTUID}';{ResourceLookup.n}='{PORTPWD}';Convert Zero Datetime=True;{ResourceLookup.A}={ResourceLookup.C};{ResourceLookup.G}=False";

                return MySqlConnectionString;

            });

            /// <summary>
            /// Every query and command in this class reads this property, so the first database
            /// call of any kind pays the one-time cost of building the string.
            /// </summary>
            public static string MySqlConnectionString => _mySqlConnectionString.Value;
        }

        //公告查找
        public List<Announcement> AnnouncementFindAll()
        {
            // A fixed query with no caller input, so no escaping or keyword check is needed. Every
            // row is mapped, and an empty result gives an empty list, never null.
            var strSQL = ResourceLookup.ad(1165511778);
            List<Announcement> list = new List<Announcement>();
            // The reader is disposed at the end of the using block even if mapping a row throws.
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL, 1000))
            {
                while (DataReader.Read())
                {
                    // The reader indexer returns DBNull.Value for a SQL NULL, never null, so
                    // ?.ToString() always runs and turns a NULL column into an empty string. A
                    // column name missing from the result throws.
                    var announcement = new Announcement()
                    {
                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        ConnectionAddress = DataReader[ResourceLookup.ad(1165511702)]?.ToString(),
                        AnnouncementName = DataReader[ResourceLookup.ad(1165512190)]?.ToString(),
                        classify = DataReader[ResourceLookup.ad(1165512135)]?.ToString()

                    };


                    // Rows are appended in the order the reader yields them; no sorting or
                    // de-duplication happens here.
                    list.Add(announcement);

                }
            }
            return list;
        }
        //验证CDK
        public bool CDKeyUpdate(CDKey model)
        {
            // strSQL receives the statement head and the key clause, while strField collects the
            // per-field fragments that are trimmed and placed between them.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            strSQL.Append(ResourceLookup.ad(1165512152));
            // Each of the four fields takes one of two forms. A null property gets a fixed
            // fragment. A non-null one gets an opening fragment, the escaped value and the shared
            // closing fragment ResourceLookup.ad(1165512091). All four always appear, so a null
            // property is still written rather than skipped, unlike in Add.
            if (model.Length == null)
            {
                strField.Append(ResourceLookup.ad(1165512125));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165512074) + Escape(model.Length) + ResourceLookup.ad(1165512091));
            }
            // State uses fragments 1165512082 and 1165512032, the same pair that Update(User) and
            // Updates use for their State field.
            if (model.State == null)
            {
                strField.Append(ResourceLookup.ad(1165512082));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165512032) + Escape(model.State) + ResourceLookup.ad(1165512091));
            }
            if (model.UserEmail == null)
            {
                strField.Append(ResourceLookup.ad(1165512050));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165512028) + Escape(model.UserEmail) + ResourceLookup.ad(1165512091));
            }
            if (model.UseTime == null)
            {
                strField.Append(ResourceLookup.ad(1165511978));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165511990) + Escape(model.UseTime) + ResourceLookup.ad(1165512091));
            }
            // TrimEnd(',') removes any trailing commas from the joined fragments before the key
            // clause is appended.
            strSQL.Append(strField.ToString().TrimEnd(','));
            // The row is chosen by the escaped SerialCode. If SerialCode is null, Escape returns
            // null and nothing is inserted between the two key-clause fragments.
            strSQL.Append(ResourceLookup.ad(1165511942) + Escape(model.SerialCode) + ResourceLookup.ad(1165512428));
            // Returns true only when at least one row was affected. No matching row gives false,
            // and exceptions from SqlHelper are not caught here, so they reach the caller.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        //验证CDK
        public CDKey CDKeyFind(string id)
        {
            // A blocked keyword in id returns null before any SQL is built. That is the same
            // result as a key with no row, so callers cannot tell the two cases apart.
            if (ContainsBlockedKeyword(id)) { return null; }
            StringBuilder strSQL = new StringBuilder();
            // AppendLine adds a newline after the statement. The escaped id sits between the query
            // fragment and ResourceLookup.ad(1165512428), the closing fragment shared by the other
            // single-key lookups.
            strSQL.AppendLine(ResourceLookup.ad(1165512419) + Escape(id) + ResourceLookup.ad(1165512428));
            CDKey model = null;
            // The reader is opened only after the keyword check passes, so a blocked id never
            // reaches the database.
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                // Only the first row is read; any further matching rows are ignored.
                if (DataReader.Read())
                {
                    model = new CDKey
                    {


                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        Length = DataReader[ResourceLookup.ad(1165512402)]?.ToString(),
                        State = DataReader[ResourceLookup.ad(1165512357)]?.ToString(),
                        UserEmail = DataReader[ResourceLookup.ad(1165512377)]?.ToString(),
                        UseTime = DataReader[ResourceLookup.ad(1165512329)]?.ToString(),


                    };

                }
                // Returning from inside the using block still disposes the reader before the
                // caller receives the model.
                return model;

            }
        }
        //邮件配置查找
        public EMailManageMent EMailManageMentFind()
        {
            // The key comes from a resource string rather than from a caller, and is spliced in
            // without Escape. SettingsFind uses the same key fragment 1165512347.
            string id = ResourceLookup.ad(1165512347);
            var strSQL = new StringBuilder();
            strSQL.AppendLine(ResourceLookup.ad(1165512303) + id + ResourceLookup.ad(1165512428));
            // Stays null unless a row is read.
            EMailManageMent model = null;
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    // NULL columns arrive as empty strings through DBNull.ToString(). SerialCode
                    // lacks ?. but behaves the same way.
                    model = new EMailManageMent
                    {

                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        EMailSendMode = DataReader[ResourceLookup.ad(1165512276)]?.ToString(),
                        EmailAccount = DataReader[ResourceLookup.ad(1165512224)]?.ToString(),
                        EmailTemplate = DataReader[ResourceLookup.ad(1165512205)]?.ToString(),
                        EmailPwd = DataReader[ResourceLookup.ad(1165512217)]?.ToString()



                    };

                }

            }
            // null means no row matched the fixed key.
            return model;
        }
        //游戏查找
        public List<Game> GameFindAll()
        {
            // Each row becomes one Game. All twenty-two columns are read by name, so the query
            // text must return every one of them or the indexer throws.
            List<Game> list = new List<Game>();
            StringBuilder strSQL = new StringBuilder(ResourceLookup.ad(1165512682));
            // The query has no caller input, so the result depends only on the stored rows.
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                while (DataReader.Read())
                {
                    var game = new Game()
                    {
                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        GameName = DataReader[ResourceLookup.ad(1165512655)]?.ToString(),
                        GameEngName = DataReader[ResourceLookup.ad(1165512640)]?.ToString(),
                        GameRouteUrl = DataReader[ResourceLookup.ad(1165512622)]?.ToString(),
                        GameImageUrl = DataReader[ResourceLookup.ad(1165512635)]?.ToString(),
                        MyGameImageUrl = DataReader[ResourceLookup.ad(1165512584)]?.ToString(),
                        SUGameImageUrl = DataReader[ResourceLookup.ad(1165512595)]?.ToString(),


                        GameType = DataReader[ResourceLookup.ad(1165512574)]?.ToString(),
                        LineType = DataReader[ResourceLookup.ad(1165512527)]?.ToString(),
                        GameNode = DataReader[ResourceLookup.ad(1165512512)]?.ToString(),
                        Ipv6Disable = DataReader[ResourceLookup.ad(1165512529)]?.ToString(),
                        HostURL = DataReader[ResourceLookup.ad(1165512511)]?.ToString(),
                        FreeGame = DataReader[ResourceLookup.ad(1165512497)]?.ToString(),
                        GameHuoNode = DataReader[ResourceLookup.ad(1165512450)]?.ToString(),
                        HuoName = DataReader[ResourceLookup.ad(1165512464)]?.ToString(),
                        Header = DataReader[ResourceLookup.ad(1165508834)]?.ToString(),
                        HuoGameImageUrl = DataReader[ResourceLookup.ad(1165508853)]?.ToString(),

                        JieTiam = DataReader[ResourceLookup.ad(1165508831)]?.ToString(),
                        GameJieDian = DataReader[ResourceLookup.ad(1165508817)]?.ToString(),
                        GameQiDong = DataReader[ResourceLookup.ad(1165508799)]?.ToString(),
                        JiaSuFangShi = DataReader[ResourceLookup.ad(1165508750)]?.ToString(),
                        JiaSuPingTai = DataReader[ResourceLookup.ad(1165508763)]?.ToString(),

                    };

                    // Games keep reader order; an empty result gives an empty list.
                    list.Add(game);
                }

            }
            return list;
        }
        //配置查找
        public Settings SettingsFind()
        {
            // The same fixed key fragment as EMailManageMentFind, spliced unescaped between query
            // fragment 1165508712 and the shared closing fragment.
            string id = ResourceLookup.ad(1165512347);
            var strSQL = new StringBuilder();
            strSQL.AppendLine(ResourceLookup.ad(1165508712) + id + ResourceLookup.ad(1165512428));
            // Stays null if no row matches.
            Settings model = null;
            // 使用 using 声明确保 DataReader 在使用完毕后被正确释放
            using (var DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                // The type pattern keeps a boxed DateTime and maps DBNull, or any other type, to
                // DateTime.MinValue, so the assignment cannot throw. Because Convert Zero
                // Datetime=True also turns a zero date into MinValue, callers cannot tell a zero
                // date from NULL.
                if (DataReader.Read())
                {
                    // 初始化 model 并设置数据
                    model = new Settings
                    {
                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),

                        // 安全地转换或设置默认值
                        UserRegBlockTime = (DataReader[ResourceLookup.ad(1165508692)] is DateTime t) ? t : DateTime.MinValue,


                        LoginViewImg = DataReader[ResourceLookup.ad(1165508669)]?.ToString(),
                        QQHeadApi = DataReader[ResourceLookup.ad(1165508618)]?.ToString(),
                        TxtHuoDong = DataReader[ResourceLookup.ad(1165508634)]?.ToString(),
                        DefaultPage = DataReader[ResourceLookup.ad(1165509097)]?.ToString()
                       
                    };
                }
            }
            // Only the first row is used; null when none matched.
            return model;
        }
        //获取SS节点

        public List<ShadowsocksR> ShadowsocksRFindAll()
        {
            // AppendLine only adds a trailing newline to the fixed query text; nothing from a
            // caller enters the statement.
            StringBuilder strSQL = new StringBuilder(ResourceLookup.ad(1165509111));
            strSQL.AppendLine();
            List<ShadowsocksR> list = new List<ShadowsocksR>();
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                while (DataReader.Read())
                {
                    // LineType is read with the same column fragment 1165512527 as Game.LineType,
                    // so both models use one column name for it. Every column maps NULL to an
                    // empty string.
                    var node = new ShadowsocksR()
                    {
                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        Remark = DataReader[ResourceLookup.ad(1165508970)]?.ToString(),
                        HostName = DataReader[ResourceLookup.ad(1165508989)]?.ToString(),
                        GeHostName = DataReader[ResourceLookup.ad(1165508942)]?.ToString(),
                        Port = DataReader[ResourceLookup.ad(1165508957)]?.ToString(),
                        GePort = DataReader[ResourceLookup.ad(1165508946)]?.ToString(),
                        Method = DataReader[ResourceLookup.ad(1165508901)]?.ToString(),
                        GeMethod = DataReader[ResourceLookup.ad(1165508920)]?.ToString(),
                        Password = DataReader[ResourceLookup.ad(1165508873)]?.ToString(),
                        Plugin = DataReader[ResourceLookup.ad(1165508890)]?.ToString(),
                        Plugin_opts = DataReader[ResourceLookup.ad(1165509357)]?.ToString(),

                        LineType = DataReader[ResourceLookup.ad(1165512527)]?.ToString(),
                        Model = DataReader[ResourceLookup.ad(1165509371)]?.ToString(),
                        LineNode = DataReader[ResourceLookup.ad(1165509327)]?.ToString(),
                        LineGame = DataReader[ResourceLookup.ad(1165509312)]?.ToString(),

                        dlHostName = DataReader[ResourceLookup.ad(1165509329)]?.ToString(),
                        dlPORT = DataReader[ResourceLookup.ad(1165509280)]?.ToString(),
                        dlPASSWORD = DataReader[ResourceLookup.ad(1165509299)]?.ToString(),
                        dlMethod = DataReader[ResourceLookup.ad(1165509250)]?.ToString(),



                    };


                    // One node per row, kept in reader order.
                    list.Add(node);

                }
                DataReader.Close();
            }
            // An empty list when there are no rows.
            return list;
        }
        //永动版本查找
        public YDVersion YDVersionFind(string id)
        {
            // Same guard as CDKeyFind. Unlike Find(id), a blocked id or a missing row gives null,
            // and UpdateMD5 is read here but not there.
            if (ContainsBlockedKeyword(id)) { return null; }
            StringBuilder strSQL = new StringBuilder();
            // Uses the same query fragment as Find(id), so both methods look up the same row for a
            // given id.
            strSQL.AppendLine(ResourceLookup.ad(1165509267) + Escape(id) + ResourceLookup.ad(1165512428));
            YDVersion model = null;
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {

                // Only the first matching row is mapped.
                if (DataReader.Read())
                {
                    model = new YDVersion
                    {


                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString(),
                        Version = DataReader[ResourceLookup.ad(1165509213)]?.ToString(),
                        DownLoadUrl = DataReader[ResourceLookup.ad(1165509167)]?.ToString(),
                        UpdateMD5 = DataReader[ResourceLookup.ad(1165509181)]?.ToString(),


                    };


                }
                // The reader is disposed as control leaves the using block, even on this early
                // return.
                return model;
            }

        }

        //广告查找
        public List<Advertising> AdvertisingFindAll()
        {
            // A fixed query with every row mapped; an empty list when there are none.
            var strSQL = ResourceLookup.ad(1165509133);
            List<Advertising> list = new List<Advertising>();
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL, 1000))
            {
                while (DataReader.Read())
                {
                    // Only three columns are read, and a NULL image value becomes an empty string.
                    var advertising = new Advertising()
                    {

                        SerialCode = DataReader[ResourceLookup.ad(1165511687)].ToString(),
                        ImageUrl = DataReader[ResourceLookup.ad(1165509611)]?.ToString(),
                        ImageLink = DataReader[ResourceLookup.ad(1165509628)]?.ToString()


                    };


                    list.Add(advertising);

                }

            }
            return list;
        }
        /// <summary>
        ///  添加一条数据
        /// </summary>
        public bool Add(User model)
        {
            // strField and strValue grow in lockstep. Each non-null property adds its column
            // fragment to one and its opening fragment, escaped value and closing fragment to the
            // other, so position n in the field list always pairs with position n in the value
            // list.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            StringBuilder strValue = new StringBuilder();
            // A null property is left out of both lists, so its column does not appear in the
            // statement at all. For example, a User with only ID and EMail set yields 2 string
            // pairs plus the 5 counter pairs below, 7 pairs in all.
            if (model.ID != null)
            {
                strField.Append(ResourceLookup.ad(1165509580));
                // Fragment 1165509570 opens every value here, and 1165512091 closes it.
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.ID) + ResourceLookup.ad(1165512091));
            }
            if (model.EMail != null)
            {
                strField.Append(ResourceLookup.ad(1165509594));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.EMail) + ResourceLookup.ad(1165512091));
            }
            if (model.Phone != null)
            {
                strField.Append(ResourceLookup.ad(1165509549));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Phone) + ResourceLookup.ad(1165512091));
            }
            if (model.Pwd != null)
            {
                strField.Append(ResourceLookup.ad(1165509536));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Pwd) + ResourceLookup.ad(1165512091));
            }
            if (model.CreatTime != null)
            {
                strField.Append(ResourceLookup.ad(1165509557));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.CreatTime) + ResourceLookup.ad(1165512091));
            }
            if (model.Authentication != null)
            {
                strField.Append(ResourceLookup.ad(1165509508));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Authentication) + ResourceLookup.ad(1165512091));
            }
            if (model.Blockedstate != null)
            {
                strField.Append(ResourceLookup.ad(1165509486));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Blockedstate) + ResourceLookup.ad(1165512091));
            }
            if (model.Phonestate != null)
            {
                strField.Append(ResourceLookup.ad(1165509498));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Phonestate) + ResourceLookup.ad(1165512091));
            }
            if (model.Transfer != null)
            {
                strField.Append(ResourceLookup.ad(1165509448));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Transfer) + ResourceLookup.ad(1165512091));
            }
            if (model.AuthenticationName != null)
            {
                strField.Append(ResourceLookup.ad(1165509464));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.AuthenticationName) + ResourceLookup.ad(1165512091));
            }
            if (model.BlockingTime != null)
            {
                strField.Append(ResourceLookup.ad(1165509438));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.BlockingTime) + ResourceLookup.ad(1165512091));
            }
            if (model.State != null)
            {
                strField.Append(ResourceLookup.ad(1165509386));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.State) + ResourceLookup.ad(1165512091));
            }
            if (model.Invitation != null)
            {
                strField.Append(ResourceLookup.ad(1165509405));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Invitation) + ResourceLookup.ad(1165512091));
            }

            // The five integer counters are always written, even at zero. They go in through
            // int.ToString() without Escape, wrapped in the same opening and closing fragments as
            // the strings.
            strField.Append(ResourceLookup.ad(1165509867));
            // With LoginCount 3, the value list gains the opening fragment, "3" and the closing
            // fragment, in the same position as the field fragment 1165509867 just added.
            strValue.Append(ResourceLookup.ad(1165509570) + model.LoginCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165509881));
            strValue.Append(ResourceLookup.ad(1165509570) + model.InvitationCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165509826));
            strValue.Append(ResourceLookup.ad(1165509570) + model.InviteJudgment.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165509804));
            strValue.Append(ResourceLookup.ad(1165509570) + model.Number.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165509822));
            strValue.Append(ResourceLookup.ad(1165509570) + model.Award.ToString() + ResourceLookup.ad(1165512091));
            // Order matters: head fragment, trimmed field list, ')', middle fragment 1165509783,
            // trimmed value list, ')'. A new field needs a field entry and a value entry added at
            // the same point.
            strSQL.Append(ResourceLookup.ad(1165509809));
            strSQL.Append(strField.ToString().TrimEnd(','));
            // The ')' is appended after TrimEnd, so the trim only ever strips commas from the
            // field list itself.
            strSQL.Append(')');
            strSQL.Append(ResourceLookup.ad(1165509783));
            strSQL.Append(strValue.ToString().TrimEnd(','));
            strSQL.Append(')');
            // true when at least one row was affected; SqlHelper exceptions propagate.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(User model)
        {
            // Every field is written whether null or not, and the row is picked by the escaped ID
            // at the end.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            strSQL.Append(ResourceLookup.ad(1165509735));
            // EMail is written here but Phone is not. Updates is the twin that writes Phone in
            // place of EMail; every other fragment is identical.
            if (model.EMail == null)
            {
                strField.Append(ResourceLookup.ad(1165509709));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509723) + Escape(model.EMail) + ResourceLookup.ad(1165512091));
            }
            // A null Pwd takes the fixed fragment 1165509677 rather than being left out of the
            // list.
            if (model.Pwd == null)
            {
                strField.Append(ResourceLookup.ad(1165509677));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509693) + Escape(model.Pwd) + ResourceLookup.ad(1165512091));
            }
            if (model.CreatTime == null)
            {
                strField.Append(ResourceLookup.ad(1165509681));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509659) + Escape(model.CreatTime) + ResourceLookup.ad(1165512091));
            }
            // Authentication and AuthenticationName are written independently, so setting one to
            // null does not affect the other.
            if (model.Authentication == null)
            {
                strField.Append(ResourceLookup.ad(1165510121));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510094) + Escape(model.Authentication) + ResourceLookup.ad(1165512091));
            }
            if (model.AuthenticationName == null)
            {
                strField.Append(ResourceLookup.ad(1165510103));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510072) + Escape(model.AuthenticationName) + ResourceLookup.ad(1165512091));
            }
            if (model.Blockedstate == null)
            {
                strField.Append(ResourceLookup.ad(1165510045));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509988) + Escape(model.Blockedstate) + ResourceLookup.ad(1165512091));
            }
            if (model.Phonestate == null)
            {
                strField.Append(ResourceLookup.ad(1165509967));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509976) + Escape(model.Phonestate) + ResourceLookup.ad(1165512091));
            }
            if (model.Transfer == null)
            {
                strField.Append(ResourceLookup.ad(1165509925));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509936) + Escape(model.Transfer) + ResourceLookup.ad(1165512091));
            }
            if (model.BlockingTime == null)
            {
                strField.Append(ResourceLookup.ad(1165509919));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510374) + Escape(model.BlockingTime) + ResourceLookup.ad(1165512091));
            }
            // The same two State fragments as CDKeyUpdate.
            if (model.State == null)
            {
                strField.Append(ResourceLookup.ad(1165512082));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165512032) + Escape(model.State) + ResourceLookup.ad(1165512091));
            }
            if (model.Invitation == null)
            {
                strField.Append(ResourceLookup.ad(1165510385));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510362) + Escape(model.Invitation) + ResourceLookup.ad(1165512091));
            }

            // The counters are always written from the model's int values. A caller that builds a
            // User without first loading the current row (for example through UserFind) overwrites
            // the stored counts with whatever the model holds.
            strField.Append(ResourceLookup.ad(1165510311) + model.LoginCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510324) + model.InvitationCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510300) + model.Award.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510254) + model.InviteJudgment.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510263) + model.Number.ToString() + ResourceLookup.ad(1165512091));

            // Trailing commas are stripped before key-clause fragment 1165510216, which Updates
            // and Update(YDVersion) share.
            strSQL.Append(strField.ToString().TrimEnd(','));
            strSQL.Append(ResourceLookup.ad(1165510216) + Escape(model.ID) + ResourceLookup.ad(1165512428));
            // An ID that matches no row gives false rather than an exception.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Updates(User model)
        {
            // Same shape as Update(User) with the same head fragment 1165509735, but Phone in
            // place of EMail.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            strSQL.Append(ResourceLookup.ad(1165509735));

            // A null Phone takes the fixed fragment 1165510230 instead of being skipped, so every
            // call writes the phone field.
            if (model.Phone == null)
            {
                strField.Append(ResourceLookup.ad(1165510230));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510180) + Escape(model.Phone) + ResourceLookup.ad(1165512091));
            }
            if (model.Pwd == null)
            {
                strField.Append(ResourceLookup.ad(1165509677));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509693) + Escape(model.Pwd) + ResourceLookup.ad(1165512091));
            }
            if (model.CreatTime == null)
            {
                strField.Append(ResourceLookup.ad(1165509681));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509659) + Escape(model.CreatTime) + ResourceLookup.ad(1165512091));
            }
            if (model.Authentication == null)
            {
                strField.Append(ResourceLookup.ad(1165510121));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510094) + Escape(model.Authentication) + ResourceLookup.ad(1165512091));
            }
            if (model.AuthenticationName == null)
            {
                strField.Append(ResourceLookup.ad(1165510103));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510072) + Escape(model.AuthenticationName) + ResourceLookup.ad(1165512091));
            }
            if (model.Blockedstate == null)
            {
                strField.Append(ResourceLookup.ad(1165510045));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509988) + Escape(model.Blockedstate) + ResourceLookup.ad(1165512091));
            }
            if (model.Phonestate == null)
            {
                strField.Append(ResourceLookup.ad(1165509967));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509976) + Escape(model.Phonestate) + ResourceLookup.ad(1165512091));
            }
            if (model.Transfer == null)
            {
                strField.Append(ResourceLookup.ad(1165509925));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165509936) + Escape(model.Transfer) + ResourceLookup.ad(1165512091));
            }
            if (model.BlockingTime == null)
            {
                strField.Append(ResourceLookup.ad(1165509919));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510374) + Escape(model.BlockingTime) + ResourceLookup.ad(1165512091));
            }
            if (model.State == null)
            {
                strField.Append(ResourceLookup.ad(1165512082));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165512032) + Escape(model.State) + ResourceLookup.ad(1165512091));
            }
            if (model.Invitation == null)
            {
                strField.Append(ResourceLookup.ad(1165510385));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165510362) + Escape(model.Invitation) + ResourceLookup.ad(1165512091));
            }

            // Like Update(User), all five counters are written every time, so the model must
            // already carry the current counts.
            strField.Append(ResourceLookup.ad(1165510311) + model.LoginCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510324) + model.InvitationCount.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510300) + model.Award.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510254) + model.InviteJudgment.ToString() + ResourceLookup.ad(1165512091));
            strField.Append(ResourceLookup.ad(1165510263) + model.Number.ToString() + ResourceLookup.ad(1165512091));

            // Commas trimmed, then the shared ID key clause.
            strSQL.Append(strField.ToString().TrimEnd(','));
            strSQL.Append(ResourceLookup.ad(1165510216) + Escape(model.ID) + ResourceLookup.ad(1165512428));
            // true when at least one row was affected.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 查找一条数据
        /// </summary>
        public User UserFind(string id)
        {

            // The escaped id sits between the query fragment and the shared single-key closing
            // fragment. No keyword check is made here.
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendLine(ResourceLookup.ad(1165510198) + Escape(id) + ResourceLookup.ad(1165512428));
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                // Dates are read as DateTime and re-formatted with the format string from
                // ResourceLookup.ad(1165510421) in the current culture, so the model holds text
                // rather than a DateTime.
                if (DataReader.Read())
                {
                    // Each string column is checked for DBNull and becomes null rather than an
                    // empty string, unlike the list readers. Convert.ToInt32 throws on DBNull, so
                    // all five counter columns must be non-NULL for a row to load.
                    return new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString(),
                        EMail = DataReader[ResourceLookup.ad(1165510638)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510638)].ToString(),
                        Phone = DataReader[ResourceLookup.ad(1165510626)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510626)].ToString(),
                        Pwd = DataReader[ResourceLookup.ad(1165510646)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510646)].ToString(),
                        Authentication = DataReader[ResourceLookup.ad(1165510604)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510604)].ToString(),
                        AuthenticationName = DataReader[ResourceLookup.ad(1165510615)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510615)].ToString(),
                        Blockedstate = DataReader[ResourceLookup.ad(1165510590)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510590)].ToString(),
                        Phonestate = DataReader[ResourceLookup.ad(1165510539)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510539)].ToString(),
                        Transfer = DataReader[ResourceLookup.ad(1165510554)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510554)].ToString(),
                        LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]),
                        InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]),
                        InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]),
                        Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]),
                        Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)]),
                        Invitation = DataReader[ResourceLookup.ad(1165510454)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510454)].ToString(),
                        State = DataReader[ResourceLookup.ad(1165512357)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165512357)].ToString(),
                        CreatTime = DataReader[ResourceLookup.ad(1165510405)] == DBNull.Value ? null : Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)),
                        BlockingTime = DataReader[ResourceLookup.ad(1165515003)] == DBNull.Value ? null : Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421))

                    };
                }
                // null when no row matches the id.
                return null;
            }
        }
        /// <summary>
        /// 查找一条数据账户密码
        /// </summary>
        public User UserFind(string mail, string pwd)
        {

            StringBuilder strSQL = new StringBuilder();
            // Both mail and password are escaped. The statement ends with fragment 1165509570, the
            // same one that opens each value in Add.
            strSQL.AppendLine(ResourceLookup.ad(1165514952) + Escape(mail) + ResourceLookup.ad(1165514941) + Escape(pwd) + ResourceLookup.ad(1165509570));
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    // Phone is not read here, so the returned model leaves it unassigned even when
                    // the row has one. The other columns follow the DBNull-to-null rule of
                    // UserFind(id).
                    return new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString(),
                        EMail = DataReader[ResourceLookup.ad(1165510638)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510638)].ToString(),
                        Pwd = DataReader[ResourceLookup.ad(1165510646)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510646)].ToString(),
                        Authentication = DataReader[ResourceLookup.ad(1165510604)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510604)].ToString(),
                        AuthenticationName = DataReader[ResourceLookup.ad(1165510615)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510615)].ToString(),
                        Blockedstate = DataReader[ResourceLookup.ad(1165510590)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510590)].ToString(),
                        Phonestate = DataReader[ResourceLookup.ad(1165510539)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510539)].ToString(),
                        Transfer = DataReader[ResourceLookup.ad(1165510554)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510554)].ToString(),
                        LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]),
                        InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]),
                        InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]),
                        Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]),
                        Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)]),
                        Invitation = DataReader[ResourceLookup.ad(1165510454)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165510454)].ToString(),
                        State = DataReader[ResourceLookup.ad(1165512357)] == DBNull.Value ? null : DataReader[ResourceLookup.ad(1165512357)].ToString(),
                        CreatTime = DataReader[ResourceLookup.ad(1165510405)] == DBNull.Value ? null : Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)),
                        BlockingTime = DataReader[ResourceLookup.ad(1165515003)] == DBNull.Value ? null : Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421))
                    };
                }
                // null when no row matches both values.
                return null;
            }

        }
        /// <summary>
        /// 查找一条数据账户密码
        /// </summary>
        public User UserFind2(string phone, string pwd)
        {

            StringBuilder strSQL = new StringBuilder();
            // Same middle fragment 1165514941 as the mail variant, but with the phone-keyed head
            // 1165514891.
            strSQL.AppendLine(ResourceLookup.ad(1165514891) + Escape(phone) + ResourceLookup.ad(1165514941) + Escape(pwd) + ResourceLookup.ad(1165509570));
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    // These columns use plain ToString(), so a NULL becomes an empty string. The
                    // four columns below are checked for DBNull and left unassigned when NULL.
                    // EMail is never read.
                    var model = new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString(),


                        Phone = DataReader[ResourceLookup.ad(1165510626)].ToString(),
                        Pwd = DataReader[ResourceLookup.ad(1165510646)].ToString(),
                        Authentication = DataReader[ResourceLookup.ad(1165510604)].ToString(),
                        AuthenticationName = DataReader[ResourceLookup.ad(1165510615)].ToString(),
                        Blockedstate = DataReader[ResourceLookup.ad(1165510590)].ToString(),
                        Phonestate = DataReader[ResourceLookup.ad(1165510539)].ToString(),
                        Transfer = DataReader[ResourceLookup.ad(1165510554)].ToString(),
                        LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]),
                        InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]),
                        InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]),
                        Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]),
                        Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)])

                    };
                    // The date columns are formatted with the same format fragment as
                    // UserFind(id), and only when present.
                    if (DataReader[ResourceLookup.ad(1165510405)] != DBNull.Value) { model.CreatTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165515003)] != DBNull.Value) { model.BlockingTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165512357)] != DBNull.Value) { model.State = DataReader[ResourceLookup.ad(1165512357)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510454)] != DBNull.Value) { model.Invitation = DataReader[ResourceLookup.ad(1165510454)].ToString(); }
                    // Only the first matching row is returned.
                    return model;
                }
                // null when phone and password match no row.
                return null;
            }

        }
        /// <summary>
        /// 查找一条数据账户
        /// </summary>
        public User UserFind1(string mail)
        {

            StringBuilder strSQL = new StringBuilder();
            // Uses the same head fragment as UserFind(mail, pwd) but closes with the single-key
            // fragment, so mail alone decides the match.
            strSQL.AppendLine(ResourceLookup.ad(1165514952) + Escape(mail) + ResourceLookup.ad(1165512428));
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    // Only ID is set up front. Every other string is assigned only when its column
                    // is not NULL, so a NULL column leaves that property as the User constructor
                    // left it.
                    var model = new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString()
                    };
                    if (DataReader[ResourceLookup.ad(1165510638)] != DBNull.Value) { model.EMail = DataReader[ResourceLookup.ad(1165510638)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510646)] != DBNull.Value) { model.Pwd = DataReader[ResourceLookup.ad(1165510646)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510604)] != DBNull.Value) { model.Authentication = DataReader[ResourceLookup.ad(1165510604)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510615)] != DBNull.Value) { model.AuthenticationName = DataReader[ResourceLookup.ad(1165510615)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510590)] != DBNull.Value) { model.Blockedstate = DataReader[ResourceLookup.ad(1165510590)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510539)] != DBNull.Value) { model.Phonestate = DataReader[ResourceLookup.ad(1165510539)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510554)] != DBNull.Value) { model.Transfer = DataReader[ResourceLookup.ad(1165510554)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510405)] != DBNull.Value) { model.CreatTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165515003)] != DBNull.Value) { model.BlockingTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165512357)] != DBNull.Value) { model.State = DataReader[ResourceLookup.ad(1165512357)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510454)] != DBNull.Value) { model.Invitation = DataReader[ResourceLookup.ad(1165510454)].ToString(); }

                    // The counters are read after the strings. A NULL counter makes
                    // Convert.ToInt32 throw, so the method fails rather than returning a partial
                    // model.
                    model.LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]);
                    model.InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]);
                    model.InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]);
                    model.Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]);
                    model.Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)]);

                    return model;
                }
                // null when the mail matches no row.
                return null;
            }

        }
        /// <summary>
        /// 查找一条数据账户
        /// </summary>
        public User UserFind2(string phone)
        {

            StringBuilder strSQL = new StringBuilder();
            // The phone-keyed twin of UserFind1, sharing its head fragment with UserFind2(phone,
            // pwd).
            strSQL.AppendLine(ResourceLookup.ad(1165514891) + Escape(phone) + ResourceLookup.ad(1165512428));
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    var model = new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString()
                    };
                    // Same DBNull-guarded assignments as UserFind1, with Phone in place of EMail.
                    if (DataReader[ResourceLookup.ad(1165510626)] != DBNull.Value) { model.Phone = DataReader[ResourceLookup.ad(1165510626)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510646)] != DBNull.Value) { model.Pwd = DataReader[ResourceLookup.ad(1165510646)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510604)] != DBNull.Value) { model.Authentication = DataReader[ResourceLookup.ad(1165510604)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510615)] != DBNull.Value) { model.AuthenticationName = DataReader[ResourceLookup.ad(1165510615)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510590)] != DBNull.Value) { model.Blockedstate = DataReader[ResourceLookup.ad(1165510590)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510539)] != DBNull.Value) { model.Phonestate = DataReader[ResourceLookup.ad(1165510539)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510554)] != DBNull.Value) { model.Transfer = DataReader[ResourceLookup.ad(1165510554)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510405)] != DBNull.Value) { model.CreatTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165515003)] != DBNull.Value) { model.BlockingTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165512357)] != DBNull.Value) { model.State = DataReader[ResourceLookup.ad(1165512357)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510454)] != DBNull.Value) { model.Invitation = DataReader[ResourceLookup.ad(1165510454)].ToString(); }

                    // Counter columns must be non-NULL here as well.
                    model.LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]);
                    model.InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]);
                    model.InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]);
                    model.Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]);
                    model.Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)]);

                    return model;
                }
                // null when the phone matches no row.
                return null;
            }

        }
        /// <summary>
        /// Loads every user row with no filter, and holds all of them in memory at once.
        /// </summary>
        public List<User> UserFindAll()
        {
            StringBuilder strSQL = new StringBuilder(ResourceLookup.ad(1165514848));
            List<User> list = new List<User>();
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                while (DataReader.Read())
                {
                    // Each string column here turns NULL into an empty string through
                    // DBNull.ToString(), and counters still need non-NULL values.
                    var finduser = new User()
                    {
                        ID = DataReader[ResourceLookup.ad(1165509190)].ToString(),
                        EMail = DataReader[ResourceLookup.ad(1165510638)].ToString(),
                        Phone = DataReader[ResourceLookup.ad(1165510626)].ToString(),
                        Pwd = DataReader[ResourceLookup.ad(1165510646)].ToString(),
                        Authentication = DataReader[ResourceLookup.ad(1165510604)].ToString(),
                        AuthenticationName = DataReader[ResourceLookup.ad(1165510615)].ToString(),
                        Blockedstate = DataReader[ResourceLookup.ad(1165510590)].ToString(),
                        Phonestate = DataReader[ResourceLookup.ad(1165510539)].ToString(),
                        Transfer = DataReader[ResourceLookup.ad(1165510554)].ToString(),
                        LoginCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510507)]),
                        InvitationCount = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510522)]),
                        InviteJudgment = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510468)]),
                        Number = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510447)]),
                        Award = Convert.ToInt32(DataReader[ResourceLookup.ad(1165510434)])

                    };
                    // The date columns stay unassigned when NULL.
                    if (DataReader[ResourceLookup.ad(1165510405)] != DBNull.Value) { finduser.CreatTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165510405)]).ToString(ResourceLookup.ad(1165510421)); }
                    if (DataReader[ResourceLookup.ad(1165515003)] != DBNull.Value) { finduser.BlockingTime = Convert.ToDateTime(DataReader[ResourceLookup.ad(1165515003)]).ToString(ResourceLookup.ad(1165510421)); }
                    // State and Invitation are assigned on every row, with a NULL read as an empty
                    // string.
                    if (DataReader[ResourceLookup.ad(1165512357)] != null) { finduser.State = DataReader[ResourceLookup.ad(1165512357)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165510454)] != null) { finduser.Invitation = DataReader[ResourceLookup.ad(1165510454)].ToString(); }

                    list.Add(finduser);
                }
            }
            // An empty list when the table has no rows.
            return list;
        }
        /// <summary>
        ///  添加一条数据
        /// </summary>
        public bool Add(YDVersion model)
        {
            // The same lockstep field/value build as Add(User), reusing its ID field fragment
            // 1165509580. UpdateMD5 is never written here.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            StringBuilder strValue = new StringBuilder();
            if (model.ID != null)
            {
                strField.Append(ResourceLookup.ad(1165509580));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.ID) + ResourceLookup.ad(1165512091));
            }
            // Null Version or DownLoadUrl is omitted from both lists, just as in Add(User).
            if (model.Version != null)
            {
                strField.Append(ResourceLookup.ad(1165514821));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.Version) + ResourceLookup.ad(1165512091));
            }
            if (model.DownLoadUrl != null)
            {
                strField.Append(ResourceLookup.ad(1165514838));
                strValue.Append(ResourceLookup.ad(1165509570) + Escape(model.DownLoadUrl) + ResourceLookup.ad(1165512091));
            }
            // A different head fragment, 1165514787, but the same middle fragment 1165509783 and
            // closing ')' as Add(User).
            strSQL.Append(ResourceLookup.ad(1165514787));
            strSQL.Append(strField.ToString().TrimEnd(','));
            strSQL.Append(')');
            strSQL.Append(ResourceLookup.ad(1165509783));
            strSQL.Append(strValue.ToString().TrimEnd(','));
            strSQL.Append(')');
            // true when at least one row was affected.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public bool Update(YDVersion model)
        {
            // Both fields are always written, null or not, and the row is selected by the escaped
            // ID.
            StringBuilder strSQL = new StringBuilder();
            StringBuilder strField = new StringBuilder();
            strSQL.Append(ResourceLookup.ad(1165514756));
            // A null Version takes the fixed fragment 1165515237 rather than being skipped.
            if (model.Version == null)
            {
                strField.Append(ResourceLookup.ad(1165515237));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165515249) + Escape(model.Version) + ResourceLookup.ad(1165512091));
            }
            if (model.DownLoadUrl == null)
            {
                strField.Append(ResourceLookup.ad(1165515201));
            }
            else
            {
                strField.Append(ResourceLookup.ad(1165515177) + Escape(model.DownLoadUrl) + ResourceLookup.ad(1165512091));
            }
            // Commas trimmed, then the key clause shared with Update(User) and Updates.
            strSQL.Append(strField.ToString().TrimEnd(','));
            strSQL.Append(ResourceLookup.ad(1165510216) + Escape(model.ID) + ResourceLookup.ad(1165512428));
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string id)
        {
            // One head fragment, the escaped id, then 1165509570 as the closing fragment.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append(ResourceLookup.ad(1165515189) + Escape(id) + ResourceLookup.ad(1165509570));
            // true if any row was affected; an id with no row gives false.
            return SqlHelper.ExecuteNonQuery(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000) > 0;
        }
        /// <summary>
        /// 查找一条数据
        /// </summary>
        public YDVersion Find(string id)
        {
            // Unlike YDVersionFind, this makes no keyword check. With no match it returns the
            // freshly constructed YDVersion rather than null, so callers should test ID instead of
            // testing for null.
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendLine(ResourceLookup.ad(1165509267) + Escape(id) + ResourceLookup.ad(1165512428));
            YDVersion model = new YDVersion();
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                if (DataReader.Read())
                {
                    // ID is set only when a row exists; UpdateMD5 is not read.
                    model.ID = DataReader[ResourceLookup.ad(1165509190)].ToString();
                    // A NULL column yields an empty string, since the reader returns DBNull.Value
                    // and DBNull.ToString() is empty.
                    if (DataReader[ResourceLookup.ad(1165509213)] != null) { model.Version = DataReader[ResourceLookup.ad(1165509213)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165509167)] != null) { model.DownLoadUrl = DataReader[ResourceLookup.ad(1165509167)].ToString(); }
                }
            }
            // Returned whether or not a row was read.
            return model;
        }
        /// <summary>
        /// 查找所有数据
        /// </summary>
        public List<YDVersion> FindAll()
        {
            // A fixed query over every version row.
            StringBuilder strSQL = new StringBuilder(ResourceLookup.ad(1165515115));
            List<YDVersion> list = new List<YDVersion>();
            using (IDataReader DataReader = SqlHelper.ExecuteReader(DatabaseConfig.MySqlConnectionString, CommandType.Text, strSQL.ToString(), 1000))
            {
                while (DataReader.Read())
                {
                    // Each row maps only ID, Version and DownLoadUrl; a NULL in either of the
                    // latter two becomes an empty string.
                    var version = new YDVersion() { ID = DataReader[ResourceLookup.ad(1165509190)].ToString() };
                    if (DataReader[ResourceLookup.ad(1165509213)] != null) { version.Version = DataReader[ResourceLookup.ad(1165509213)].ToString(); }
                    if (DataReader[ResourceLookup.ad(1165509167)] != null) { version.DownLoadUrl = DataReader[ResourceLookup.ad(1165509167)].ToString(); }
                    list.Add(version);
                }
            }
            // An empty list when no rows exist.
            return list;
        }
    }
}
