namespace Priralin
{
	using System.Collections.Generic;

	public delegate void UIControlEventHandler(UIControl sender);

	// A container that is clicked when a tap is released inside it (see UI.Update): it calls the handlers
	// added to it, then its control handler's OnClick. A disabled button ignores taps.
	public class UIControl_Button : UIControl_Container
	{
		private bool _enabled = true;
		private List<UIControlEventHandler> handlers = new List<UIControlEventHandler>();

		public bool enabled
		{
			get { return this._enabled; }
			set
			{
				this._enabled = value;
				this.DrawCallChanged();
			}
		}

		public void AddHandler(object target, UIControlEventHandler eventHandler)
		{
			this.handlers.Add(eventHandler);
		}

		public void RemoveAllHandlers()
		{
			this.handlers.Clear();
		}

		public void SetTextInChildLabels(string text)
		{
			for (int i = 0; i < this.children.Count; ++i)
			{
				UIControl_Label label = this.children[i] as UIControl_Label;
				if (label != null)
				{
					label.text = text;
				}
			}
		}

		public void Click()
		{
			UIControlEventHandler[] called = this.handlers.ToArray();
			for (int i = 0; i < called.Length; ++i)
			{
				called[i](this);
			}
			if (this.handler != null)
			{
				this.handler.OnClick();
			}
		}
	}
}
