// Stand-in for the native back-end DLL: its entry point (ITradeServiceClr) and the platform
// server behind it, with the platform users and the trade login users each of them keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class TradeService : ITradeServiceClr
    {
        /// <summary>
        /// One lock for all the state of the back end. Callbacks are never run under it.
        /// </summary>
        internal readonly object Sync = new object();
        internal readonly BackEndData Data;
        internal readonly MarketDataCenter Quotes;
        internal readonly TradeCenter Broker;
        internal readonly TradeAccountConfig Config;
        private readonly ChuringTool churingTool;
        private readonly ModelTrading modelTrading;
        private readonly MultiPlaceOrder multiPlaceOrder;
        private readonly AdjustPosition adjustPosition;

        private PlatformUser currentUser;
        /// <summary>
        /// The login ids that GetTradeAccountList shows: the platform user's, and broker-only logins.
        /// </summary>
        private readonly List<string> sessionLogins = new List<string>();
        private readonly Dictionary<string, string> loginNotes = new Dictionary<string, string>();
        internal readonly List<string[]> SoftNotes = new List<string[]>();

        public TradeService()
        {
            lock (Sync)
            {
                Data = BackEndData.Load(Settings.DataPath);
                Config = new TradeAccountConfig(this);
                Quotes = new MarketDataCenter(this);
                Broker = new TradeCenter(this);
                churingTool = new ChuringTool(this);
                modelTrading = new ModelTrading(this);
                multiPlaceOrder = new MultiPlaceOrder(this);
                adjustPosition = new AdjustPosition(this);
            }
        }

        internal static CallResult Ok()
        {
            return new CallResult(0, "");
        }

        internal static CallResult Error(int code, string msg)
        {
            return new CallResult(code, msg);
        }

        public IAdjustPositionClr GetAdjustPosition()
        {
            return adjustPosition;
        }

        public IChuringToolClr GetChuringTool()
        {
            return churingTool;
        }

        public IMarketDataCenter GetMarketDataCenter()
        {
            return Quotes;
        }

        public IModelTradingClr GetModelTrading()
        {
            return modelTrading;
        }

        public IMultiPlaceOrderClr GetMultiPlaceOrder()
        {
            return multiPlaceOrder;
        }

        public ITradeAccountConfigClr GetTradeAccountConfig()
        {
            return Config;
        }

        public ITradeCenterClr GetTradeCenter()
        {
            return Broker;
        }

        public CallResult MTPLogin(string userId, string password)
        {
            lock (Sync)
            {
                PlatformUser user = Data.Users.FirstOrDefault(u => u.User == userId);
                if (user == null)
                {
                    return Error(1, "用户不存在");
                }
                if (user.Password != password)
                {
                    return Error(2, "密码错误");
                }
                if (currentUser != null && currentUser != user)
                {
                    sessionLogins.Clear();
                }
                currentUser = user;
                foreach (string id in user.TradeLogins.Where(id => !sessionLogins.Contains(id)))
                {
                    sessionLogins.Add(id);
                }
                return Ok();
            }
        }

        public CallResult MTPRegistry(UserRegData userReg)
        {
            lock (Sync)
            {
                if (userReg == null || string.IsNullOrEmpty(userReg.userID) || string.IsNullOrEmpty(userReg.password))
                {
                    return Error(1, "用户名和密码不能为空");
                }
                if (Data.Users.Any(u => u.User == userReg.userID))
                {
                    return Error(2, "用户已存在");
                }
                Data.Users.Add(new PlatformUser() { User = userReg.userID, Password = userReg.password, Name = userReg.name ?? "" });
                return Ok();
            }
        }

        public CallResult ChangePassword(string oldPassword, string newPassword)
        {
            lock (Sync)
            {
                if (currentUser == null)
                {
                    return Error(1, "未登录");
                }
                if (currentUser.Password != oldPassword)
                {
                    return Error(2, "原密码错误");
                }
                if (string.IsNullOrEmpty(newPassword))
                {
                    return Error(3, "新密码不能为空");
                }
                currentUser.Password = newPassword;
                return Ok();
            }
        }

        public CallResult MTPSetSoftNote(string userId, string advises, string qqnum, string phone)
        {
            lock (Sync)
            {
                if (string.IsNullOrEmpty(advises))
                {
                    return Error(1, "意见不能为空");
                }
                SoftNotes.Add(new[] { userId, advises, qqnum, phone });
                return Ok();
            }
        }

        public CallResult MTPSetLoginUserNote(string interId, string note)
        {
            lock (Sync)
            {
                if (interId == null || Broker.Find(interId) == null)
                {
                    return Error(1, "账户不存在");
                }
                loginNotes[interId] = note ?? "";
                return Ok();
            }
        }

        /// <summary>
        /// Ends the session: the trade accounts are logged out and the quote side disconnects.
        /// </summary>
        public CallResult MTPExit()
        {
            lock (Sync)
            {
                Broker.LogoutAll();
                Quotes.Disconnect();
                currentUser = null;
                sessionLogins.Clear();
                return Ok();
            }
        }

        public CallResult InitSystem()
        {
            lock (Sync)
            {
                if (currentUser == null)
                {
                    return Error(1, "未登录");
                }
                Quotes.Connect();
                return Ok();
            }
        }

        public CallResult MarketQuotationLogin(string userId, string password)
        {
            lock (Sync)
            {
                PlatformUser user = Data.Users.FirstOrDefault(u => u.User == userId);
                if (user == null || user.Password != password)
                {
                    return Error(2, "行情登录失败: 用户名或密码错误");
                }
                Quotes.Connect();
                return Ok();
            }
        }

        /// <summary>
        /// Compares the given version with appSettings "LatestVersion"; a newer one must be
        /// installed from appSettings "UpdateUrl".
        /// </summary>
        public CallResult CheckVersion(string ip, string verion, out UpdateInfo updateInfo)
        {
            updateInfo = new UpdateInfo() { Force = false, updateUrl = "" };
            Version latest;
            Version installed;
            if (!Version.TryParse(Settings.Get("LatestVersion") ?? "", out latest))
            {
                return Error(1, "版本服务器未配置");
            }
            if (!Version.TryParse(verion ?? "", out installed))
            {
                return Error(2, "版本号无效: " + verion);
            }
            if (latest > installed)
            {
                updateInfo.Force = true;
                updateInfo.updateUrl = Settings.Get("UpdateUrl") ?? "";
            }
            return Ok();
        }

        public CallResult GetTradeChannelList(out List<TradeChannel> tradeChannelList)
        {
            lock (Sync)
            {
                tradeChannelList = Data.Channels.Select(c => Copy.Of(c)).ToList();
                return Ok();
            }
        }

        public CallResult AddTradeLoginUser(LoginAccountIn loginUser)
        {
            lock (Sync)
            {
                if (currentUser == null)
                {
                    return Error(1, "未登录");
                }
                if (loginUser == null || string.IsNullOrEmpty(loginUser.loginUserId))
                {
                    return Error(2, "账户不能为空");
                }
                if (!Data.Channels.Any(c => c.id == loginUser.tradeChannelId))
                {
                    return Error(3, "经纪商不存在");
                }
                string id = loginUser.tradeChannelId + ":" + loginUser.loginUserId;
                if (currentUser.TradeLogins.Contains(id))
                {
                    return Error(4, "账户已存在");
                }
                currentUser.TradeLogins.Add(id);
                sessionLogins.Add(id);
                return Ok();
            }
        }

        public CallResult RemoveTradeLoginUser(InterLoginId interLoginUserId)
        {
            lock (Sync)
            {
                if (currentUser == null || !currentUser.TradeLogins.Remove(interLoginUserId.id))
                {
                    return Error(1, "账户不存在");
                }
                sessionLogins.Remove(interLoginUserId.id);
                Broker.Logout(interLoginUserId);
                return Ok();
            }
        }

        /// <summary>
        /// A broker-only login: the account joins the session and logs in at once.
        /// </summary>
        public CallResult NoneRegistryLogin(TradeUser tradeAcc, TradeChannel tradeChannel, string password)
        {
            lock (Sync)
            {
                if (tradeAcc == null || tradeChannel == null)
                {
                    return Error(1, "请选择经纪商和账户");
                }
                string id = tradeChannel.id + ":" + tradeAcc.logInUser;
                TradeCenter.Account acc = Broker.Find(id);
                if (acc == null)
                {
                    return Error(2, "账户不存在");
                }
                if (acc.Data.Password != password)
                {
                    return Error(3, "密码错误");
                }
                CallResult result = Broker.Login(new InterLoginId(id), password);
                if (result.Succcess && !sessionLogins.Contains(id))
                {
                    sessionLogins.Add(id);
                }
                if (result.Succcess)
                {
                    // The session has no platform user for InitSystem or MarketQuotationLogin.
                    Quotes.Connect();
                }
                return result;
            }
        }

        /// <summary>
        /// The trade login users of the session, with their login state.
        /// </summary>
        internal List<TradeUser> TradeUsers()
        {
            List<TradeUser> users = new List<TradeUser>();
            foreach (string id in sessionLogins)
            {
                string[] parts = id.Split(new[] { ':' }, 2);
                TradeChannel channel = Data.Channels.FirstOrDefault(c => c.id == parts[0]);
                TradeCenter.Account acc = Broker.Find(id);
                string note;
                loginNotes.TryGetValue(id, out note);
                users.Add(new TradeUser()
                {
                    accountIndex = new InterLoginId(id),
                    logInUser = parts.Length > 1 ? parts[1] : "",
                    investor = parts.Length > 1 ? parts[1] : "",
                    tradeChannelId = parts[0],
                    broker = channel == null ? "" : channel.brokerId,
                    seat = channel == null ? "" : channel.seat,
                    loginUserNote = note ?? "",
                    IsLogin = acc != null && acc.IsLogin
                });
            }
            return users;
        }
    }
}
