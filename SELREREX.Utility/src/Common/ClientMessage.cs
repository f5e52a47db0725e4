using System;
using GalaSoft.MvvmLight.Messaging;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Messages for the user. They go through the messenger, so any thread may send them; the
    /// application decides how to show them.
    /// </summary>
    public static class ClientMessage
    {
        /// <summary>
        /// Token of the busy-status messages, kept apart from the notices.
        /// </summary>
        private const string StatusToken = "StatusInfo";

        /// <summary>
        /// Sends a notice to whoever registered for IndicatorInfo without a token (the App).
        /// </summary>
        public static void ShowMessage(string message)
        {
            Messenger.Default.Send(new IndicatorInfo { Title = "提示", StatusInfo = message, StatusType = IndicatorStatus.ShowMessage });
        }

        /// <summary>
        /// Registers for the busy-status messages only; notices do not reach this action.
        /// </summary>
        public static void RegisterStatusInfo<T>(object recipient, Action<T> action)
        {
            Messenger.Default.Register<T>(recipient, StatusToken, action);
        }
    }
}
