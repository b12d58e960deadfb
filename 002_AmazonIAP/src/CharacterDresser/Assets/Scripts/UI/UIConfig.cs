/*
 * Deserialises a UI config XML into UIConfig with XmlSerializer. Repeated controls, atlases, fonts
 * and colours become arrays, and attributes become the fields of the small info classes. Load
 * returns null on a missing asset, or on a parse failure after logging the cause.
 */
namespace Priralin
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using UnityEngine;

	// A UI config file (XML):
	//	<ui>
	//		<atlas id="..." resourcePath="..." />
	//		<font id="..."><fontsize charSize="16" rangeMin="0" rangeMax="20" resourcePath="..." /></font>
	//		<color id="..." r="1" g="1" b="1" a="1" />
	//		<control id="..." type="..." handler="..." rect="x y w h" align="center" ...> <control ... /> </control>
	//	</ui>
	[XmlRoot("ui")]
	public class UIConfig
	{
		[XmlElement("control")] public UIControlInfo[] controls;
		[XmlElement("atlas")] public UITextureAtlasInfo[] atlases;
		[XmlElement("font")] public UIFontInfo[] fonts;
		[XmlElement("color")] public UIColorInfo[] colors;

		/// <summary>
		/// One serializer is built once for the type and reused by every Load.
		/// </summary>
		private static XmlSerializer serializer = new XmlSerializer(typeof(UIConfig));

		public static UIConfig Load(TextAsset asset)
		{
			if (asset == null)
			{
				return null;
			}

			try
			{
				return UIConfig.serializer.Deserialize(new StringReader(asset.text)) as UIConfig;
			}
			catch (Exception e)
			{
				// XmlSerializer wraps parse errors in an InvalidOperationException whose inner
				// exception holds the XML fault, so that message is logged when present.
				Debug.LogError("Unable to parse UI config: " + (e.InnerException != null ? e.InnerException.Message : e.Message));
				return null;
			}
		}
	}

	public class UITextureAtlasInfo
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public string resourcePath;
	}

	public class UIFontInfo
	{
		[XmlAttribute] public string id;
		[XmlElement("fontsize")] public UIFontSizeInfo[] sizes;
	}

	public class UIFontSizeInfo
	{
		[XmlAttribute] public float charSize;
		[XmlAttribute] public float rangeMin;
		[XmlAttribute] public float rangeMax;
		[XmlAttribute] public string resourcePath;
	}

	public class UIColorInfo
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public float r;
		[XmlAttribute] public float g;
		[XmlAttribute] public float b;
		/// <summary>
		/// Alpha stays opaque when the color element leaves out a.
		/// </summary>
		[XmlAttribute] public float a = 1.0f;

		public Color unityColor
		{
			get { return new Color(this.r, this.g, this.b, this.a); }
		}
	}
}
