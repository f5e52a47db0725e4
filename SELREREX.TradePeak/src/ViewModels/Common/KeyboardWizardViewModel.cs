/*
 * Backs a keyboard lookup window that finds a contract from typed text. Construction copies every
 * contract property from the shared data centre into a master list sorted by code and preselects
 * the first. KeyValueChanged rebuilds the bound list from that master list for each input text,
 * and SendKeyboardCodeId broadcasts the selected contract's code through the messenger. Matching
 * uses codes, names and the letters produced by the nested spelling converter. A duplicate check
 * keeps each contract at most once, in first-match order.
 */
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;
namespace SELREREX.TradePeak.ViewModels.Common
{
    /// <summary>
    /// 键盘精灵视图模型类
    /// </summary>
    public class KeyboardWizardViewModel : BaseGangedViewModel
    {
        #region 成员变量
        /// <summary>
        /// 商品代码集合
        /// </summary>
        private List<ContractProperty> allCustomQuoteCpItemList = new List<ContractProperty>();
        /// <summary>
        /// 商品代码集合
        /// </summary>
        private LockableCollection<ContractProperty> customQuoteCpItemList = new LockableCollection<ContractProperty>();
        /// <summary>
        /// 发消息的窗体
        /// </summary>
        private object sender;
        /// <summary>
        /// 键盘键值
        /// </summary>
        private string keyValue;
        /// <summary>
        /// 选中的商品代码
        /// </summary>
        private ContractProperty selectedCode;
        #endregion
        /// <summary>
        /// 键盘键值
        /// </summary>
        public string KeyValue
        {
            get
            {
                return keyValue;
            }
            set
            {
                keyValue = value;
                RaisePropertyChanged("KeyValue");
            }
        }

        /// <summary>
        /// 选中的商品代码
        /// </summary>
        public ContractProperty SelectedCode
        {
            get
            {
                return selectedCode;
            }
            set
            {
                selectedCode = value;
                RaisePropertyChanged("SelectedCode");
            }
        }
        /// <summary>
        /// 商品代码集合
        /// </summary>
        public LockableCollection<ContractProperty> CustomQuoteCpItemList
        {
            get
            {
                return customQuoteCpItemList;
            }
            set
            {
                customQuoteCpItemList = value;
                RaisePropertyChanged("CustomQuoteCpItemList");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="keyboardValue"></param>
        public KeyboardWizardViewModel(object sender, string keyboardValue)
        {
            this.sender = sender;
            this.keyValue = keyboardValue;

            InitData();
        }
        BLL_GetEnSpell en = new BLL_GetEnSpell();

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // All stops at the first false result, so the lambda always returns true to visit
            // every entry.
            DataManager.Instance.DataCenter.ContractPropertyData.ContractPropertyList.All(it =>
                {
                    allCustomQuoteCpItemList.Add(it.ContractProperty);
                    return true;
                }
                );

            this.allCustomQuoteCpItemList = this.allCustomQuoteCpItemList.OrderBy(cp => cp.codeId.code).ToList();
            // Null when the data centre has no contracts; the bound list itself stays empty until
            // KeyValueChanged first runs.
            this.SelectedCode = this.allCustomQuoteCpItemList.FirstOrDefault();
        }

        /// <summary>
        /// 发送 发送针对产品代码的消息
        /// </summary>
        public void SendKeyboardCodeId()
        {
            // With nothing selected, for example after a filter that matched nothing, no message
            // is sent.
            if (this.SelectedCode == null)
            {
                return;
            }
            KeyboardMessage keyMesg = new KeyboardMessage(sender)
            {
                CodeID = this.SelectedCode.codeId
            };
            // Receivers registered under this message ID get the code together with the window
            // stored by the constructor or SetSender.
            Messenger.Default.Send<KeyboardMessage>(keyMesg, MessageIDs.KeyBoardSprite);
        }

        /// <summary>
        /// 设置显示品种的筛选
        /// </summary>
        /// <param name="keyvaluetxt"></param>
        public void KeyValueChanged(string keyvaluetxt)
        {
            CustomQuoteCpItemList.BeginUpdate();
            this.CustomQuoteCpItemList.Clear();
            // Null or empty text restores the whole master list, already in code order.
            if (string.IsNullOrEmpty(keyvaluetxt))
            {
                allCustomQuoteCpItemList.All(it => { this.CustomQuoteCpItemList.Add(it); return true; });
            }
            else
            {
                foreach (var item in allCustomQuoteCpItemList)
                {
                    // A case-insensitive exact code match is added first so it heads the list: for
                    // input "ab", a contract coded "AB" comes before "AAB" and "ABC" even though
                    // it sorts between them.
                    if (item.codeId.code.ToUpper().Equals(keyvaluetxt.ToUpper()))
                    {
                        AddToContractPropertyList(CustomQuoteCpItemList, item);
                        break;
                    }
                }

                // The code and name pass runs before the spelling pass, so its matches come first,
                // and a contract found by both stays at its earlier position.
                AddfilteredSortedCpList(keyvaluetxt);
                AddfilteredSortedCpList(keyvaluetxt, true);

            }
            CustomQuoteCpItemList.EndUpdate();
            // Selects the top entry, which is the exact code match when there is one, or null when
            // nothing matched.
            SelectedCode = this.CustomQuoteCpItemList.FirstOrDefault();
        }

        /// <summary>
        /// 添加已排序的 符合过滤条件的 合约
        /// </summary>
        /// <param name="keyvaluetxt"></param>
        /// <param name="filterBySpell">是否按拼音搜索</param>
        void AddfilteredSortedCpList(string keyvaluetxt, bool filterBySpell = false)
        {
            // Matches are collected and sorted on their own, so each pass adds its own block in
            // code order below what is already listed.
            List<ContractProperty> tempCpList = new List<ContractProperty>();
            if (filterBySpell)
            {
                foreach (var item in allCustomQuoteCpItemList)
                {
                    // The whole symbol name is converted and the text is tested as a substring of
                    // the result, so "bc" matches a name whose converted letters are "abcd".
                    string val = en.GetChineseSpell(item.strSymbolName);
                    if (val.ToUpper().Contains(keyvaluetxt.ToUpper()))
                    {
                        tempCpList.Add(item);
                    }
                }
            }
            else
            {
                foreach (var item in allCustomQuoteCpItemList)
                {
                    // Matches when the text occurs, ignoring case, in either the contract code or
                    // the symbol name.
                    if (item.codeId.code.ToUpper().Contains(keyvaluetxt.ToUpper()) || item.strSymbolName.ToUpper().Contains(keyvaluetxt.ToUpper()))
                    {
                        tempCpList.Add(item);
                    }
                }
            }


            tempCpList = tempCpList.OrderBy(cp => cp.codeId.code).ToList();
            foreach (var item in tempCpList)
            {
                AddToContractPropertyList(CustomQuoteCpItemList, item);
            }
        }

        /// <summary>
        /// 添加至合约列表
        /// </summary>
        /// <param name="cpItemList"></param>
        /// <param name="contractProperty"></param>
        private void AddToContractPropertyList(LockableCollection<ContractProperty> cpItemList, ContractProperty contractProperty)
        {
            bool hasSameCp = false;
            foreach (var item in cpItemList)
            {
                // Duplicates are found by comparing codeId values with Equals, so a contract
                // already placed by an earlier pass keeps its position.
                if (item.codeId.Equals(contractProperty.codeId))
                {
                    hasSameCp = true;
                    break;
                }
            }
            if (!hasSameCp)
            {
                cpItemList.Add(contractProperty);
            }
        }

        /// <summary>
        /// 设置键盘精灵界面发送消息的窗体
        /// </summary>
        /// <param name="sender"></param>
        public void SetSender(Object sender)
        {
            // Later SendKeyboardCodeId calls carry this window instead of the one given to the
            // constructor.
            this.sender = sender;
        }
        /// <summary>
        /// 汉字转拼音
        /// </summary>
        public class BLL_GetEnSpell
        {

            public string GetChineseSpell(string strText)
            {
                // Each UTF-16 character is converted on its own and the results are joined in
                // order; an empty string gives an empty result.
                int len = strText.Length;
                string myStr = "";
                for (int i = 0; i < len; i++)
                {
                    myStr += getSpell(strText.Substring(i, 1));
                }
                return myStr;
            }
            /// <summary>
            /// 取单个字符的拼音声母
            /// </summary>
            /// <param name="cnChar">单个汉字</param>
            /// <returns>拼音声母</returns>
            private string getSpell(string cnChar)
            {
                // Encoding.Default decides how many bytes a character takes; a one-byte result is
                // returned unchanged, so ASCII digits and letters pass through as typed.
                byte[] arrCN = System.Text.Encoding.Default.GetBytes(cnChar);
                if (arrCN.Length > 1)
                {
                    int area = (short)arrCN[0];
                    int pos = (short)arrCN[1];
                    // The first two bytes form one number, first byte high: bytes 180 and 10 give
                    // 180 × 256 + 10 = 46090.
                    int code = (area << 8) + pos;
                    int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                    // Finds the index whose range runs from its entry up to the next entry, or up
                    // to 55290 for the last; 46090 lies between entries 2 and 3 (45761 and 46318),
                    // so index 2 is chosen.
                    for (int i = 0; i < 26; i++)
                    {
                        int max = 55290;
                        if (i != 25) max = areacode[i + 1];
                        if (areacode[i] <= code && code < max)
                        {
                            byte[] bb = new byte[1];
                            // Index 0 gives "a", so index 2 returns "c".
                            bb[0] = (byte)(i + 97);//对应的ASCII值
                            return System.Text.Encoding.Default.GetString(bb);
                        }
                    }
                    // Codes below the first entry or at 55290 and above fall in no range and
                    // become an asterisk.
                    return "*";
                }
                else return cnChar;
            }
        }
    }
}
