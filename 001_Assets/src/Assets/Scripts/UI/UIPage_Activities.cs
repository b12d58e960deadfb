/*
 * Builds the paged list of activity buttons. RebuildUI registers the fixed controls first, then as
 * many option buttons as fit on the screen, and m_NumMenuOptions becomes the page size.
 * SelectOptions fetches the available activities, and BuildOptions lays out one page of them
 * starting at m_FirstActivity. It fills titles, colours and enabled states and keeps
 * m_ShownActivities in step with the rows so that SelectedDef can map a clicked row back to its
 * activity. Update rebuilds the controls when the screen size changes.
 */
using UnityEngine;

[System.Serializable]
public class UIPage_Activities : UIPage 
{
	/// <summary>
	/// m_ListedActivities holds every available activity for the current filter. m_ShownActivities
	/// holds the ones on the current page, where row j matches option button j.
	/// </summary>
	private UnityScript.Lang.Array m_ListedActivities;
	private UnityScript.Lang.Array m_ShownActivities;
	private int m_FirstActivity;

	public int _width;
	public int _height;

	/// <summary>
	/// This is static, so every instance of the page shares one page size, and the latest RebuildUI
	/// sets it.
	/// </summary>
	[System.NonSerialized]
	private static int m_NumMenuOptions = 5;

	public UIPage_Activities() : base()
	{
		_width = Screen.width;
		_height = Screen.height;
	}
	public static int GetNumMenuOptions()
    {
		return m_NumMenuOptions;
	}

	/// <summary>
	/// An index past the end goes back to 0 rather than to the last page. If no list has been
	/// selected yet, only negative values are corrected.
	/// </summary>
	public virtual  void SetFirstActivity(int idx){
		if ( idx < 0 )
			idx = 0;
		if ( m_ListedActivities != null && idx >= m_ListedActivities.length )
			idx = 0;
		m_FirstActivity = idx;
	}

	public virtual  int GetFirstActivity(){
		return m_FirstActivity;
	}

	/// <summary>
	/// Paging moves by a whole page. With 12 activities and a page of 5, the first index goes 0, 5,
	/// 10, and Down is disabled at 10 because 15 is not below 12.
	/// </summary>
	public virtual  void UpdateUpDownState(){
		if ( Button(ButtonID.Down).Clicked() ) {
			m_FirstActivity += m_NumMenuOptions;
			BuildOptions();
		}
		if ( Button(ButtonID.Up).Clicked() && m_FirstActivity >= m_NumMenuOptions ) {
			m_FirstActivity -= m_NumMenuOptions;
			BuildOptions();
		}
		Button(ButtonID.Up).SetEnabled(m_FirstActivity != 0);
		// This needs SelectOptions to have run, because m_ListedActivities is dereferenced here.
		Button(ButtonID.Down).SetEnabled(m_FirstActivity + m_NumMenuOptions < m_ListedActivities.length);
	}

	public virtual  void SelectOptions(int TypeFilter){
		m_ListedActivities = ActivitySheet.Instance().ListAvailable(TypeFilter);
	}

	public virtual  void BuildOptions(){
		m_ShownActivities = new UnityScript.Lang.Array();
		int y = (int)OptionButton(0).GetDimensions().y;
		// Rows start at the first option's y and step by the first option's height times the
		// constant factor.
		int h = (int)(OptionButton(0).GetDimensions().height * 0.82222223f);
		int j = 0;

		// i counts from 0 and the list is read at i + m_FirstActivity. The loop stops at the end
		// of the list or when all page rows are filled, whichever comes first.
		for ( int i = 0; i < m_ListedActivities.length && j < m_NumMenuOptions; i++ ) {
			if ( i + m_FirstActivity < m_ListedActivities.length ) {
				ActivityDef a = (ActivityDef)m_ListedActivities[i + m_FirstActivity];
				if (a != null)
                {
					UIControl_TextButton b = (UIControl_TextButton)OptionButton(j);
					Rect dim = b.GetDimensions();
					dim.y = y;
					b.SetDimensions(dim);
					y = y + h;
					var Title = a.Title;
					// A MoneyChange of -20 appends " -$20" and +15 appends " +$15"; zero appends
					// nothing.
					if ( a.MoneyChange < 0 ) 
						Title += " -$" + (-a.MoneyChange);
					else if ( a.MoneyChange > 0 )
						Title += " +$" + a.MoneyChange;
					
					// outfits in green
					if(a.Special!=null && a.Special.ToLower().IndexOf("outfit") != -1)
						b.SetTextColour(new Color(0f,1f,0f,1f));
					else
						b.SetTextColour(Color.white);
					
					b.SetText(Title);
					b.SetVisible(true);
					
					if(a.Special!=null && a.Special.IndexOf("watchgametrailer") != -1)
                    {
						if(GameController.GetConnectionStatus() && !VideoAds.IsVideoAvailable())
							VideoAds.Init();
						
						if(!VideoAds.IsVideoAvailable())
                        {
							b.SetEnabled(false);
							b.SetAltPercentage(0f);
						}
					}
					else if(a.Special!=null && a.Special.IndexOf("offwhenrenewing") != -1 && a.GetTurnsToGo() > 0)
                    {
						// The disabled button shows renewal progress. With 3 turns to go out of 4,
						// w is 1 - 3/4 = 0.25. If RenewTurns is not positive, w stays 0.
						float w = 0f;
						if ( a.RenewTurns > 0) {
							float turnsToGo = a.GetTurnsToGo();
							float renewTurns = a.RenewTurns;
							w = 1f - turnsToGo / renewTurns;
						}
						b.SetEnabled(false);
						b.SetAltPercentage(w);
					}
					else if (!ActivitySheet.AreRequiredFlagsSet(a.Special))
                    {
						b.SetEnabled(false);
						b.SetAltPercentage(0f);
					}
					else
                    {
						b.SetAltPercentage(0f);
						b.SetEnabled(true);
					}
					
					m_ShownActivities.Add(a);
					j++;
				}
			}
			else {
				break;
			}
		}
		

		// The scroll-down button moves to just below the last row that was filled.
		Rect vDimension = GetControlByName("Activities_ScrollDown").GetDimensions();
		vDimension.y = y;
		GetControlByName("Activities_ScrollDown").SetDimensions(vDimension);
		(GetControlByName("Activities_ScrollDown") as UIControl_TextButton).UpdateGUIText();
		
		// Rows left over on a short page are hidden.
		for ( ; j < m_NumMenuOptions; j++ ) 
			OptionButton(j).SetVisible(false);
	}

	/// <summary>
	/// Row i maps to m_ShownActivities[i], so this relies on BuildOptions having filled the shown
	/// list for the current page. It returns null when no option button was clicked.
	/// </summary>
	public virtual  ActivityDef SelectedDef(){
		int i = 0;
		for ( ; i < m_NumMenuOptions; i++ ) {
			if ( OptionButton(i).Clicked() ) {
				ActivityDef a = (ActivityDef)m_ShownActivities[i];
				if(a!=null)Analytics.LogEvent("selectAction",a.GetTypeString(),a.GetTypeString());
				return a;
			}
		}
		return null;
	}

	public virtual  void HideOptions(){
		int i = 0;
		for ( int j = 0; j < m_NumMenuOptions; j++ ) {
			((UIControl_TextButton)OptionButton(j)).SetVisible(false);
		}
		for ( ; i < m_NumMenuOptions; i++ ) 
			OptionButton(i).SetVisible(false);
	}

	public virtual  void ShowUpDown(bool b){
		Button(ButtonID.Up).SetVisible(b);
		Button(ButtonID.Down).SetVisible(b);
	}

	/// <summary>
	/// Option buttons sit in m_Controls right after the first ButtonID.TOTAL controls. RebuildUI
	/// must therefore register the fixed controls before the options, and keep their order.
	/// </summary>
	public virtual  UIControl_Button OptionButton(int i){
		return (UIControl_Button)m_Controls[i + ButtonID.TOTAL];
	}

	public virtual  UIControl_Button Button(int i){
		return (UIControl_Button)m_Controls[i];
	}

	/// <summary>
	/// Pages are built only when the control factory exists. Otherwise nothing is registered, yet
	/// the method still returns true.
	/// </summary>
	public override bool Initialise(){
		if ( UIControlFactory.HasInstance() ) {
			RebuildUI();
			RebuildUI();
			this.RegisterMode(new UIPageMode_Activities_Inactive(), LogicModeID.Inactive);
			this.RegisterMode(new UIPageMode_Activities_Active(), LogicModeID.Active);
			this.RegisterMode(new UIPageMode_Activities_Actions(), LogicModeID.Actions);
			this.RegisterMode(new UIPageMode_Activities_Activities(), LogicModeID.Activities);
			this.RegisterMode(new UIPageMode_Activities_Interact(), LogicModeID.Interact);
			this.RegisterMode(new UIPageMode_Activities_Gift(), LogicModeID.Gift);
			SetLogicMode(LogicModeID.Inactive);
		}
		return true;
	}

	/// <summary>
	/// RemoveAllControls clears the old set first, so a rebuild replaces the controls instead of
	/// adding to them.
	/// </summary>
	public virtual void RebuildUI()
    {
		RemoveAllControls();
		m_NumMenuOptions = 5;
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Actions"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Activities"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Touch"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Speak"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Gift"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_Outfit"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_ScrollUp"));
		RegisterControl(UIControlFactory.Instance().CreateControl("Activities_ScrollDown"));
		
		// Options stack 55 units apart from the factory's y. On an 800-pixel normal-density screen
		// the limit is 600. With a factory y of 100 the options land at 100, 155, ..., 595, and
		// one more at 650 ends the loop, which gives 11 options.
		int spacing = 55;
		int y = 0;
		m_NumMenuOptions = 0;
		
		Rect dim;
		dim = new Rect();
		
		int height = Screen.height;
		
		// used to calculate the location of the down UI element
		if (Build.IsHighDensityScreen())
			height /= 2;
		
		// On high-density screens the height is halved and the margin is 100 instead of 200.
		while ( y < height - ((!Build.IsHighDensityScreen())?200:100) ) 
        {
			UIControl option = UIControlFactory.Instance().CreateControl("Activities_Options");
			RegisterControl(option);
			
			// The first option keeps its factory position, and y stays 0 for that pass.
			if ( m_NumMenuOptions > 0 ) {
				dim = option.GetDimensions();
				dim.y = dim.y + spacing * m_NumMenuOptions;
				y = (int)dim.y;
				option.SetDimensions(dim);
			}
			m_NumMenuOptions++;
		}
	}
	
	public override void Update()
	{
		base.Update();

		// _width and _height store the size the controls were built for, so a resize or rotation
		// triggers one rebuild.
		if(_width != Screen.width || _height != Screen.height)
        {
			RebuildUI();
			_width = Screen.width;
			_height = Screen.height;
		}
	}
}
