using UnityEngine;
using P31RestKit;

namespace Priralin {
	public struct UIColorCode {
		public int position;
		public Color color;
	}

	public enum VisitResult {
		Continue, // Keep iterating all controls of this container.
		Abort, // Stop iterating. No other controls will be visited.
		SkipBranch, // Stop iterating on containers children. Continue visiting other controls.
	}
	
	/// <summary>
	/// Called once per control, where depth gives the control's nesting level in the tree.
	/// </summary>
	public interface UIControlVisitor {
		VisitResult Visit(UIControl c, int depth);
	}  
}
