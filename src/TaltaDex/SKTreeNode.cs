using System.Collections.Generic;

namespace TaltaDex
{
	/// <summary>
	/// Tree node holding a value; a node made with a parent is added to the parent's children.
	/// </summary>
	public class SKTreeNode<T>
	{
		public T value { get; set; }
		public SKTreeNode<T> parent { get; set; }
		public List<SKTreeNode<T>> children { get; set; } = new List<SKTreeNode<T>>();

		public SKTreeNode(T value)
		{
			this.value = value;
		}

		public SKTreeNode(T value, SKTreeNode<T> parent) : this(value)
		{
			this.parent = parent;
			parent.children.Add(this);
		}
	}
}
