/*
 * Reads an atlas description from Resources into sprite frame rects by name, then loads the
 * texture named in its meta from the same resource folder. UIControl_Sprite asks it whether a
 * sprite exists and how large its frame is.
 */
namespace Priralin
{
	using System.Collections.Generic;
	using System.Text.Json;
	using UnityEngine;

	// A texture atlas: the sprite frames from its JSON description and the texture it names.
	//	{ "frames": { "star_empty": { "frame": { "x": 0, "y": 0, "w": 64, "h": 64 } }, ... },
	//	  "meta": { "image": "UIAtlasTexture" } }
	// The image is a resource path relative to the description's folder.
	public class UITextureAtlas
	{
		public Texture2D texture;

		private Dictionary<string, Rect> frames = new Dictionary<string, Rect>();
		private string imagePath;

		public static UITextureAtlas CreateFromResourcePath(string resourcePath)
		{
			// Null when no text asset is found; a texture that fails to load still leaves the
			// atlas, with texture null.
			TextAsset textAsset = Resources.Load(resourcePath) as TextAsset;
			if (textAsset == null)
			{
				return null;
			}

			UITextureAtlas atlas = UITextureAtlas.CreateFromJson(textAsset.text);
			if (atlas != null && atlas.imagePath != null)
			{
				// The folder keeps its trailing slash: "UI/Atlases/Main" gives "UI/Atlases/", and
				// a path with no slash gives an empty folder.
				int lastSlash = resourcePath.LastIndexOf('/');
				string folder = lastSlash >= 0 ? resourcePath.Substring(0, lastSlash + 1) : string.Empty;
				atlas.texture = Resources.Load(folder + atlas.imagePath, typeof(Texture2D)) as Texture2D;
			}
			return atlas;
		}

		public static UITextureAtlas CreateFromJson(string json)
		{
			// A missing property or a value of the wrong kind throws; the catch logs it and
			// returns null, so no partly filled atlas is returned.
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					UITextureAtlas atlas = new UITextureAtlas();
					foreach (JsonProperty sprite in document.RootElement.GetProperty("frames").EnumerateObject())
					{
						JsonElement frame = sprite.Value.GetProperty("frame");
						// A sprite name that appears twice keeps its last frame.
						atlas.frames[sprite.Name] = new Rect(frame.GetProperty("x").GetSingle(), frame.GetProperty("y").GetSingle(),
							frame.GetProperty("w").GetSingle(), frame.GetProperty("h").GetSingle());
					}
					JsonElement meta;
					// meta is optional; without it imagePath stays null and no texture is loaded.
					if (document.RootElement.TryGetProperty("meta", out meta))
					{
						atlas.imagePath = meta.GetProperty("image").GetString();
					}
					return atlas;
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError("Unable to parse texture atlas: " + e.Message);
				return null;
			}
		}

		public bool HasSprite(string spriteId)
		{
			return spriteId != null && this.frames.ContainsKey(spriteId);
		}

		public Rect GetSpriteFrame(string spriteId)
		{
			// Throws for an unknown id, so callers check HasSprite first, as UIControl_Sprite
			// does.
			return this.frames[spriteId];
		}
	}
}
