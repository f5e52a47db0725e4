// Stand-in for the native back-end DLL: the data of the platform, broker and quote servers behind
// it, read from the plain files of its data folder, and its settings from the program's config.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    internal static class Settings
    {
        public static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// appSettings "NativeBllDataPath" (relative to the program's folder), else the Data
        /// folder beside NativeBll.dll.
        /// </summary>
        public static string DataPath
        {
            get
            {
                string path = Get("NativeBllDataPath");
                if (!string.IsNullOrEmpty(path))
                {
                    return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
                }
                // CodeBase is the original place of the DLL, also when the test runner shadow-copies it.
                string dll = new Uri(typeof(Settings).Assembly.CodeBase).LocalPath;
                string beside = Path.Combine(Path.GetDirectoryName(dll), "Data");
                return Directory.Exists(beside) ? beside : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            }
        }

        /// <summary>
        /// appSettings "NativeBllTickInterval": milliseconds between two replayed ticks, 0 stops the replay.
        /// </summary>
        public static int TickInterval
        {
            get
            {
                int ms;
                return int.TryParse(Get("NativeBllTickInterval"), out ms) ? ms : 500;
            }
        }
    }

    internal class PlatformUser
    {
        public string User;
        public string Password;
        public string Name;
        public List<string> TradeLogins = new List<string>();
    }

    internal class BrokerAccount
    {
        public string Channel;
        public string Account;
        public string Password;
        public double Capital;

        /// <summary>
        /// The login id of the account, the same for every platform user that adds it.
        /// </summary>
        public string LoginId
        {
            get { return Channel + ":" + Account; }
        }
    }

    internal class BankAccount
    {
        public string Channel;
        public string Account;
        public string BankId;
        public string BranchId;
        public string BankName;
        public string BankAccountNo;
        public double Balance;
        public string BrokerBranchId;
        public string Currency;
        public string Password;
    }

    internal class TickRow
    {
        public TimeSpan Time;
        public double Last;
        public double Volume;
        public double OpenInt;
        public double Bid;
        public double BidVol;
        public double Ask;
        public double AskVol;
    }

    internal class Contract
    {
        public CodeID Code;
        public string Name;
        public double TickSize;
        public double Multiplier;
        public double MarginRate;
        public double Fee;
        public double PreSettle;
        public double LimitRate;
        public List<TickRow> Ticks = new List<TickRow>();

        public double UpperLimit
        {
            get { return Round(PreSettle * (1 + LimitRate)); }
        }

        public double LowerLimit
        {
            get { return Round(PreSettle * (1 - LimitRate)); }
        }

        public double Round(double price)
        {
            return Math.Round(Math.Round(price / TickSize) * TickSize, 6);
        }

        public ContractProperty Property()
        {
            // Tick size = nMinMove * 10^nPriceExponent.
            short exponent = 0;
            while (exponent > -6 && Math.Abs(TickSize / Math.Pow(10, exponent) - Math.Round(TickSize / Math.Pow(10, exponent))) > 1e-9)
            {
                exponent--;
            }
            return new ContractProperty()
            {
                codeId = Code,
                strSymbolName = Name,
                strSymbolDetail = Name,
                strRelativeCode = "",
                strDealTimes = "",
                strExpiredDate = "",
                nContractUnit = (int)Multiplier,
                fBigPointValue = (float)Multiplier,
                fMarginRate = (float)MarginRate,
                nMinMove = (short)Math.Round(TickSize / Math.Pow(10, exponent)),
                nPriceExponent = exponent,
                updateTime = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"))
            };
        }
    }

    internal class BackEndData
    {
        public List<PlatformUser> Users = new List<PlatformUser>();
        public List<TradeChannel> Channels = new List<TradeChannel>();
        public List<BrokerAccount> Accounts = new List<BrokerAccount>();
        public List<BankAccount> Banks = new List<BankAccount>();
        public List<Contract> Contracts = new List<Contract>();
        public List<DirectLinkQuoteServer> QuoteServers = new List<DirectLinkQuoteServer>();

        public static BackEndData Load(string folder)
        {
            BackEndData data = new BackEndData();
            foreach (string[] f in Read(Path.Combine(folder, "Users.csv")))
            {
                data.Users.Add(new PlatformUser()
                {
                    User = f[0],
                    Password = f[1],
                    Name = f[2],
                    TradeLogins = f[3].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList()
                });
            }
            foreach (string[] f in Read(Path.Combine(folder, "Channels.csv")))
            {
                string[] address = f[6].Split(':');
                data.Channels.Add(new TradeChannel()
                {
                    id = f[0],
                    borker = f[1],
                    brokerId = f[2],
                    channeltype = f[3],
                    counterType = f[4],
                    seat = f[5],
                    ipList = new List<string>() { address[0] },
                    port = short.Parse(address[1])
                });
            }
            foreach (string[] f in Read(Path.Combine(folder, "Accounts.csv")))
            {
                data.Accounts.Add(new BrokerAccount() { Channel = f[0], Account = f[1], Password = f[2], Capital = Num(f[3]) });
            }
            foreach (string[] f in Read(Path.Combine(folder, "Banks.csv")))
            {
                data.Banks.Add(new BankAccount()
                {
                    Channel = f[0],
                    Account = f[1],
                    BankId = f[2],
                    BranchId = f[3],
                    BankName = f[4],
                    BankAccountNo = f[5],
                    Balance = Num(f[6]),
                    BrokerBranchId = f[7],
                    Currency = f[8],
                    Password = f[9]
                });
            }
            foreach (string[] f in Read(Path.Combine(folder, "Contracts.csv")))
            {
                Contract c = new Contract()
                {
                    Code = new CodeID(f[1], (ExchangePlace)Enum.Parse(typeof(ExchangePlace), f[0])),
                    Name = f[2],
                    TickSize = Num(f[3]),
                    Multiplier = Num(f[4]),
                    MarginRate = Num(f[5]),
                    Fee = Num(f[6]),
                    PreSettle = Num(f[7]),
                    LimitRate = Num(f[8])
                };
                foreach (string[] t in Read(Path.Combine(folder, "Ticks", c.Code.code + ".csv")))
                {
                    c.Ticks.Add(new TickRow()
                    {
                        Time = TimeSpan.Parse(t[0], CultureInfo.InvariantCulture),
                        Last = Num(t[1]),
                        Volume = Num(t[2]),
                        OpenInt = Num(t[3]),
                        Bid = Num(t[4]),
                        BidVol = Num(t[5]),
                        Ask = Num(t[6]),
                        AskVol = Num(t[7])
                    });
                }
                data.Contracts.Add(c);
            }
            foreach (string[] f in Read(Path.Combine(folder, "QuoteServers.csv")))
            {
                data.QuoteServers.Add(new DirectLinkQuoteServer()
                {
                    ServerName = f[0],
                    QuoteServerType = f[1],
                    BrokerID = f[2],
                    QuoteServer = f[3],
                    TradeType = f[4],
                    TradeServer = "",
                    UserID = "",
                    InvestorID = "",
                    Password = "",
                    ConnectState = ""
                });
            }
            return data;
        }

        public static double Num(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The rows of a comma-separated file, without empty lines and lines starting with '#'.
        /// </summary>
        private static IEnumerable<string[]> Read(string file)
        {
            return File.ReadAllLines(file)
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split(',').Select(s => s.Trim()).ToArray())
                .ToList();
        }
    }
}
