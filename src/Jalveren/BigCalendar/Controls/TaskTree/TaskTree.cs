/*
 * Keeps an ordered list of direct child nodes and exposes list operations over it. The add, insert
 * and remove methods are virtual so TaskTreeNode can override them to set parent links and depth.
 * GetNodeCount recurses through each child's own override to count a whole subtree.
 */
using System;
namespace Jalveren.BigCalendar.Controls.TaskTree
{
    using System.Collections.Generic;

    /// <summary>
    /// 任务树
    /// </summary>
    public class TaskTree
    {
        /// <summary>
        /// Holds direct children only, in display order. Count and the indexer read this list, so
        /// they do not include grandchildren.
        /// </summary>
        protected List<TaskTreeNode> nodes = new List<TaskTreeNode>();

        public TaskTree()
        {
        }

        /// <summary>
        /// 子孙节点数量
        /// </summary>
        public int Count
        {
            get
            {
                return nodes.Count;
            }
        }

        /// <summary>
        /// 子孙节点集合
        /// </summary>
        public TaskTreeNode this[int index]
        {
            get
            {
                return nodes[index];
            }
        }

        /// <summary>
        /// 增加子孙节点
        /// </summary>
        public virtual void Add(TaskTreeNode node)
        {
            nodes.Add(node);
        }

        /// <summary>
        /// 清空子孙节点
        /// </summary>
        public virtual void Clear()
        {
            nodes.Clear();
        }

        /// <summary>
        /// 插入子孙节点
        /// </summary>
        public virtual void Insert(int index,TaskTreeNode node)
        {
            nodes.Insert(index, node);
        }

        /// <summary>
        /// 搜索子孙节点
        /// </summary>
        public virtual int IndexOf(TaskTreeNode node)
        {
            return nodes.IndexOf(node);
        }

        /// <summary>
        /// 移除子孙节点
        /// </summary>
        public virtual bool Remove(TaskTreeNode node)
        {
            return nodes.Remove(node);
        }

        /// <summary>
        /// 移除子孙节点
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            nodes.RemoveAt(index);
        }

        /// <summary>
        /// 获得当前节点下的子孙节点数量
        /// </summary>
        /// <param name="includeSubTrees">是否包括孙子</param>
        /// <returns></returns>
        public virtual int GetNodeCount(bool includeSubTrees)
        {
            // For two children where the first has three descendants, passing true gives
            // (3+1)+(0+1)=5 and passing false gives 2.
            int count = 0;
            foreach (TaskTreeNode node in nodes )
            {
                if (includeSubTrees)
                    count += node.GetNodeCount(includeSubTrees);
                count++;
            }
            return count;
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        public enum CheckState
        {
            /// <summary>
            /// Unchecked follows Checked and so takes the value 2.
            /// </summary>
            Checked = 1,
            Unchecked,
        }
    }
}
