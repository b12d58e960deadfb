/*
 * Static registry that sorts UI controls into groups by texture name, so each group can draw all
 * its controls as one mesh with one material. AddControl reuses the group whose texture matches,
 * or creates one. RemoveAllControls only empties groups; RemoveEmptyGroups, run at the start of
 * each Update and at the end of Shutdown, destroys and drops them. Because emptied groups stay
 * listed until then, controls re-added in the same frame go back into the existing groups. Lookups
 * scan the groups in creation order and return the first match.
 */
using UnityEngine;

[System.Serializable]
public class UISystem {
	[System.NonSerialized]
	private static string m_DefaultTextureName = "specific/textures/ui/controls";	// what do to of UI controls don't specify a material to use?
	[System.NonSerialized]
	private static UnityScript.Lang.Array s_ControlGroups = new UnityScript.Lang.Array();

	public static void AddControl(UIControl c) {
		if (c != null) {
			string texName = null;
			if ((c.GetTextureName() == null) || (c.GetTextureName() == string.Empty)) {
				texName = m_DefaultTextureName;
			}
			else {
				texName = c.GetTextureName();
			}
			
			for (int i = 0; i<s_ControlGroups.length; i++) {
				UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
				if (g.GetTextureName() == texName) {
					g.AddControl(c);
					return;
				}
			}
			
			// Control group not found for this texture, so create it
			UISystemControlGroup newGroup = new UISystemControlGroup(texName);
			s_ControlGroups.Add(newGroup);
			newGroup.AddControl(c);
		}
	}
		
	public static void AddControls(UnityScript.Lang.Array a) {
		if (a == null) {
			return;
		}

		for (int i = 0; i < a.length; i++) {
			// Entries that are not UIControl instances become null through the cast and are
			// skipped.
			UIControl c = a[i] as UIControl;
			if (c != null) {
				UISystem.AddControl(c);
			}
		}
	}
		
	/// <summary>
	/// AddControl itself does not check for duplicates; a control added twice would be updated and
	/// baked twice.
	/// </summary>
	public static void AddControl_Unique(UIControl c) {
		if (!IsControlAdded(c)) {
			AddControl(c);
		}
	}
	
	public static UIControl GetControlByName(string name) {
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			UIControl c = g.GetControlByName(name);
			if (c != null) {
				return c;
			}
		}
		
		return null;
	}
	
	public static bool RemoveControl(UIControl el) {
		// A group left empty by this removal stays in the list until the next RemoveEmptyGroups.
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			if (g.RemoveControl(el)) {	// No need to keep checking
				return true;
			}
		}
		
		return false;
	}
	
	public static bool RemoveControlByName(string name) {
		UIControl c = GetControlByName(name);
		if (c != null) {
			return RemoveControl(c);
		}
		else {
			return false;
		}
	}
	
	public static bool IsControlAdded(UIControl el) {
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			if (g.IsControlAdded(el)) {
				return true;
			}
		}
		
		return false;
	}

	public static bool RemoveGroup(UISystemControlGroup g) {
		for (int i = 0; i < s_ControlGroups.length; i++) {
			if (s_ControlGroups[i] == g) {
				g.Shutdown();
				s_ControlGroups.RemoveAt(i);
				return true;
			}
		}
		
		return false;
	}
	
	public static void RemoveAllControls() {
		// Because we can't remove groups while enumerating through them,
		// this is a bit complicated...
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			g.RemoveAllControls();
		}
	}
	
	public static void RemoveEmptyGroups() {
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			if (g.GetControlCount() == 0) {
				g.Shutdown();
				s_ControlGroups.RemoveAt(i);
				
				// Restart
				i = -1;
			}
		}
	}
	
	public static void Update() {
		// Empty groups are shut down and dropped first, so only groups with controls get updated
		// this frame.
		RemoveEmptyGroups();
		// Clears the HUD button flag before the groups update their controls for this frame.
		UITasks.HudButtonDown = false;
		
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			g.Update();
		}
	}
	
	public static void Shutdown() {
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			g.Shutdown();
		}
		// Each group's Shutdown empties it, so this call then removes every group from the list.
		RemoveEmptyGroups();
	}
	
	public static void NotifyContentsChanged() {
		// Marks every group so it rebuilds its mesh on its next Update.
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			g.NotifyContentsChanged();
		}
	}
	
	// Get a list of all the controls
	public static UnityScript.Lang.Array GetAllControls() {
		// Flattens all groups into one new array, in group order and then in insertion order
		// within each group.
		UnityScript.Lang.Array ar = new UnityScript.Lang.Array();
		
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			UnityScript.Lang.Array g_ar = g.GetAllControls();
			for (int j = 0; j < g_ar.length; j++) {
				ar.Add(g_ar[j]);
			}
		}
		
		return ar;
	}
	
	public static void Initialise() {
		// Clears any groups left from earlier use.
		Shutdown();
	}
	
	public static UISystemControlGroup FindControlGroup(UIControl c) {
		// Compares by reference and returns the first group that holds the control, or null.
		for (int i = 0; i < s_ControlGroups.length; i++) {
			UISystemControlGroup g = (UISystemControlGroup)s_ControlGroups[i];
			if (g.Contains(c)) {
				return g;
			}
		}
		
		return null;
	}
}
