/*
 * Messenger message that hands a BaseUserControl to its receivers, with a Sender that outside code
 * can set.
 */
using SELREREX.TradePeak.Views.Common;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Common
{

    public class ToolBarMessage : MessageBase
    {
        public ToolBarMessage(BaseUserControl uc)
            : base()
        {
            UserControl = uc;
        }

        /// <summary>
        /// Re-declares Sender with a public setter that passes through to MessageBase, whose own
        /// setter is protected.
        /// </summary>
        public new object Sender
        {
            get { return base.Sender; }
            set { base.Sender = value; }
        }

        public BaseUserControl UserControl { get; set; }

    }

}
