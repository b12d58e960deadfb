/*
 * Keeps an ordered list of child controls, built from the info's children at Init, and keeps each
 * child's parent in step with that list through Add and Remove. Lookups by id, tree visits and hit
 * tests walk this list, the hit test from the last child to the first. Update and Realign run the
 * container's own step first and then pass down to each child.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	// A control holding child controls, drawn in order (the last on top).
	public class UIControl_Container : UIControl
	{
		protected List<UIControl> children = new List<UIControl>();

		public override void Init(UIControlInfo info)
		{
			base.Init(info);

			foreach (UIControlInfo childInfo in info.GetCombinedChildren())
			{
				UIControl child = UISystem.CreateControl<UIControl>(childInfo);
				if (child != null)
				{
					// Passing false skips realigning each child as it is created; Add still calls
					// DrawCallChanged for every child.
					this.Add(child, false);
				}
			}
		}

		public void Add(UIControl control, bool realign, int index = -1)
		{
			if (control == null)
			{
				Debug.LogError("Cannot add a null control to " + this._info.id);
				return;
			}

			// Taking the control out of its old parent first keeps it in one list at a time.
			// Re-adding it to this same container moves it, so the index counts positions after it
			// was removed.
			if (control.parent != null)
			{
				control.parent.Remove(control);
			}
			// A negative or too large index appends: with 3 children, index -1 or 5 both become 3.
			if (index < 0 || index > this.children.Count)
			{
				index = this.children.Count;
			}
			this.children.Insert(index, control);
			control.SetParent(this);

			if (realign)
			{
				control.Realign();
			}
			this.DrawCallChanged();
		}

		internal void Remove(UIControl control)
		{
			// SetParent(null) runs only when the control really was in this list, so removing a
			// control held elsewhere changes nothing.
			if (this.children.Remove(control))
			{
				this.DrawCallChanged();
				control.SetParent(null);
			}
		}

		public void RemoveAll()
		{
			// Removes from the end; the loop ends only once RemoveFromTree takes each last child
			// out of this list.
			while (this.children.Count > 0)
			{
				this.children[this.children.Count - 1].RemoveFromTree();
			}
		}

		public T FindControl<T>(string id, bool recursive = false) where T : UIControl
		{
			for (int i = 0; i < this.children.Count; ++i)
			{
				if (this.children[i].info.id == id)
				{
					return this.children[i] as T;
				}
			}

			// Direct children are all checked before any grandchild, so a shallow match wins. A
			// first match of the wrong type returns null at once without searching further.
			for (int i = 0; recursive && i < this.children.Count; ++i)
			{
				UIControl_Container container = this.children[i] as UIControl_Container;
				T found = container != null ? container.FindControl<T>(id, true) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public VisitResult VisitControls(UIControlVisitor visitor, int depth)
		{
			// A copy lets the visitor add or remove children during the walk. A result other than
			// Continue or Abort visits the control but not its children.
			UIControl[] visited = this.children.ToArray();
			for (int i = 0; i < visited.Length; ++i)
			{
				VisitResult result = visitor.Visit(visited[i], depth);
				if (result == VisitResult.Abort)
				{
					return result;
				}

				UIControl_Container container = visited[i] as UIControl_Container;
				if (result == VisitResult.Continue && container != null &&
				    container.VisitControls(visitor, depth + 1) == VisitResult.Abort)
				{
					return VisitResult.Abort;
				}
			}
			return VisitResult.Continue;
		}

		internal UIControl_Button FindButtonAt(Vector2 point)
		{
			// Goes from the topmost child down and tries a container's descendants before the
			// container itself, so the innermost, topmost button under the point wins. Controls
			// that are not containers are never hit.
			for (int i = this.children.Count - 1; i >= 0; --i)
			{
				UIControl_Container container = this.children[i] as UIControl_Container;
				if (container == null)
				{
					continue;
				}

				UIControl_Button button = container.FindButtonAt(point);
				if (button != null)
				{
					return button;
				}
				if (container is UIControl_Button && container.screenRect.Contains(point))
				{
					return container as UIControl_Button;
				}
			}
			return null;
		}

		public override void Update()
		{
			base.Update();

			// Copied because an Update may move or remove children; a child that left this
			// container during the loop is skipped.
			UIControl[] updated = this.children.ToArray();
			for (int i = 0; i < updated.Length; ++i)
			{
				if (updated[i].parent == this)
				{
					updated[i].Update();
				}
			}
		}

		public override void Realign()
		{
			base.Realign();

			for (int i = 0; i < this.children.Count; ++i)
			{
				this.children[i].Realign();
			}
		}
	}
}
