namespace Priralin
{
	// Behaviour a UI config gives a control by class name (handler="UIHandler_..."); the classes are marked
	// "// @handler <name>". Update runs each frame until it returns false; OnClick runs when the owner is clicked.
	public abstract class UIControlHandler
	{
		public UIControl owner;

		public virtual bool Update()
		{
			return false;
		}

		public virtual void OnClick()
		{
		}
	}
}
