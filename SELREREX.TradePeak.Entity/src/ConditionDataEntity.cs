/*
 * Bindable wrapper around a ConditionData record plus view-state flags: selection, enablement,
 * deletability and four text-visibility switches, along with the condition's category and id.
 * Every setter stores the value and raises PropertyChanged with the property's name, even when the
 * value is unchanged, so bound views refresh on each assignment.
 */
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class ConditionDataEntity : ObservableEntity
    {
        /// <summary>
        /// Starts with an empty ConditionData, so bindings that read through ConditionData get an
        /// object rather than null.
        /// </summary>
        public ConditionDataEntity()
        {
            this.conditionData = new ConditionData();
        }

        /// <summary>
        /// Uses the given record as is, so a null argument leaves ConditionData null.
        /// </summary>
        public ConditionDataEntity(ConditionData conditionData)
        {
            this.conditionData = conditionData;
        }

        private ConditionData conditionData;
        public ConditionData ConditionData
        {
            get { return this.conditionData; }
            set
            {
                this.conditionData = value;
                RaisePropertyChanged("ConditionData");
            }
        }

        private bool isChecked = false;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                this.isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// The four text flags start true, while IsChecked, IsEnabled and CanDelete start false.
        /// </summary>
        private bool greateText = true;
        public bool GreateText
        {
            get { return greateText; }
            set
            {
                greateText = value;
                RaisePropertyChanged("GreateText");
            }
        }

        private bool calcText = true;
        public bool CalcText
        {
            get { return calcText; }
            set
            {
                calcText = value;
                RaisePropertyChanged("CalcText");
            }
        }

        private bool deviationText = true;
        public bool DeviationText
        {
            get { return deviationText; }
            set
            {
                deviationText = value;
                RaisePropertyChanged("DeviationText");
            }
        }

        private bool timeText = true;
        public bool TimeText
        {
            get { return timeText; }
            set
            {
                timeText = value;
                RaisePropertyChanged("TimeText");
            }
        }

        private bool isEnabled = false;
        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                this.isEnabled = value;
                this.RaisePropertyChanged("IsEnabled");
            }
        }

        private bool canDelete;
        public bool CanDelete
        {
            get { return canDelete; }
            set
            {
                canDelete = value;
                RaisePropertyChanged("CanDelete");
            }
        }

        /// <summary>
        /// Category and id are held apart from ConditionData, so setting one does not update the
        /// other.
        /// </summary>
        private ConditionCategory conditionCategory;
        public ConditionCategory ConditionCategory
        {
            get { return conditionCategory; }
            set
            {
                conditionCategory = value;
                RaisePropertyChanged("ConditionCategory");
            }
        }

        private ConditionID conditionId;
        public ConditionID ConditionId
        {
            get { return conditionId; }
            set
            {
                conditionId = value;
                RaisePropertyChanged("ConditionId");
            }
        }
    }
}
