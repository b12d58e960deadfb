namespace Priralin
{
	using UnityEngine;

	// The root container of one draw call: it covers the screen, its GameObject sits under the UI root
	// (UISystemRoot), and it lays its controls out again whenever they change or the screen does.
	public class UIControl_DrawCall : UIControl_Container
	{
		public int interactionPriority = 0;

		private bool dirty = true;
		private int screenWidth = 0;
		private int screenHeight = 0;

		public override void Init(UIControlInfo info)
		{
			base.Init(info);

			if (info.priority != null)
			{
				this.interactionPriority = int.Parse(info.priority);
			}
		}

		public void SetDirty()
		{
			this.dirty = true;
		}

		public override void Update()
		{
			if (this.gameObject != null && this.gameObject.transform.parent == null && UISystemRoot.root != null)
			{
				this.gameObject.transform.parent = UISystemRoot.root.transform;
			}

			base.Update();

			if (this.dirty || this.screenWidth != Screen.width || this.screenHeight != Screen.height)
			{
				this.dirty = false;
				this.screenWidth = Screen.width;
				this.screenHeight = Screen.height;
				this.Realign();
			}
		}
	}
}
