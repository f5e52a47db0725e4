/*
 * Carries a CodeID entered through the keyboard helper to sub-views as an MVVM Light message; the
 * sender is set at construction and CodeID is assigned afterwards.
 */
namespace SELREREX.TradePeak.Common
{
    /*====================键盘精灵与子界面通信消息类==================*/
    using GalaSoft.MvvmLight.Messaging;
    using CppBllWrapper;
    /// <summary>
    /// 键盘精灵与子界面的通信消息类
    /// </summary>
    public class KeyboardMessage : MessageBase
    {
        public KeyboardMessage(object sender)
        {
            this.Sender = sender;
        }


        /// <summary>
        /// CodeID 消息内容, 该属性包含了键盘精灵输入的代码内容
        /// </summary>
        public CodeID CodeID
        {
            get;
            set;
        }
    }


}
