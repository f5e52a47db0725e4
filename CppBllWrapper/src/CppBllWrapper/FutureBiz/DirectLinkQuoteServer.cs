/*
 * Holds one server connection entry as plain strings: server names and types, broker and investor
 * identifiers, login fields, quote and trade server addresses, and a connection state text.
 */
namespace CppBllWrapper.FutureBiz
{
    public class DirectLinkQuoteServer
    {
        public string ServerName { get; set; }
        public string TradeType { get; set; }
        public string BrokerID { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }
        public string QuoteServer { get; set; }

        public string QuoteServerType { get; set; }

        public string TradeServer { get; set; }
        public string InvestorID { get; set; }
        public string ConnectState { get; set; }
    };
}
