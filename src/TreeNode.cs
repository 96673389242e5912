/*
 * Generic tree node that holds a model value and an ordered list of child nodes, which AddChild
 * creates and returns.
 */
using System.Collections.Generic;
using UnityEngine;

class TreeNode<T> {
    private List < TreeNode<T> > Children;
    public TreeNode(T model) {
        this.model = model;
        Children = new List <TreeNode<T>>();
    }

    public T model {
        get;
        set;
    }

    public TreeNode<T> AddChild(T model) {
        TreeNode <T> oTreeNode = new TreeNode<T>(model);
        Children.Add(oTreeNode);
        return oTreeNode;
    }

    public TreeNode<T> getChild(TreeNode<T> childToFind) {
        foreach (TreeNode <T> child in Children)
        {
            // This compares by reference, so only the node instance passed in is found; any other
            // node returns null.
            if (child == childToFind) {
                return child;
            }
        }
        return null;
    }

    // retrieve all children of current node

    public List<TreeNode<T>> getAllChildren() {
        return Children;
    }
}
