/*
 * Holds the bitmap fonts of one font id, sorted by char size, and picks one for a requested size;
 * FromInfo builds the set from config info.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using UnityEngine;

	public class UIFont
	{
		private List<UIBitmapFont> fontSizes = new List<UIBitmapFont>();

		public string id;

		/// <summary>
		/// Inserts before the first font with a larger charSize, so the list stays ascending and
		/// equal sizes keep their arrival order; e.g. sizes 12, 24 plus 18 gives 12, 18, 24. Null
		/// is ignored.
		/// </summary>
		public void AddBitmapFont(UIBitmapFont bitmapFont)
		{
			if (bitmapFont != null)
			{
				for (int iter = 0; iter < this.fontSizes.Count; ++iter)
				{
					if (bitmapFont.charSize < this.fontSizes[iter].charSize)
					{
						this.fontSizes.Insert(iter, bitmapFont);
						return;
					}
				}
				this.fontSizes.Add(bitmapFont);
			}
		}

		/// <summary>
		/// Takes the first font whose [rangeMin, rangeMax) holds the size, else the last, largest
		/// one; an empty list gives index -1 and throws.
		/// </summary>
		public UIBitmapFont GetBestSize(float desiredSize)
		{
			int indexToUse = this.fontSizes.Count - 1;
			for (int i = 0; i < this.fontSizes.Count; ++i)
			{
				if (this.fontSizes[i].info.rangeMin <= desiredSize &&
				    desiredSize < this.fontSizes[i].info.rangeMax)
				{
					indexToUse = i;
					break;
				}
			}

			return this.fontSizes[indexToUse];
		}

		public static UIFont FromInfo(UIFontInfo fontInfo)
		{
			if (fontInfo == null ||
			    fontInfo.sizes == null ||
			    fontInfo.sizes.Length == 0)
			{
				Debug.LogError("fontInfo is null or doesn't contain any <fontsize /> elements");
				return null;
			}

			UIFont uiFont = new UIFont();
			uiFont.id = fontInfo.id;
			for (int i = 0; i < fontInfo.sizes.Length; ++i)
			{
				uiFont.AddBitmapFont(UIBitmapFont.FromInfo(fontInfo.sizes[i]));
			}

			return uiFont;
		}
	}
}
