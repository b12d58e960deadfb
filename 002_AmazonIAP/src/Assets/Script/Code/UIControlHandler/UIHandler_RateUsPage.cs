/*
 * Three UI handlers open store-aware links. The rate-us handler wires five star buttons in its
 * owner container. Picking a star fills the stars up to it. It then rebinds the disabled action
 * button to a feedback link for low ratings or a store-specific recommend link for high ones, and
 * either path, like the later button, closes the container. The redirect handler opens a URL from
 * control metadata, and the update handler logs an event and opens a store-specific update URL.
 */
using UnityEngine;
using Priralin;

// @handler UIHandler_RateUsPage
public class UIHandler_RateUsPage : UIControlHandler
{
    public override bool Update()
    {
        // Setup runs on every Update call, and Update itself always returns false.
        Setup();
        return false;
    }
    void Setup() {
        UIControl_Container container = owner as UIControl_Container;
        // Stars are found by name, star_0 through star_4, so the layout needs those five buttons.
        for (int i = 0; i < 5; i++) {
            Priralin.UIControl_Button starButton = container.FindControl<Priralin.UIControl_Button>("star_" + i);
            // Copy the loop counter so each click handler keeps its own star. Otherwise every
            // handler would share the loop variable and see its final value, 5.
            int index = i;
            starButton.AddHandler(null, delegate(Priralin.UIControl btn) {
                for (int j = 0; j < 5; j++) {
                    string spriteName = "star_empty";
                    // Fill every star up to and including the clicked one: clicking star_2 makes
                    // stars 0 to 2 full and 3 to 4 empty.
                    if (j <= index) {
                        spriteName = "star_full";
                    }
                    Priralin.UIControl_Button star = container.FindControl<Priralin.UIControl_Button>("star_" + j);
                    star.FindControl<Priralin.UIControl_Sprite>("normal").MakeInfoUnique().spriteId = spriteName;
                    star.DrawCallChanged();
                }

                Priralin.UIControl_Button action = container.FindControl<Priralin.UIControl_Button>("btn_action");
                // Clearing first stops repeated star clicks from stacking several actions on one
                // button.
                action.RemoveAllHandlers();
                // Indices 0 to 2 (one to three stars) lead to feedback, and 3 to 4 lead to the
                // store recommendation.
                if (index < 3) {
                    action.AddHandler(null, delegate(Priralin.UIControl btn2) {
                        Application.OpenURL(Game.config.GetString("url_send_us_feedback"));
                        container.RemoveFromTree();
                    });
                    action.SetTextInChildLabels(UIText.Get("rate_us_send_us_feedback"));
                } else {
                    action.AddHandler(null, delegate(Priralin.UIControl btn2) {
                        string urlName = "url_recommend";
                        if (Middleware.GetAppStore() == AppStore.Amazon)
                            urlName = "url_recommend_amazon";
                        if (Middleware.GetAppStore() == AppStore.GooglePlay)
                            urlName = "url_recommend_android";
                        Application.OpenURL(Game.config.GetString(urlName));
                        container.RemoveFromTree();
						// This flag is set only on the recommend path, after the URL is opened.
						PlayerPrefs.SetInt("RecommendedGame",1);
                    });
                    action.SetTextInChildLabels(UIText.Get("rate_us_go"));
                }
                // The action button stays disabled from setup until a star is picked.
                action.enabled = true;
                owner.Realign();
            });
            
        }
     container.FindControl<Priralin.UIControl_Button>("btn_action").enabled = false;
	 string storeName = "app_store_apple";
	 // Falls back to the Apple text, which is replaced only for Amazon or Google Play.
	 if (Middleware.GetAppStore() == AppStore.Amazon)
		 storeName = "app_store_amazon";
	 if (Middleware.GetAppStore() == AppStore.GooglePlay)
		 storeName = "app_store_google";
	 // Two arguments: an app-name text chosen by IsMVY, then IsMVB, else the girlfriend variant,
	 // followed by the store name.
	 container.FindControl<UIControl_Label>("recommend_label").text = UIText.Get("rate_us_text", Game.IsMVY() ? UIText.Get("virtual_gay_boyfriend") : (Game.IsMVB() ? UIText.Get("virtual_boyfriend") : UIText.Get("virtual_girlfriend")), UIText.Get(storeName));
        container.FindControl<Priralin.UIControl_Button>("btn_later").AddHandler(
            null,
            delegate(Priralin.UIControl c) {
                container.RemoveFromTree();
            }
        );

    }
}
// @handler UIHandler_RedirectOnClick
public class UIHandler_RedirectOnClick : UIControlHandler {
	public override void OnClick() {
		// The link target is the owner control's metadata string.
		Application.OpenURL(owner.info.metadata);
	}
}
// @handler UIHandler_UpdateButtonHandler
public class UIHandler_UpdateButtonHandler : UIControlHandler {

	public override void OnClick () {
		Analytics.LogEvent("updateAppClicked", "updateAppClicked", "updateAppClicked");
		// The iOS key is the default, which only Amazon and Google Play override.
		string urlName = "url_update_ios";
		if (Middleware.GetAppStore() == AppStore.Amazon)
			urlName = "url_update_amazon";
		if (Middleware.GetAppStore() == AppStore.GooglePlay)
			urlName = "url_update_android";
		string url = Game.config.GetString (urlName);
		Application.OpenURL (url);
	}

}
