/*
 * Holds a generic tree node, BoTree, that keeps its children in a list with a back-link to the
 * parent, plus a separate ReleationData list for links between nodes. AddNode sets the child's
 * parent and appends it, skipping any node already in the list. Remove and RemoveAll change only
 * the child list. Two small holder classes pair a Bar or a CCBase with a list of CCBase items
 * attached to it.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class BoTree<T>
    {
        BoTree<T> parent;           // 父节点
        List<BoTree<T>> nodes;      // 子节点

        public BoTree()
        {
            nodes = new List<BoTree<T>>();
            ReleationData = new List<BoTree<T>>();
        }
        public BoTree(T data)
        {
            this.Data = data;
            nodes = new List<BoTree<T>>();
            ReleationData = new List<BoTree<T>>();
        }

        public BoTree<T> Parent
        {
            get { return parent; }
        }

        //保存节点数据
        public T Data { set; get; }

        //节点间关联关系
        public List<BoTree<T>> ReleationData { set; get; }
        /// <summary>
        /// 获取子节点
        /// </summary>
        public List<BoTree<T>> Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="node"></param>
        public void AddNode(BoTree<T> node)
        {
            // Membership is tested with Contains, so adding the same node twice changes nothing. A
            // node that is already under another parent is re-parented here but is not taken out
            // of the old parent's list.
            if (!nodes.Contains(node))
            {
                node.parent = this;
                nodes.Add(node);
            }
        }
        /// <summary>
        /// Applies the single-node rule to each item in list order. A null list throws when the
        /// foreach starts.
        /// </summary>
        public void AddNode(List<BoTree<T>> nodes)
        {
            foreach (var node in nodes)
            {
                if (!this.nodes.Contains(node))
                {
                    node.parent = this;
                    this.nodes.Add(node);
                }
            }
        }
        /// <summary>
        /// 移除节点
        /// </summary>
        /// <param name="node"></param>
        public void Remove(BoTree<T> node)
        {
            // Only this node's list is edited. The removed child's parent field is not reset, so
            // its Parent still returns this node.
            if (nodes.Contains(node))
            {
                nodes.Remove(node);
            }
        }

        /// <summary>
        /// 移除所有子节点
        /// </summary>
        public void RemoveAll()
        {
            nodes.Clear();
        }
    }

    public class BarStruct
    {
        public BarStruct(Bar _bar, List<CCBase> _releationlist)
        {
            bar = _bar;
            releationlist = _releationlist;
        }

        //自身节点
        public Bar bar;
        //依附节点
        public List<CCBase> releationlist;
    }

    public class CCBaseStruct
    {
        public CCBaseStruct(CCBase _ccBase, List<CCBase> _releationlist)
        {
            ccBase = _ccBase;
            releationlist = _releationlist;
        }

        //自身节点
        public CCBase ccBase;
        //依附节点
        public List<CCBase> releationlist;
    }
}
