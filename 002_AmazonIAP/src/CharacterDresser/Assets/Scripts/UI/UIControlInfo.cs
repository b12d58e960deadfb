namespace Priralin
{
	using System.Collections.Generic;
	using System.Xml.Serialization;

	// One <control /> element of a UI config. A control whose type is not a registered control type takes the
	// registered control of that id as its base: what it leaves unset, and the base's children it doesn't
	// override, come from the base.
	public class UIControlInfo
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public string handler;
		[XmlAttribute] public string metadata;
		[XmlAttribute] public string rect;		// "x y width height" in pixels, from the parent's top left
		[XmlAttribute] public string align;		// "center": centred in the parent, rect x/y then offset it
		[XmlAttribute] public string atlas;
		[XmlAttribute] public string spriteId;
		[XmlAttribute] public string text;
		[XmlAttribute] public string priority;

		[XmlElement("control")] public UIControlInfo[] children;

		private string ownType;
		private UIControlInfo _baseInfo;
		private List<UIControlInfo> childrenToIgnore = new List<UIControlInfo>();

		[XmlAttribute]
		public string type
		{
			get { return this._baseInfo != null ? this._baseInfo.type : this.ownType; }
			set { this.ownType = value; }
		}

		[XmlIgnore]
		public UIControlInfo baseInfo
		{
			get { return this._baseInfo; }
			set
			{
				this._baseInfo = value;
				if (value != null)
				{
					if (this.handler == null) this.handler = value.handler;
					if (this.metadata == null) this.metadata = value.metadata;
					if (this.rect == null) this.rect = value.rect;
					if (this.align == null) this.align = value.align;
					if (this.atlas == null) this.atlas = value.atlas;
					if (this.spriteId == null) this.spriteId = value.spriteId;
					if (this.text == null) this.text = value.text;
					if (this.priority == null) this.priority = value.priority;
				}
			}
		}

		public void AddChildToIgnore(UIControlInfo child)
		{
			this.childrenToIgnore.Add(child);
		}

		public List<UIControlInfo> GetCombinedChildren()
		{
			List<UIControlInfo> combined = new List<UIControlInfo>();
			if (this._baseInfo != null)
			{
				foreach (UIControlInfo child in this._baseInfo.GetCombinedChildren())
				{
					if (this.childrenToIgnore.Contains(child) == false)
					{
						combined.Add(child);
					}
				}
			}
			if (this.children != null)
			{
				combined.AddRange(this.children);
			}
			return combined;
		}

		public UIControlInfo FindCombinedChild(string childId)
		{
			foreach (UIControlInfo child in this.GetCombinedChildren())
			{
				if (child.id == childId)
				{
					return child;
				}
			}
			return null;
		}

		public UIControlInfo MakeCopy()
		{
			return this.MemberwiseClone() as UIControlInfo;
		}
	}
}
