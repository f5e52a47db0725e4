/*
 * Wraps one quote-server record for data binding and derives a display IP and port from the
 * record's address string. The constructor and SetDirectLinkQuoteServer run the same path: copy
 * the name and type, pick the IP by the shape of the address text, then read the port from
 * whatever follows that IP. Every public setter raises a property change, so bound views refresh
 * as each value is derived. StrIsInt is the helper that chooses which IP rule applies.
 */
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Text.RegularExpressions;


namespace SELREREX.TradePeak.Models
{
    public class ServerEntity : ObservableEntity
    {
        /// <summary>
        /// The wrapped record is kept in this field, and callers read and change it through the
        /// field directly. Assigning it here raises no change notification; only the QuoteServer
        /// setter does.
        /// </summary>
        public DirectLinkQuoteServer quoteServer;
        public DirectLinkQuoteServer QuoteServer
        {
            get { return quoteServer; }
            set { quoteServer = value; this.RaisePropertyChanged("QuoteServer"); }
        }
        public ServerEntity(DirectLinkQuoteServer directLinkQuoteServer)
        {
            SetDirectLinkQuoteServer(directLinkQuoteServer);
        }
         
        string serverName;
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; RaisePropertyChanged("ServerName"); }
        }
        string serverIP;
        public string ServerIP
        {
            get { return serverIP; }
            set { serverIP = value; RaisePropertyChanged("ServerIP"); }
        }
        int serverPort;
        public int ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; RaisePropertyChanged("ServerPort"); }
        }
        string serverType;
        public string ServerType
        {
            get { return serverType; }
            set { serverType = value; RaisePropertyChanged("ServerType"); }
        }

        int delayTime;
        /// <summary>
        /// 延迟时间
        /// </summary>
        public int DelayTime
        {
            get { return delayTime; }
            set { delayTime = value; RaisePropertyChanged("DelayTime"); }
        }
        /// <summary>
        /// A null argument returns at once, leaving every earlier value in place. Otherwise
        /// ServerIP is set before the port step, because that step searches the raw address for the
        /// serverIP field.
        /// </summary>
        public void SetDirectLinkQuoteServer(DirectLinkQuoteServer directLinkQuoteServer)
        {
            if (directLinkQuoteServer == null)
            {
                return;
            }
            quoteServer = directLinkQuoteServer;
            this.ServerName = quoteServer.ServerName;
            this.ServerType = quoteServer.QuoteServerType;
            var quoteServerStr = quoteServer.QuoteServer; 
            // A non-empty address goes through three rules: all digits, text containing "tcp", or
            // any other text. An empty address falls to the regex below.
            if (quoteServerStr.Length > 0) 
            {
                if (StrIsInt(quoteServerStr))
                {
                    // Formatting a regex Match with "{0}" gives the matched text, or an empty
                    // string when no dotted IPv4 address is found.
                    this.ServerIP = string.Format("{0}", Regex.Match(quoteServer.QuoteServer,
                              @"\b(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?))\b"));
                }
                else
                {
                    if (quoteServerStr.Contains("tcp"))
                    { 
                        this.ServerIP = string.Format("{0}", Regex.Match(quoteServer.QuoteServer,
                                             @"\b(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?))\b"));
                    }
                    else
                    {
                        // Without "tcp", the host is whatever comes before the first colon. For
                        // example, "quote.host:7000" gives "quote.host", so a host name is
                        // accepted here as well as an IP.
                        string[] Address_List = quoteServer.QuoteServer.Split(':');
                        this.ServerIP = Address_List[0];
                    }  
                }
            }
            else
            {
                this.ServerIP = string.Format("{0}", Regex.Match(quoteServer.QuoteServer,
                              @"\b(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?))\b"));
            }
            
            int startIndex = quoteServer.QuoteServer.IndexOf(serverIP);
            int endIndex = startIndex + serverIP.Length;
            // When the IP runs to the very end of the string, there is nothing after it to read,
            // and ServerPort keeps its previous value.
            if (startIndex >= 0 && endIndex < quoteServer.QuoteServer.Length)
            {
                var ipStr = quoteServer.QuoteServer.Substring(endIndex);
                ipStr = Regex.Replace(ipStr, @"[^\d]", "");
                int i;
                // If no digits remain, or the number is too large for int, TryParse leaves i at 0
                // and the port becomes 0.
                int.TryParse(ipStr, out i);
                this.ServerPort = i;
            }
        }
        /// <summary>
        /// Returns true only for a non-empty string whose every character is numeric. Char.IsNumber
        /// accepts any Unicode numeric character, not just 0-9.
        /// </summary>
        public static bool StrIsInt(string Str)
        {
            bool b = true;
            if (Str != "")
            {
                for (int i = 0; i < Str.Length; i++)
                {
                    if (!Char.IsNumber(Str, i))
                    {//判断是否是数字
                        b = false;
                        break;
                    }
                }
            }
            else
            {
                b = false;
            }
            return b;
        }
    }
}
