/*
 * Serializable holder for one login: user name, password, whether to save the password, and a
 * trade channel ID, each a plain property over a private field.
 */
using System;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// [Serializable] lets runtime serializers write the four private fields behind these
    /// properties.
    /// </summary>
    [Serializable]
    public class UserEntity
    {
        private string userName;
        private string password;
        private bool isSavePassword;
        private string tradeChannelId;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public bool IsSavePassword
        {
            get { return isSavePassword; }
            set { isSavePassword = value; }
        }

        public string TradeChannelId
        {
            get { return tradeChannelId; }
            set { tradeChannelId = value; }
        }
    }
}
