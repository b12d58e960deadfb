namespace Priralin
{
	// A line of text; it starts with the text its info gives.
	public class UIControl_Label : UIControl
	{
		private string _text;

		public string text
		{
			get { return this._text; }
			set
			{
				this._text = value;
				this.DrawCallChanged();
			}
		}

		public override void Init(UIControlInfo info)
		{
			base.Init(info);
			this._text = info.text;
		}
	}
}
