using UnityEngine;
using System;


public class DailyRewardChecker {
	public enum CheckerStage {Request,WaitResponse,ProcessResponse, Stop};
	static WWW s_WWW;
	
	static CheckerStage s_Stage = CheckerStage.Request;
	
	static int s_TimeToGiveRewardMin = 22 * 60; // atleast 22 hours are past.
	static int s_TimeToGiveRewardMax = 48*60; // less than 48 hours has passed.
	static int s_FirstNotificationTime = 24 * 60; // 24 hours after the last reward.
	static int s_SecondNotificationTime = 46 * 60; // two hours before the bonus expires.
	static int s_TotalAwardLevels = 5; // Within 48 hours the player receives progressively greater rewards, starting from the first reward level which is the low dimension one, then he goes to medium, then to high. Up to 5 reward levels (this variable).
	
	static bool s_Award; // This is set to true only once the reward is issued.
	
	public static void Update(){
		switch(s_Stage){
			case CheckerStage.Request:
				s_WWW = new WWW("http://appcontrol.example/datecheck");
				s_Stage = CheckerStage.WaitResponse;
			break;
			case CheckerStage.WaitResponse:
				if(s_WWW == null){
					Debug.LogError("s_WWW is null.");
					return;
				}
				if(s_WWW.isDone == false)
					return;
				
				// Any error, empty body or body over 40 characters stops the checker; nothing
				// retries until StartCheck is called again.
				if(s_WWW.error != null || s_WWW.text==null || s_WWW.text.Length == 0 || s_WWW.text.Length > 40){
					if(s_WWW.error != null)
						Debug.Log("WWW error: " + s_WWW.error);
					Debug.LogError("Failed parsing http response.");
					s_Stage = CheckerStage.Stop;
					s_WWW = null;
					return;
				}
				
				
				
				s_Stage = CheckerStage.ProcessResponse;
			// Falls through so a finished response is processed in the same Update call rather
			// than one call later.
			goto case CheckerStage.ProcessResponse;
			case CheckerStage.ProcessResponse:
				if(s_WWW == null || s_WWW.text==null){
					Debug.LogError("s_WWW error.");
					s_Stage = CheckerStage.Stop;
					return;
				}
				
				// The server body is expected as "year-month-day-hour-minute", the same dash
				// format this class writes locally.
				DateTime curDT = ParseDateTimeFromString(s_WWW.text);
				TimeSpan diffSpan = DateTime.Now.Subtract(curDT);
				
				// if there is at least one award given
				
				if(PlayerPrefs.HasKey("Reward_LastAwardedTime")){
					DateTime lastTime = ParseDateTimeFromString(PlayerPrefs.GetString("Reward_LastAwardedTime"));
					TimeSpan spanLastTime = curDT.Subtract(lastTime);
					// Thresholds are in minutes. Between 22 and 48 hours the level advances,
					// beyond 48 it resets to level 0, and either way a reward is given.
					if(spanLastTime.TotalMinutes > s_TimeToGiveRewardMin){
						if(spanLastTime.TotalMinutes > s_TimeToGiveRewardMax){
							// Too much time has passed. Give next and restart process...
							Debug.Log("Resetting rewards!");
							PlayerPrefs.SetInt("Reward_DayNumber",0);
							SetUninterruptedDays(0);
						}else{
							Debug.Log("Moving up to next reward!");
							
							int dayNumber = PlayerPrefs.GetInt("Reward_DayNumber")+1;
							// Levels wrap: from level 4, 4+1=5 reaches s_TotalAwardLevels and
							// becomes 0.
							if(dayNumber >= s_TotalAwardLevels) // dayNumber max value is 4
								dayNumber = 0;
							
							PlayerPrefs.SetInt("Reward_DayNumber",dayNumber); 
							
							SetUninterruptedDays(GetUninterruptedDays()+1);
						}
						
						s_Award = true;
						
					}else{
						// Do nothing. Just use the same reward...
							
						
					}
				}else{
					// With no stored award time this is the first reward, so it starts at level 0.
					PlayerPrefs.SetInt("Reward_DayNumber",0);
					SetUninterruptedDays(0);
					s_Award = true;				
					
				}
				
				if(s_Award){
					
					string curDTstr = s_WWW.text;
					// The raw server string is stored so the next check parses it with the same
					// format.
					PlayerPrefs.SetString("Reward_LastAwardedTime",curDTstr);
					
					// ClockTime
					DateTime tm = DateTime.Now;
					// Fields are not zero-padded, e.g. "2024-3-5-9-7", which int.Parse still reads
					// back.
					string localDTstr = // yyyy-MM-dd-HH-mm.
						tm.Year + "-" + 
						tm.Month + "-" + 
						tm.Day + "-" +
						tm.Hour + "-" +						
						tm.Minute;
					PlayerPrefs.SetString("Reward_LastAwardedLocalTime",localDTstr);

					Debug.Log("==== Reward given. serverTime="+curDTstr+" localTime="+localDTstr+" ====");

					s_Stage = CheckerStage.Stop;
				}
			
			break;
			case CheckerStage.Stop:
				
			break;	
		}
	}
	
	public static int GetUninterruptedDays(){
		int ret = PersistentData.GetInt("Reward_UninterruptedDays",0);
		Debug.Log("GetUninterruptedDays() = "+ret);		
		return ret;
	}
	
	public static void SetUninterruptedDays(int days){
		Debug.Log ("SetUninterruptedDays() = "+days);
		PersistentData.SetInt("Reward_UninterruptedDays",days);	
	}

	public static void RescheduleNotifications(){
		if(PlayerPrefs.HasKey("Reward_LastAwardedLocalTime")){
			DateTime lastALocalTime = ParseDateTimeFromString(PlayerPrefs.GetString("Reward_LastAwardedLocalTime"));
			// Award at 10:00 gives reminders at 10:00 the next day and at 08:00 the day after.
			DateTime firstDT = lastALocalTime.AddMinutes(s_FirstNotificationTime);
			DateTime secondDT =lastALocalTime.AddMinutes(s_SecondNotificationTime);

			LocalNotifications.Schedule(firstDT, "Your daily reward is ready to be collected!",Build.GetGameTitle(),Build.GetGameTitle ());
			LocalNotifications.Schedule(secondDT,"Your daily reward is about to expire! Come and collect it before it's too late!",Build.GetGameTitle(),Build.GetGameTitle ());
		}

	}
	
	public static string Trim(object a) {
		return ((string)a).Trim();
	}
	
	public static DateTime ParseDateTimeFromString(string s){
		// Fewer than five parts or a non-numeric part throws inside the try and yields the fixed
		// fallback date.
		var parts = s.Split('-');
		try{

		System.DateTime dtm = new System.DateTime(int.Parse(Trim(parts[0])),
                                         int.Parse(Trim(parts[1])),
                                         int.Parse(Trim(parts[2])),
                                         int.Parse(Trim(parts[3])),
                                         int.Parse(Trim(parts[4])),
                                         0);
		return dtm;
		}
		catch(System.Exception e){
			Debug.LogError(e);
		}
		return new System.DateTime(1978,12,7,0,0,0);
	}
	
	public static void StartCheck(){ // This is where we check for the time stamp.
		s_Stage = CheckerStage.Request;

		s_Award = false;
		Update ();
	}
	
	public static void SetAwarded(){ // After we get the information, we need to set it to no-given.
		s_Award = false;
	}
	
	public static bool ShouldAward(){
		// Logs analytics only when the reward being given is at the top level.
		if(s_Award && DayNumber() == s_TotalAwardLevels-1){
			Analytics.LogEvent("maxDailyReward","maxDailyReward","maxDailyReward");
		}
		return s_Award;
	}
	public static int DayNumber(){ // Day number is between 0 and 4, or -1 when there is no award.
		if(!s_Award)
			return -1;
		return PlayerPrefs.GetInt("Reward_DayNumber");
	}
	
}
