/*
 * Carries a message between linked views: its kind, the sender and the selection it shares, such
 * as groups, trade accounts and a contract code.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.ViewModels
{
    public class GangedMsg
    {
        public ObservableCollection<GroupID> GroupIds { get; set; }

        public GangedType GangedType { get; set; }

        public List<TradeAccountEntity> TradeAccounts { get; set; }

        public CppBllWrapper.CodeID ContractCodeId { get; set; }

        public object Sender { get; set; }

        public object Extra { get; set; }
    }
}
