/*
 * Base for condition-editing view models, exposing lazily created commands that each act on a
 * single ConditionDataEntity passed as the parameter. Delete and check do nothing here unless a
 * subclass overrides them, and the four other commands each flip one display flag on the entity.
 * RestoreConfigCondition lets a subclass put saved conditions back into its initial list by
 * matching ConditionId.
 */
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Entity;
using System.Collections.ObjectModel;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class BaseConditionDataViewModel : ViewModelCore
    {
        /// <summary>
        /// 删除自定义条件命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> delConditionCmd;
        public RelayCommand<ConditionDataEntity> DelConditionCmd
        {
            get
            {
                // Created on first access and reused, so every binding gets the same command
                // instance.
                return this.delConditionCmd ?? (this.delConditionCmd = new RelayCommand<ConditionDataEntity>(DelConditionCmdExecute));
            }
        }
        /// <summary>
        /// Empty here, so the delete command has an effect only when a subclass overrides this
        /// method.
        /// </summary>
        protected virtual void DelConditionCmdExecute(ConditionDataEntity condEntity)
        { }

        /// <summary>
        /// 选择自定义条件命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> checkConditionCmd;
        public RelayCommand<ConditionDataEntity> CheckConditionCmd
        {
            get
            {
                return this.checkConditionCmd ?? (this.checkConditionCmd = new RelayCommand<ConditionDataEntity>(CheckConditionCmdExecute));
            }
        }
        /// <summary>
        /// Empty here as well; a subclass override decides what checking a condition does.
        /// </summary>
        protected virtual void CheckConditionCmdExecute(ConditionDataEntity condEntity)
        { }

        /// <summary>
        /// 初始化价格条件默认值命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> greateCmd;
        public RelayCommand<ConditionDataEntity> GreateCmd
        {
            get
            {
                return this.greateCmd ?? (this.greateCmd = new RelayCommand<ConditionDataEntity>(GreateCmdExecute));
            }
        }
        /// <summary>
        /// Flips GreateText: true becomes false and false becomes true, and a null entity is
        /// ignored. The calculate, time and deviation handlers below do the same for CalcText,
        /// TimeText and DeviationText.
        /// </summary>
        protected virtual void GreateCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.GreateText)
                {
                    condEntity.GreateText = false;
                    return;
                }

                condEntity.GreateText = true;
            }
        }

        /// <summary>
        /// 初始化价格条件默认值命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> calculateCmd;
        public RelayCommand<ConditionDataEntity> CalculateCmd
        {
            get
            {
                return this.calculateCmd ?? (this.calculateCmd = new RelayCommand<ConditionDataEntity>(CalculateCmdExecute));
            }
        }
        protected virtual void CalculateCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.CalcText)
                {
                    condEntity.CalcText = false;
                    return;
                }

                condEntity.CalcText = true;
            }
        }

        /// <summary>
        /// 初始化特定时间条件默认值命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> timeCmd;
        public RelayCommand<ConditionDataEntity> TimeCmd
        {
            get
            {
                return this.timeCmd ?? (this.timeCmd = new RelayCommand<ConditionDataEntity>(TimeCmdExecute));
            }
        }
        protected virtual void TimeCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.TimeText)
                {
                    condEntity.TimeText = false;
                    return;
                }

                condEntity.TimeText = true;
            }
        }

        /// <summary>
        /// 初始化价格偏离条件默认值命令。
        /// </summary>
        private RelayCommand<ConditionDataEntity> deviationCmd;
        public RelayCommand<ConditionDataEntity> DeviationCmd
        {
            get
            {
                return this.deviationCmd ?? (this.deviationCmd = new RelayCommand<ConditionDataEntity>(DeviationCmdExecute));
            }
        }
        protected virtual void DeviationCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.DeviationText)
                {
                    condEntity.DeviationText = false;
                    return;
                }

                condEntity.DeviationText = true;
            }
        }

        /// <summary>
        /// Each entry of initConditionList is replaced in place by the entry of configConditionList
        /// with the same ConditionId, so the list keeps its order and length. Entries with no match
        /// stay, and with several matches the last one in configConditionList wins. A null config
        /// list does nothing.
        /// </summary>
        protected void RestoreConfigCondition(ObservableCollection<ConditionDataEntity> initConditionList, ObservableCollection<ConditionDataEntity> configConditionList)
        {
            if (configConditionList == null)
            {
                return;
            }

            for (int i = 0; i < initConditionList.Count; i++)
            {
                foreach (ConditionDataEntity condEntity in configConditionList)
                {
                    if (condEntity.ConditionId == initConditionList[i].ConditionId)
                    {
                        // Only existing slots of the initial list are assigned and nothing is
                        // inserted, so config conditions whose ConditionId is not in the initial
                        // list are left out.
                        initConditionList[i] = condEntity;
                    }
                }
            }
        }

        public BaseConditionDataViewModel()
        { }
    }
}
