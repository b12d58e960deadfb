namespace Priralin
{
	using UnityEngine;

	// One size of a UIFont: the <fontsize /> element it was made from and the font it loaded.
	public class UIBitmapFont
	{
		public UIFontSizeInfo info;
		public Font font;

		public float charSize
		{
			get { return this.info.charSize; }
		}

		public static UIBitmapFont FromInfo(UIFontSizeInfo sizeInfo)
		{
			if (sizeInfo == null)
			{
				return null;
			}

			UIBitmapFont bitmapFont = new UIBitmapFont();
			bitmapFont.info = sizeInfo;
			if (sizeInfo.resourcePath != null)
			{
				bitmapFont.font = Resources.Load(sizeInfo.resourcePath, typeof(Font)) as Font;
			}
			return bitmapFont;
		}
	}
}
