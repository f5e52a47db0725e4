/*
 * Builds a tree of TbTreeNode objects from a flat list, using a caller-supplied selector that
 * picks an item's children from the full list. BuildTree recurses depth first, and
 * BuildSoundItemTree applies it to sound items under a synthetic root whose SoundID is "-1".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SELREREX.Utility.Sound;
using SELREREX.TradePeak.Controls;

namespace SELREREX.TradePeak.Common
{
    public static class TreeHelper  
    {
        /// <summary>
        /// 生成树型门类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemsAll">全部T类型集合</param>
        /// <param name="parent">父节点</param>
        /// <param name="childrenProperty">T类型相应的集合</param>
        public static void BuildTree<T>(IEnumerable<T> itemsAll, TbTreeNode<T> parent, Func<IEnumerable<T>, T, IEnumerable<T>> childrenProperty)
        {
            //统计各节点实例
            var children = childrenProperty.Invoke(itemsAll, parent.Item);

            //判断是否是叶子节点(没有子节点 直接推算才叶子节点)
            if (children == null || !children.Any())
            {
                // Leaf case: the node's Children collection is left untouched.
                return;
            }
            TbTreeNode<T> node;
            foreach (var item in children)
            {
                node = new TbTreeNode<T>();
                node.Parent = parent;
                node.Item = item;
                node.Level = parent.Level + 1;
                // The child's whole subtree is built before the child is attached, so each node is
                // added to its parent already complete. Parent links that loop back on themselves
                // make this recursion never end.
                BuildTree<T>(itemsAll, node, childrenProperty);
                // Children keep the order in which the selector returns them.
                parent.Children.Add(node);
            }
        }

        /// <summary>
        /// 生成声音树
        /// </summary>
        /// <param name="soundList">全部声音集合</param>
        /// <returns>根节点</returns>
        public static TbTreeNode<SoundItem> BuildSoundItemTree(IEnumerable<SoundItem> soundList)
        {
            TbTreeNode<SoundItem> rootNode = new TbTreeNode<SoundItem>();
            // Items whose ParentID is "-1" become top-level nodes. Items whose ParentID matches no
            // SoundID reached from this root are left out of the tree.
            rootNode.Item = new SoundItem() { Title = "所有声音", SoundID = "-1" };

            BuildTree<SoundItem>(soundList, rootNode, (sounds, parent) => sounds.Where(s => s.ParentID.Equals(parent.SoundID)));
            return rootNode;
        }
    }
}
