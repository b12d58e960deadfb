/*
 * Plain textured control whose setup only runs the base definition loading.
 */
using System;

[Serializable]
public class UIControl_TextureRegion : UIControl
{
	public UIControl_TextureRegion()
	{
	}

	public override void Setup(UIControlDef def)
	{
		base.Setup(def);
	}
}
