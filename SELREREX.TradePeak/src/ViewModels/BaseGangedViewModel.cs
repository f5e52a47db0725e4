/*
 * Links view models into groups so that a message sent by one reaches the others in the same
 * group. Each model starts in GangedGroup1; SelectGroupCmd toggles a group and CancelAllGroupCmd
 * clears all groups, and both cascade into SubGangedViewModelList. A model stays subscribed to the
 * messenger while it is in at least one group. It ignores its own messages and handles matching
 * ones in ReceiveGangedMsg on a background task. The latest message per group is kept in a static
 * dictionary shared by all instances, which GetGangedMsg reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels
{
    public abstract class BaseGangedViewModel : ViewModelCore, IGanged
    {
        public BaseGangedViewModel()
        {
            RegisterGangedGroup(GroupID.GangedGroup1);
        }

        private ObservableCollection<GroupID> groupIds = new ObservableCollection<GroupID>();
        public ObservableCollection<GroupID> GroupIds
        {
            get { return groupIds; }
            // The setter only notifies when given a new instance, which is why the register
            // methods assign a fresh copy instead of changing the collection in place.
            private set { if (groupIds == value) return; groupIds = value; RaisePropertyChanged("GroupIds"); }
        }

        /// <summary>
        /// Children receive every group toggle and clear made on this model.
        /// </summary>
        private List<BaseGangedViewModel> subGangedViewModelList = new List<BaseGangedViewModel>();
        public List<BaseGangedViewModel> SubGangedViewModelList
        {
            get { return subGangedViewModelList; }
        }

        #region Cmd
        private RelayCommand cancelAllGroupCmd;
        public RelayCommand CancelAllGroupCmd
        {
            get
            {
                if (cancelAllGroupCmd == null)
                {
                    cancelAllGroupCmd = new RelayCommand(UnRegisterAllGangedGroup);
                }
                return cancelAllGroupCmd;
            }
        }

        private RelayCommand<GroupID> selectGroupCmd;
        public RelayCommand<GroupID> SelectGroupCmd
        {
            get
            {
                if (selectGroupCmd == null)
                {
                    selectGroupCmd = new RelayCommand<GroupID>(RegisterGangedGroup);
                }
                return selectGroupCmd;
            }
        }
        #endregion

        public void SendGangedMsg(GangedMsg gangedMsg)
        {
            // A model in no group sends nothing and records nothing.
            if (groupIds.Count == 0)
            {
                return;
            }

            // Stored under the message's own group IDs, not this model's, replacing any earlier
            // message for each of those groups.
            foreach (GroupID groupId in gangedMsg.GroupIds)
            {
                if (currentGangedMsgs.ContainsKey(groupId))
                {
                    currentGangedMsgs[groupId] = gangedMsg;
                }
                else
                {
                    currentGangedMsgs.Add(groupId, gangedMsg);
                }
            }
            // Set before sending so this model's own handler can recognise the message and skip
            // it.
            gangedMsg.Sender = this;
            Messenger.Default.Send<GangedMsg>(gangedMsg, MessageIDs.GangedGroup);
        }


        /// <summary>
        /// Called on a background task, not the UI thread, so overrides must marshal any UI
        /// updates.
        /// </summary>
        public virtual void ReceiveGangedMsg(GangedMsg gangedMsg)
        {

        }

        /// <summary>
        /// Toggles membership: an absent group is added and a present one removed. The messenger
        /// subscription follows the count, added at 0→1 and dropped at 1→0; for example, {G1} plus
        /// G2 keeps one subscription, and removing G1 then G2 unsubscribes.
        /// </summary>
        private void RegisterGangedGroup(GroupID groupId)
        {
            if (GroupIds == null)
            {
                groupIds = new ObservableCollection<GroupID>();
            }
            if (!GroupIds.Contains(groupId))
            {
                groupIds.Add(groupId);
                if (groupIds.Count == 1)
                {
                    Messenger.Default.Register<GangedMsg>(this, MessageIDs.GangedGroup, (gm) =>
                    {
                        // The message is handled only if it shares at least one group with this
                        // model's current groups.
                        bool contain = gm.GroupIds.Any<GroupID>(id =>
                        {
                            return GroupIds.Contains(id);
                        });
                        // The check compares instances, so only messages sent by this model
                        // itself are ignored.
                        if (object.ReferenceEquals(gm.Sender, this))
                        { //如果消息发送者是自己,则不接收
                            return;
                        }
                        if (contain)
                        {
                            new Task(new Action(() =>
                            {
                                ReceiveGangedMsg(gm);
                            })).Start();
                        }
                    });
                }
            }
            else
            {
                groupIds.Remove(groupId);
                if (groupIds.Count == 0)
                {
                    Messenger.Default.Unregister<GangedMsg>(this, MessageIDs.GangedGroup);
                }
            }
            GroupIds = new ObservableCollection<GroupID>(groupIds);
            foreach (BaseGangedViewModel baseGangedViewModel in SubGangedViewModelList)
            {
                // Each child toggles based on its own membership, so a child already in the group
                // leaves it.
                baseGangedViewModel.SelectGroupCmd.Execute(groupId);
            }
        }

        /// <summary>
        /// 批量取消联动
        /// </summary>
        private void UnRegisterAllGangedGroup()
        {
            // Clearing also unsubscribes and cascades to every child.
            groupIds.Clear();
            GroupIds = new ObservableCollection<GroupID>(groupIds);

            Messenger.Default.Unregister<GangedMsg>(this, MessageIDs.GangedGroup);
            foreach (BaseGangedViewModel baseGangedViewModel in SubGangedViewModelList)
            {
                baseGangedViewModel.CancelAllGroupCmd.Execute(null);
            }
        }

        /// <summary>
        /// 获取当前联动信息
        /// </summary>
        /// <returns></returns>
        protected GangedMsg GetGangedMsg()
        {
            // Returns the stored message of the first of this model's groups, in GroupIds order,
            // that has one; otherwise it returns a new message carrying this model's own GroupIds
            // collection.
            GangedMsg gangedMsg = GroupIds.Where(groupId =>
            {
                return currentGangedMsgs.ContainsKey(groupId);
            }).Select(groupId =>
            {
                return currentGangedMsgs[groupId];
            }).FirstOrDefault();

            if (gangedMsg == null)
            {
                gangedMsg = new GangedMsg()
                {
                    GroupIds = this.GroupIds
                };
            }
            return gangedMsg;
        }

        /// <summary>
        /// 各联动组当前的联动信息
        /// </summary>
        private static Dictionary<GroupID, GangedMsg> currentGangedMsgs = new Dictionary<GroupID, GangedMsg>();

        public override void Cleanup()
        {
            base.Cleanup();
            // After base cleanup, groups are cleared here and in the children, then each child is
            // cleaned up recursively.
            UnRegisterAllGangedGroup();
            foreach (BaseGangedViewModel baseGangedViewModel in SubGangedViewModelList)
            {
                baseGangedViewModel.Cleanup();
                baseGangedViewModel.UnRegisterAllGangedGroup();
            }
        }

    }
}
