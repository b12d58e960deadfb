/*
 * Static registry for the UI: type names map to control factories, and loaded configs add control
 * infos, texture atlases, fonts and colors keyed by id. RegisterConfig stores each control info
 * only after SetupBaseControls links it to a base, so a control whose type names another control
 * needs that control registered earlier, in an earlier config or earlier in the same array.
 * CreateControl later finds the info by id, builds the control with the factory for its type and
 * calls Init. Registering an id or type twice replaces the old entry with a warning.
 */
namespace Priralin
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public static class UISystem
	{
		/// <summary>
		/// When true, MakePixelPerfect rounds each rect field to a whole number; otherwise rects
		/// pass through unchanged.
		/// </summary>
		public static bool pixelPerfect = false;

		public delegate UIControl UIControlCreate();

		private static Dictionary<string, UIControlCreate> creators = new Dictionary<string, UIControlCreate>();
		private static Dictionary<string, UIControlInfo> controlInfos = new Dictionary<string, UIControlInfo>();
		private static Dictionary<string, UITextureAtlas> atlases = new Dictionary<string, UITextureAtlas>();
		private static Dictionary<string, UIFont> fonts = new Dictionary<string, UIFont>();
		private static Dictionary<string, UIColorInfo> colors = new Dictionary<string, UIColorInfo>();

		public delegate void AtlasChangedCallback(string atlasPath);

		public static AtlasChangedCallback atlasChangedCallback = null;

		/// <summary>
		/// Registers the built-in control types; "add_to" builds the same container as "container".
		/// </summary>
		static UISystem ()
		{
			UISystem.RegisterCreator("sprite", delegate () { return new UIControl_Sprite(); });
			UISystem.RegisterCreator("nineslice", delegate() { return new UIControl_NineSlice(); });
			UISystem.RegisterCreator("container", delegate() { return new UIControl_Container(); });
			UISystem.RegisterCreator("add_to", delegate() { return new UIControl_Container(); });
			UISystem.RegisterCreator("label", delegate() { return new UIControl_Label(); });
			UISystem.RegisterCreator("button", delegate() { return new UIControl_Button(); });
			UISystem.RegisterCreator("drawcall", delegate() { return new UIControl_DrawCall(); });
			UISystem.RegisterCreator("scrollpane", delegate() { return new UIControl_ScrollPane(); });
			UISystem.RegisterCreator("grid", delegate() { return new UIControl_Grid(); });
			UISystem.RegisterCreator("prefab", delegate() { return new UIControl_Prefab(); });
			UISystem.RegisterCreator("togglebutton", delegate() { return new UIControl_ToggleButton(); });
		}

		public static Rect MakePixelPerfect (Rect r)
		{
			if (UISystem.pixelPerfect)
			{
				r.x = Mathf.RoundToInt(r.x);
				r.y = Mathf.RoundToInt(r.y);
				r.width = Mathf.RoundToInt(r.width);
				r.height = Mathf.RoundToInt(r.height);
			}
			return r;
		}

		public static void RegisterCreator(string type, UIControlCreate factoryMethod)
		{
			if (factoryMethod == null)
			{
				Debug.LogError("Cannot register null factoryMethod!");
				return;
			}


			// A duplicate type is replaced, not rejected, so a later registration can override a
			// built-in factory.
			if (UISystem.creators.ContainsKey(type))
			{
				Debug.LogWarning("Control type '" + type + "' already registered");
			}
			UISystem.creators[type] = factoryMethod;
		}

		public static bool RegisterConfig (string configFilePath)
		{
			TextAsset asset = Resources.Load(configFilePath) as TextAsset;

			if (UISystem.RegisterConfig(asset) == true)
			{
				return true;
			}


			Debug.LogError("Unable to load config " + configFilePath );
			return false;
		}

		public static bool RegisterConfig(TextAsset asset)
		{
			UIConfig config = UIConfig.Load(asset);

			if (config != null)
			{
				// A control that fails base setup is skipped, while the rest of the array is still
				// registered.
				for (int i = 0; config.controls != null && i < config.controls.Length; i++)
				{
					UIControlInfo info = config.controls[i];

					if (info != null && info.id != null)
					{
						if (UISystem.controlInfos.ContainsKey(info.id))
						{
							Debug.LogWarning("A control with id '" + info.id + "' was already registered and will be replaced.");
						}

						if (UISystem.SetupBaseControls(info) == false)
						{
							continue;
						}
						UISystem.controlInfos[info.id] = info;
					}
				}

				for (int i = 0; config.atlases != null && i < config.atlases.Length; ++i)
				{
					UITextureAtlasInfo atlasInfo = config.atlases[i];
					UISystem.RegisterAtlas(atlasInfo.resourcePath, atlasInfo.id);
				}

				for (int i = 0; config.fonts != null && i < config.fonts.Length; ++i)
				{
					UIFontInfo fontInfo = config.fonts[i];
					if (fontInfo != null && fontInfo.id != null)
					{
						if (UISystem.fonts.ContainsKey(fontInfo.id))
						{
							Debug.LogWarning("A font with id '" + fontInfo.id + "' was already registered and will be replaced.");
						}
						// UIFont.FromInfo logs and returns null for a font without sizes; that
						// null is stored, so GetFont then returns null for this id.
						UISystem.fonts[fontInfo.id] = UIFont.FromInfo(fontInfo);
					}
				}

				for (int i = 0; config.colors != null && i < config.colors.Length; ++i)
				{
					UIColorInfo color = config.colors[i];
					if (color != null && color.id != null)
					{
						if (UISystem.colors.ContainsKey(color.id))
						{
							Debug.LogWarning("A color with id '" + color.id + "' was already registered and will be replaced.");
						}
						UISystem.colors[color.id] = color;
					}
				}

				return true;
			}


			Debug.LogError("Unable to load config");
			return false;
		}

		/// <summary>
		/// Loads the atlas from a resource path and stores it under the given id; a null or empty
		/// argument fails before any load.
		/// </summary>
		public static bool RegisterAtlas(string resourcePath, string id)
		{
			if (resourcePath == null || resourcePath.Length == 0 ||
			    id == null || id.Length == 0)
			{
				Debug.LogError("Unable to register atlas: " + resourcePath + " " + id);
				return false;
			}

			UITextureAtlas atlas = UITextureAtlas.CreateFromResourcePath(resourcePath);

			if (atlas != null)
			{
				return UISystem.RegisterAtlas(atlas, id);
			}

			Debug.LogError("Unable to load atlas: " + resourcePath);
			return false;
		}

		public static bool RegisterAtlas(TextAsset textAsset, string id)
		{
			if (textAsset == null || id == null || id.Length <= 0)
			{
				Debug.LogError("Unable to register texture atlas!");
				return false;
			}

			UITextureAtlas atlas = UITextureAtlas.CreateFromJson(textAsset.text);
			return UISystem.RegisterAtlas(atlas, id);
		}

		public static bool RegisterAtlas(UITextureAtlas atlas, string id)
		{
			if (atlas == null || id == null || id.Length <= 0)
			{
				Debug.LogError("Unable to register atlas!");
				return false;
			}
			
			if (UISystem.atlases.ContainsKey(id))
			{
				Debug.LogWarning("An atlas with id '" + id + "' was already registered and will be replaced.");
			}

			UISystem.atlases[id] = atlas;
			return true;
		}

		/// <summary>
		/// Takes the text after the last '/': "ui/atlas/main" gives "main", a path without a slash
		/// is returned whole, and a null, empty or slash-ending path gives null.
		/// </summary>
		public static string MakeIdFromResourcePath(string resourcePath)
		{
			if (resourcePath != null)
			{
				int lastSlash = resourcePath.LastIndexOf ('/');
				if (lastSlash + 1 < resourcePath.Length) {
					string id = resourcePath.Substring(lastSlash + 1);
					if (id.Length > 0)
					{
						return id;
					}
				}
			}


			return null;
		}

		/// <summary>
		/// Registers an atlas under the id derived from its path, so two paths ending in the same
		/// name share one id and the later one replaces the earlier.
		/// </summary>
		public static bool RegisterAtlas (string resourcePath)
		{
			string id = UISystem.MakeIdFromResourcePath(resourcePath);

			if (id != null)
			{
				return UISystem.RegisterAtlas(resourcePath, id);
			}

			return false;
		}

		/// <summary>
		/// Returns the registered atlas for the path's derived id, loading and registering it on
		/// the first request.
		/// </summary>
		public static UITextureAtlas GetAtlasFromPath (string resourcePath)
		{
			string id = UISystem.MakeIdFromResourcePath(resourcePath);

			if (id != null && UISystem.atlases.ContainsKey(id))
			{
				return UISystem.GetTextureAtlas(id);
			}

			UISystem.RegisterAtlas(resourcePath, id);
			return UISystem.GetTextureAtlas(id);
		}

		/// <summary>
		/// Links info and its children to their bases. A type with no factory names a base: first
		/// the parent's base is searched for a combined child with this control's id, which is then
		/// recorded on the parent as a child to ignore; failing that, a registered control info
		/// whose id equals the type is used. Children of type "alt_setup" are skipped, and any
		/// child that fails makes the whole control fail.
		/// </summary>
		private static bool SetupBaseControls(UIControlInfo info, UIControlInfo parentInfo = null)
		{
			
			// A null type is looked up as an empty string because Dictionary.ContainsKey throws on
			// a null key.
			if (creators.ContainsKey(info.type != null ? info.type : string.Empty) == false)
			{
				if (parentInfo != null && parentInfo.baseInfo != null)
				{
					info.baseInfo = parentInfo.baseInfo.FindCombinedChild(info.id);

					if (info.baseInfo != null)
					{
						parentInfo.AddChildToIgnore(info.baseInfo);
					}
				}


				if (info.baseInfo == null)
				{
					info.baseInfo = FindControlInfo(info.type);

					if (info.baseInfo == null)
					{
						Debug.LogError("Could not find control type: " + info.type);
						return false;
					}
				}
			}

			if (info.children != null)
			{
				for (int i = 0; i < info.children.Length; ++i)
				{
					UIControlInfo child = info.children[i];

					if (child.type == "alt_setup")
					{
						continue;
					}

					if (UISystem.SetupBaseControls(child, info) == false)
					{
						return false;
					}
				}
			}
			return true;
		}

		public static UIControlInfo FindControlInfo(string id)
		{
			if (id != null && UISystem.controlInfos.ContainsKey(id))
			{
				return UISystem.controlInfos[id];
			}


			return null;
		}

		/// <summary>
		/// Logs an error for unknown ids unless warnIfNotRegistered is false, and returns null
		/// either way.
		/// </summary>
		public static UITextureAtlas GetTextureAtlas(string id, bool warnIfNotRegistered = true)
		{
			if (id != null && UISystem.atlases.ContainsKey(id))
			{
				return UISystem.atlases[id];
			}

			if (warnIfNotRegistered)
			{			
				Debug.LogError("Atlas is not registered: " + id);
			}
			return null;
		}

		public static UIFont GetFont(string id)
		{
			if (id != null && UISystem.fonts.ContainsKey(id))
			{
				return UISystem.fonts[id];
			}
			return null;
		}

		public static UIControl CreateControl(string id)
		{
			return UISystem.CreateControl<UIControl>(id);
		}

		public static T CreateControl<T>(string id) where  T : UIControl
		{
			UIControlInfo info = FindControlInfo(id);
			return UISystem.CreateControl<T>(info);
		}

		/// <summary>
		/// Null info, null type, "alt_setup" type or a type without a factory all give null; only
		/// the null type is logged.
		/// </summary>
		public static T CreateControl<T>(UIControlInfo info) where T : UIControl
		{
			UIControl control = null;

			if (info != null)
			{
				if (info.type == null)
				{
					Debug.LogError("Cannot create a control that has null type.");
					return null;
				}


				if (info.type == "alt_setup")
				{
					return null;
				}
				if (UISystem.creators.ContainsKey(info.type))
				{
					control = UISystem.creators[info.type]();
				}

				if (control != null)
				{
					// Init runs before the type check, so a control of the wrong type is fully
					// initialized and then dropped.
					control.Init(info);
				}
			}

			if (control != null)
			{
				if (control is T)
				{
					return control as T;
				}
				Debug.LogError("Control cannot be cast to the specified type" + (info.id != null ? ": " + info.id : string.Empty));
			}

			return null;
		}

		/// <summary>
		/// Turns an editor asset path into a resource path and re-registers the atlas:
		/// "Assets/Resources/ui/main.txt" loses the prefix from its start and its last four
		/// characters, giving "ui/main" under id "main". The callback then receives that resource
		/// path.
		/// </summary>
		public static void AtlasChanged(string atlasPath)
		{
			if (atlasPath == null || atlasPath.Length == 0)
			{
				return;
			}

			const string resourcesPath = "Assets/Resources/";


			int resourcesIdx = atlasPath.IndexOf(resourcesPath);
			if (resourcesIdx < 0)
			{
				return;
			}

			string resourcePath = atlasPath.Substring(resourcesPath.Length);
			resourcePath = resourcePath.Substring(0, resourcePath.Length - 4);

			UISystem.RegisterAtlas(resourcePath);

			if (UISystem.atlasChangedCallback != null)
			{
				UISystem.atlasChangedCallback(resourcePath);
			}
		}

		public static bool HasRegisteredColor(string colorId)
		{
			if (colorId != null)
			{
				return colors.ContainsKey(colorId);
			}
			return false;
		}

		/// <summary>
		/// Indexes directly, so an unregistered id throws KeyNotFoundException and null throws
		/// ArgumentNullException; check HasRegisteredColor first.
		/// </summary>
		public static Color GetRegisteredColor(string colorId)
		{
			return UISystem.colors[colorId].unityColor;
		}
	}
}
