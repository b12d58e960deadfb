/*
 * Base control of the UI tree. Init builds its GameObject and optional handler from a
 * UIControlInfo, and SetParent links it under a container. Realign then places it on screen from
 * the parent's screenRect, so a parent must be realigned before its children. Drawing belongs to
 * the enclosing UIControl_DrawCall, found by walking up the parents, which DrawCallChanged marks
 * dirty.
 */
namespace Priralin
{
	using System;
	using System.Globalization;
	using UnityEngine;

	// Base of every control: made from a UIControlInfo, it has a GameObject under its parent's and a rect on
	// the screen (pixels, origin top left) that Realign works out from the info and the parent's rect.
	public class UIControl
	{
		protected UIControlInfo _info;
		protected UIControl_Container _parent;
		protected GameObject gameObject;
		protected UIControlHandler handler;
		private bool handlerActive = false;
		private Rect _screenRect;

		public UIControlInfo info
		{
			get { return this._info; }
		}

		public UIControl_Container parent
		{
			get { return this._parent; }
		}

		public Rect screenRect
		{
			get { return this._screenRect; }
		}

		public virtual void Init(UIControlInfo info)
		{
			this._info = info;
			this.gameObject = new GameObject(info.id != null ? info.id : info.type);

			if (info.handler != null)
			{
				// Type.GetType needs a full type name, namespace included, that this assembly or
				// the core library can resolve; anything else only logs an error.
				Type handlerType = Type.GetType(info.handler);
				if (handlerType != null && handlerType.IsSubclassOf(typeof(UIControlHandler)))
				{
					this.handler = Activator.CreateInstance(handlerType) as UIControlHandler;
					this.handler.owner = this;
					this.handlerActive = true;
				}
				else
				{
					Debug.LogError("Unknown control handler: " + info.handler);
				}
			}
		}

		public GameObject GetGameObject()
		{
			return this.gameObject;
		}

		public virtual void Update()
		{
			if (this.handlerActive)
			{
				// Once the handler's Update returns false, it is never updated again for this
				// control.
				this.handlerActive = this.handler.Update();
			}
		}

		protected virtual Vector2 GetDefaultSize(Rect parentRect)
		{
			return new Vector2(parentRect.width, parentRect.height);
		}

		public virtual void Realign()
		{
			Rect parentRect = this._parent != null ? this._parent.screenRect : new Rect(0, 0, Screen.width, Screen.height);
			Vector2 size = this.GetDefaultSize(parentRect);
			float[] r = new float[] { 0, 0, size.x, size.y };
			// Missing rect values keep their defaults: with no rect the control sits at 0,0 with
			// GetDefaultSize, the parent's full size here.
			string[] values = this._info.rect != null ? this._info.rect.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
			for (int i = 0; i < values.Length && i < 4; ++i)
			{
				r[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
			}

			if (this._info.align == "center")
			{
				// Centring adds half the free space to the offsets: in a 320 wide parent, a 100
				// wide rect with x 10 starts at 120.
				r[0] += (parentRect.width - r[2]) / 2;
				r[1] += (parentRect.height - r[3]) / 2;
			}
			this._screenRect = UISystem.MakePixelPerfect(new Rect(parentRect.x + r[0], parentRect.y + r[1], r[2], r[3]));

			if (this.gameObject != null)
			{
				// The GameObject gets the parent-relative offset, not the screen position, as it
				// sits under the parent's GameObject.
				this.gameObject.transform.localPosition = new Vector3(r[0], r[1], 0);
			}
		}

		public UIControl_DrawCall GetDrawCall()
		{
			UIControl control = this;
			// A control that is itself a draw call returns itself.
			while (control != null && (control is UIControl_DrawCall) == false)
			{
				control = control._parent;
			}
			return control as UIControl_DrawCall;
		}

		public void DrawCallChanged()
		{
			UIControl_DrawCall drawCall = this.GetDrawCall();
			if (drawCall != null)
			{
				drawCall.SetDirty();
			}
		}

		public void RemoveFromTree()
		{
			if (this._parent != null)
			{
				this._parent.Remove(this);
			}
			if (this.gameObject != null)
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}

		internal void SetParent(UIControl_Container container)
		{
			this._parent = container;
			if (this.gameObject != null)
			{
				this.gameObject.transform.parent = (container != null && container.gameObject != null) ? container.gameObject.transform : null;
			}
		}
	}
}
