namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	// The root of the UI: updates its draw calls and turns taps (mouse button 0, which touches also drive)
	// into button clicks. A button is clicked when a tap pressed on it is released inside it. Draw calls of a
	// higher interactionPriority take taps first; currentInteractionPriority is the priority of the draw call
	// whose button is being pressed (0 when none is).
	public class UI
	{
		private List<UIControl_DrawCall> drawCalls = new List<UIControl_DrawCall>();
		private UIControl_Button pressedButton = null;
		private bool wasDown = false;
		private int _currentInteractionPriority = 0;

		public int currentInteractionPriority
		{
			get { return this._currentInteractionPriority; }
		}

		public void Add(UIControl_DrawCall drawCall)
		{
			if (drawCall == null)
			{
				Debug.LogError("Cannot add a null draw call");
				return;
			}

			int index = 0;
			while (index < this.drawCalls.Count && this.drawCalls[index].interactionPriority >= drawCall.interactionPriority)
			{
				++index;
			}
			this.drawCalls.Insert(index, drawCall);
		}

		public void Update()
		{
			UIControl_DrawCall[] updated = this.drawCalls.ToArray();
			for (int i = 0; i < updated.Length; ++i)
			{
				updated[i].Update();
			}

			bool down = Input.GetMouseButton(0);
			Vector2 point = Input.mousePosition;
			point.y = Screen.height - point.y;

			if (down && this.wasDown == false)
			{
				this.pressedButton = null;
				for (int i = 0; i < this.drawCalls.Count && this.pressedButton == null; ++i)
				{
					this.pressedButton = this.drawCalls[i].FindButtonAt(point);
					if (this.pressedButton != null)
					{
						this._currentInteractionPriority = this.drawCalls[i].interactionPriority;
					}
				}
			}
			else if (down == false && this.wasDown && this.pressedButton != null)
			{
				UIControl_Button button = this.pressedButton;
				this.pressedButton = null;
				this._currentInteractionPriority = 0;
				if (button.enabled && button.GetDrawCall() != null && button.screenRect.Contains(point))
				{
					button.Click();
				}
			}
			this.wasDown = down;
		}
	}
}
