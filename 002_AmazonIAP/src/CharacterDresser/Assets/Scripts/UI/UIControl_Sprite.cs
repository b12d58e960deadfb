namespace Priralin
{
	using UnityEngine;

	// A sprite (spriteId) of a registered texture atlas (atlas); unless its rect says otherwise it has the
	// size of the sprite's frame.
	public class UIControl_Sprite : UIControl
	{
		private bool infoIsUnique = false;

		// The info is shared by every control made from the same config entry: make it this control's own
		// before changing it.
		public UIControlInfo MakeInfoUnique()
		{
			if (this.infoIsUnique == false)
			{
				this._info = this._info.MakeCopy();
				this.infoIsUnique = true;
			}
			return this._info;
		}

		protected override Vector2 GetDefaultSize(Rect parentRect)
		{
			UITextureAtlas atlas = UISystem.GetTextureAtlas(this._info.atlas);
			if (atlas != null && atlas.HasSprite(this._info.spriteId))
			{
				Rect frame = atlas.GetSpriteFrame(this._info.spriteId);
				return new Vector2(frame.width, frame.height);
			}

			Debug.LogError("Sprite not found: " + this._info.atlas + "/" + this._info.spriteId);
			return base.GetDefaultSize(parentRect);
		}
	}
}
