/*
 * Defines tree nodes for data binding. A non-generic base holds selection, check, expansion,
 * child-presence and visibility flags, and a generic node adds a typed item, a parent and
 * observable children. Each flag setter raises RaisePropertyChanged only when the value actually
 * changes. The generic node mirrors its typed members into the base ones (Item into ItemBase,
 * Parent into ParentBase, Children into ChildrenBase), so code that only knows the base type can
 * walk the same tree.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace SELREREX.TradePeak.Controls
{
    public abstract class TbTreeNodeBase:TbEntityBase
    {
        #region Property

        public int Level { get; set; }

        /// <summary>
        /// These name constants are passed to RaisePropertyChanged and must match the property
        /// names, or bindings will not refresh.
        /// </summary>
        public const string IsSelectedPropertyName = "IsSelected";
        private bool _isSelected;

        /// <summary> 表示项目是否被选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                RaisePropertyChanged(IsSelectedPropertyName);
            }
        }

        public const string IsCheckedPropertyName = "IsChecked";
        /// <summary>
        /// Nullable, so null gives a third state beside checked and unchecked; a new node starts
        /// unchecked.
        /// </summary>
        private bool? _isChecked = false;

        /// <summary>  
        /// 表示项目的勾选状态
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }

            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                RaisePropertyChanged(IsCheckedPropertyName);
            }
        }

        public const string IsExpandedPropertyName = "IsExpanded";
        private bool _isExpanded;

        /// <summary> 
        /// 表示节点是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }

            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                RaisePropertyChanged(IsExpandedPropertyName);
            }
        }

        public const string HasChildPropertyName = "HasChild";
        private bool _hasChild;

        /// <summary> 
        /// 是否还有子节点
        /// </summary>
        public bool HasChild
        {
            get { return _hasChild; }
            set
            {
                if (_hasChild == value) return;
                _hasChild = value;
                RaisePropertyChanged(HasChildPropertyName);
            }
        }

        public const string VisibilityPropertyName = "Visibility";
        private Visibility _visibility;

        /// <summary> 
        /// 可见属性
        /// </summary>
        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {

                if (_visibility == value) return;

                _visibility = value;
                RaisePropertyChanged(VisibilityPropertyName);
            }
        }

        /// <summary>
        /// ItemBase, ParentBase and ChildrenBase raise no notifications; TbTreeNode&lt;T&gt; writes
        /// them alongside its typed properties.
        /// </summary>
        public object ItemBase { get; set; }

        public TbTreeNodeBase ParentBase { get; set; }

        #endregion

        #region Constructor

        public TbTreeNodeBase()
        {
            // Created empty so the generic node's collection handler can add to it without a null
            // check.
            ChildrenBase = new List<TbTreeNodeBase>();
        }

        #endregion

        public List<TbTreeNodeBase> ChildrenBase { get; set; }

        public TbTreeNodeBase GetSelectedNode()
        {
            return null;
        }

        public IEnumerable<TbTreeNodeBase> GetCheckNodes()
        {
            var lst = new List<TbTreeNodeBase>();
            return lst;
        }
    }

    /// <summary>
    /// 树控件节点类
    /// </summary>
   public class TbTreeNode<T> : TbTreeNodeBase
    {
       public const string ParentPropertyName = "Parent";
        private TbTreeNode<T> _parent;

        /// <summary>
        /// 父节点
        /// </summary>
        public TbTreeNode<T> Parent
        {
            get { return _parent; }

            set
            {
                if (_parent == value) return;
                // Keeps ParentBase on the same node; assigning ParentBase directly does not update
                // Parent.
                ParentBase = _parent = value;
                RaisePropertyChanged(ParentPropertyName);
            }
        }

        public const string ItemPropertyName = "Item";
        private T _item = default(T);

        /// <summary>
        /// 项
        /// </summary>
        public T Item
        {
            get { return _item; }
            set
            {
                // Only a non-null current item is compared, so assigning null over null still
                // raises a notification; for non-null items, Equals decides whether anything
                // changed.
                if ((_item != null) && (_item.Equals(value))) return;
                ItemBase = _item = value;
                RaisePropertyChanged(ItemPropertyName);
            }
        }

        public const string ChildrenPropertyName = "Children";
        private ObservableCollection<TbTreeNode<T>> _children;

        /// <summary>
        /// 子节点列表
        /// </summary>
        public ObservableCollection<TbTreeNode<T>> Children
        {
            get { return _children; }
            set
            {
                if (_children == value) return;
                _children = value;
                RaisePropertyChanged(ChildrenPropertyName);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TbTreeNode{T}"/>.
        /// </summary> 
        public TbTreeNode() : this(default(T))
        {

        }

        #region Constructor

        public TbTreeNode(T data)
        {
            Item = data;
            // HasChild and ChildrenBase are kept in step with this collection by the handler
            // attached next.
            Children = new ObservableCollection<TbTreeNode<T>>();
            Children.CollectionChanged += Children_CollectionChanged;
        }

        void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputed from the count after every change, so HasChild turns false when the last
            // child is removed.
            HasChild = (Children.Count > 0);
            // For a Replace, the new item is added here and the old one is removed below, so
            // replacing child A with B leaves B in ChildrenBase in place of A.
            if (e.NewItems != null )
            {
                foreach (TbTreeNodeBase item in e.NewItems)
                {
                    ChildrenBase.Add(item);
                }
            }
            // Clear raises Reset with no OldItems, so the mirror has to be emptied here.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ChildrenBase.Clear();
            }
            if (e.OldItems != null )
            {
                foreach (TbTreeNodeBase item in e.OldItems)
                {
                    ChildrenBase.Remove(item);
                }
            }
        }

        #endregion
    }
}
