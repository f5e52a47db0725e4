/*
 * Shows the condition rows of one ConditionCategory as the bindable ConditionList, which is loaded
 * once in the constructor through ConditionDataHelper. Commands take a row as their parameter. The
 * Greate, Calculate, Deviation and Time commands each flip one boolean flag on that row and ignore
 * a null row. Every command object is built on the first read of its property and reused after
 * that, and no command changes the list itself.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.CommandWpf;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Common;
using CppBllWrapper;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class ConditionListViewModel : ViewModelCore
    {
        #region 命令

        private RelayCommand<ConditionDataEntity> _delConditionCmd;
        public RelayCommand<ConditionDataEntity> DelConditionCmd
        {
            get
            {
                // The ?? assignment builds the command on the first get and returns the same
                // instance afterwards, so every binding that reads this property shares one
                // command; the other command properties below follow the same pattern.
                return _delConditionCmd ?? (_delConditionCmd = new RelayCommand<ConditionDataEntity>(DelConditionCmdExecute));
            }
        }

        void DelConditionCmdExecute(ConditionDataEntity obj)
        {

        }

        private RelayCommand<ConditionDataEntity> _greateCmd;
        public RelayCommand<ConditionDataEntity> GreateCmd
        {
            get
            {
                return _greateCmd ?? (_greateCmd = new RelayCommand<ConditionDataEntity>(GreateCmdExecute));
            }
        }

        private RelayCommand<ConditionDataEntity> _calculateCmd;
        public RelayCommand<ConditionDataEntity> CalculateCmd
        {
            get
            {
                return _calculateCmd ?? (_calculateCmd = new RelayCommand<ConditionDataEntity>(CalculateCmdExecute));
            }
        }

        private RelayCommand<ConditionDataEntity> _deviationCmd;
        public RelayCommand<ConditionDataEntity> DeviationCmd
        {
            get
            {
                return _deviationCmd ?? (_deviationCmd = new RelayCommand<ConditionDataEntity>(DeviationCmdExecute));
            }
        }

        private RelayCommand<ConditionDataEntity> _timeCmd;
        public RelayCommand<ConditionDataEntity> TimeCmd
        {
            get
            {
                return _timeCmd ?? (_timeCmd = new RelayCommand<ConditionDataEntity>(TimeCmdExecute));
            }
        }

        private RelayCommand<ConditionDataEntity> _checkConditionCmd;
        public RelayCommand<ConditionDataEntity> CheckConditionCmd
        {
            get
            {
                return _checkConditionCmd ?? (_checkConditionCmd = new RelayCommand<ConditionDataEntity>(CheckConditionCmdExecute));
            }
        }

        void CheckConditionCmdExecute(ConditionDataEntity obj)
        {
        }
        #endregion
        ObservableCollection<ConditionDataEntity> conditionList = new ObservableCollection<ConditionDataEntity>();
        public ObservableCollection<ConditionDataEntity> ConditionList
        {
            get { return conditionList; }
            set
            {
                conditionList = value;
                // The string must match the property name exactly, or views bound to ConditionList
                // miss the replacement; renaming the property means renaming this string too.
                RaisePropertyChanged("ConditionList");
            }
        }


        /// <summary>
        /// The category is used only to fetch the rows and is not kept afterwards.
        /// </summary>
        public ConditionListViewModel(ConditionCategory conditionCategory)
        {
            InitData(conditionCategory);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitData(ConditionCategory conditionCategory)
        {
            var templist = ConditionDataHelper.GetConditionDataEntity(conditionCategory);
            // This assigns the field, not the property, so no PropertyChanged is raised. That
            // works because it runs inside the constructor, before any view can read
            // ConditionList, and it replaces the empty collection created by the field
            // initializer.
            conditionList = new ObservableCollection<ConditionDataEntity>(templist);
        }

        private void GreateCmdExecute(ConditionDataEntity condEntity)
        {
            // A null parameter, such as a command fired with no row bound, does nothing instead of
            // throwing.
            if (condEntity != null)
            {
                // This is a plain toggle: a row with GreateText true ends up false, and one with
                // false ends up true; CalculateCmdExecute, TimeCmdExecute and DeviationCmdExecute
                // repeat this for their own flags.
                if (condEntity.GreateText)
                {
                    condEntity.GreateText = false;
                }
                else
                {
                    condEntity.GreateText = true;
                }
            }
        }

        private void CalculateCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.CalcText)
                {
                    condEntity.CalcText = false;
                }
                else
                {
                    condEntity.CalcText = true;
                }
            }
        }

        private void TimeCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.TimeText)
                {
                    condEntity.TimeText = false;
                }
                else
                {
                    condEntity.TimeText = true;
                }
            }
        }

        private void DeviationCmdExecute(ConditionDataEntity condEntity)
        {
            if (condEntity != null)
            {
                if (condEntity.DeviationText)
                {
                    condEntity.DeviationText = false;
                }
                else
                {
                    condEntity.DeviationText = true;
                }
            }
        }
    }
}
