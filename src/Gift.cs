/*
 * Runs a timed gift object that stores a target time, shows the hours, minutes and seconds left as
 * HH:MM:SS, and enables the object's collider and full colour once the wait reaches zero. The
 * object is also enabled early while an AdColony gift video is loaded and more than two hours
 * remain. NextTimeTarget sets the target hourTarget hours ahead, capped at 23:59:59 of the same
 * day, and DegreaseTimeWait pulls it closer by hourDegreaseVideo hours. Separately, doubleGcoin
 * becomes xGcoinEven once dayEven days have passed since a recorded event time, and SetXGcoin
 * applies it to one reward only.
 */
using UnityEngine;
using System;
public class Gift : MonoBehaviour {
	/// <summary>
	/// instan
	/// </summary>
	public static Gift instan;
	/// <summary>
	/// note gifts has time.
	/// </summary>
	[SerializeField]
	GameObject objNote;
	[SerializeField]
	TextMesh tex_Time;
	[SerializeField]
	Color colorWait;
	[SerializeField]
	int hourTarget = 8;
	[SerializeField]
	int hourDegreaseVideo = 2;
	/// <summary>
	/// Key under which TimeMobie keeps the gift's target time; TimeRemain and NextTimeTarget both
	/// use it.
	/// </summary>
	readonly string str_idTimeTarget = "timeTarget123432";
	readonly string str_idTimeRemain = "timeRemain123332";
	/// <summary>
	/// Number of days after the recorded event time before the coin reward is doubled; the first
	/// pause notification uses the same delay.
	/// </summary>
	int dayEven = 2;
	int xGcoinEven = 2;
	int doubleGcoin = 1;
	string str_idTimeSetEvent = "str_idTimeSetEvent";

	#region init value
	/// <summary>
	/// On map 1 the event time is reset to now and the gift is hidden. Otherwise the multiplier is
	/// evaluated once, here.
	/// </summary>
	void Awake()
	{
		if(instan == null)instan = this;
		Debug.Log("Time hien tai: " + DateTime.Now);
		if(GameState.GetMapMax() == 1)
		{
			new TimeMobie(str_idTimeSetEvent,DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
			gameObject.SetActive(false);
		}
		else
		{
			SetDoubleXGcoin();
		}
	}

	/// <summary>
	/// Doubles the multiplier once dayEven days have passed since the event time. Example: event on
	/// day 10 at 14:00, now day 12 at 15:00, so 12 - 2 = 10 matches and the later hour doubles it.
	/// </summary>
	void SetDoubleXGcoin()
	{
		TimeMobie tNow = new TimeMobie();
		TimeMobie tEvent = new TimeMobie(str_idTimeSetEvent);
		if(tNow.month == tEvent.month)
		{
			if(tNow.date - dayEven == tEvent.date)
			{
				if(tNow.hour>tEvent.hour)
				{
					doubleGcoin = xGcoinEven;
				}
				else if(tNow.hour == tEvent.hour )
				{
					if(tNow.minute > tEvent.minute)
					{
						doubleGcoin = xGcoinEven;
					}
					else if(tNow.minute == tEvent.minute)
					{
						if(tNow.second >= tEvent.second)
						{
							doubleGcoin = xGcoinEven;
						}
					}
				}
			}
			else if(tNow.date - dayEven > tEvent.date)
			{
				doubleGcoin = xGcoinEven;
			}
		}
		// Across a month or year end, the dayEven days are counted on the calendar.
		else if((tNow.month > tEvent.month || tNow.year > tEvent.year) && (tEvent.year == 0 || DateTime.Now >= new DateTime(tEvent.year, tEvent.month, tEvent.date, tEvent.hour, tEvent.minute, tEvent.second).AddDays(dayEven)))
		{
			doubleGcoin = xGcoinEven;
		}
	}

	/// <summary>
	/// Example: x = 5 with doubleGcoin = 2 gives 10, then the multiplier drops back to 1 so only
	/// this one reward is doubled.
	/// </summary>
	public void SetXGcoin(int x = 5)
	{
		GameData.xGcoin = x * doubleGcoin;
		if(doubleGcoin == xGcoinEven){
			doubleGcoin = 1;
		}
	}

	void OnApplicationPause( bool isPause)
	{
		// Runs only while no clock rollback is flagged. Pausing records now as the event time and
		// schedules notifications at 2, 5 and 8 days; resuming cancels them.
		if(GetHack() == 0){
			if(isPause)
			{
				new TimeMobie(str_idTimeSetEvent,DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
				Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(dayEven),"Alien War","Alien War gives you a BIG gift",new Color(0, 0.6f, 1),Assets.SimpleAndroidNotifications.NotificationIcon.Message);
				int day1 = dayEven + 3;
				Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(day1),"Alien War","Alien War gives you a BIG gift",new Color(0, 0.6f, 1),Assets.SimpleAndroidNotifications.NotificationIcon.Message);
				int day2 = dayEven + 6;
				Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(day2),"Alien War","Alien War gives you a BIG gift",new Color(0, 0.6f, 1),Assets.SimpleAndroidNotifications.NotificationIcon.Message);
			}
			else
			{
				Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
			}
		}
	}

	public void DisplayTexTimeRemain()
	{
		TimeMobie timeRemain = GetTimeRemain(); // time remain
		if( timeRemain.hour <= 0 && timeRemain.minute <= 0 && timeRemain.second <= 0)
		{
			// The collider check makes the reset happen once per ready state, not on every call.
			if(!GetComponent<BoxCollider>().enabled)
			{
				objNote.SetActive(true);
				tex_Time.text = string.Empty;
				GetComponent<BoxCollider>().enabled = true;
				GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}

		}
		else
		{
			// set time display
			string str_Hour = timeRemain.hour < 10 ? "0" + timeRemain.hour : timeRemain.hour + "";
			string str_Minute = timeRemain.minute < 10 ? "0" + timeRemain.minute : timeRemain.minute + "";
			string str_Seconds = timeRemain.second < 10 ? "0" + timeRemain.second : timeRemain.second + "";
			tex_Time.text = string.Empty
				+ str_Hour
				+ ":" + str_Minute
				+ ":" + str_Seconds;

			if(AdColonyControllerB.instan.IsLoadVideoAdcolonyForGift() && timeRemain.hour > 2)
			{
				objNote.SetActive(true);
				GetComponent<BoxCollider>().enabled = true;
				GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}
			else
			{
				objNote.SetActive(false);
				GetComponent<BoxCollider>().enabled = false;
				GetComponent<SpriteRenderer>().color = colorWait;
			}
		}
	}

	public void DegreaseTimeWait()
	{
		TimeMobie timeRemain = GetTimeRemain(); // time remain
		// Example: 5 hours left with hourDegreaseVideo = 2 gives a new target 3 hours from now.
		// The minutes and seconds come from the current clock, not from the old target.
		int newHourTarget = timeRemain.hour - hourDegreaseVideo;
		if(newHourTarget >=0 && newHourTarget < 8)
		{
			// giam time remain
			NextTimeTarget(newHourTarget);
		}
	}

	/// <summary>
	/// Sets the time target.
	/// </summary>
	/// <param name="_hourTarget">_hour target.</param>
	public void NextTimeTarget( int _hourTarget = -9999)
	{
		// -9999 means the caller passed nothing, so the serialized hourTarget is used.
		_hourTarget = _hourTarget == -9999 ? hourTarget : _hourTarget;
		// set time next target
		TimeMobie tNow = new TimeMobie();
		int hour = tNow.hour + _hourTarget;
		// Example: at 20:xx plus 8 hours gives 28, so the target falls back to 23:59:59 of today.
		if(hour <= 24 )
		{
			SetTimeTarget(hour);
		}
		else{
			new TimeMobie(str_idTimeTarget,tNow.year,tNow.month,tNow.date,23,59,59);
		}
	}
	/// <summary>
	/// Sets the time target.
	/// </summary>
	/// <param name="hour">Hour.</param>
	/// <param name="day">Day.</param>
	/// <param name="month">Month.</param>
	/// <param name="year">Year.</param>
	void SetTimeTarget( int hour, int day = -1, int month = -1,int year = -1)
	{
		day = day == -1 ? DateTime.Now.Day : day;
		month = month == -1 ? DateTime.Now.Month : month;
		year = year == -1 ? DateTime.Now.Year : year;
		new TimeMobie(str_idTimeTarget,year,month,day,hour,DateTime.Now.Minute,DateTime.Now.Second);
	}

	void SetHack( int _isHack)
	{
		PlayerPrefs.SetInt("PlayerHack",_isHack);
		// DisplayPobupWarring keeps the warning popup to one showing until TimeRemain clears it on
		// a normal reading.
		if(_isHack == 1 && GetDisplayPubup() == 0)
		{
			SetDisplaypobup(1);
			OnOffObjHack(true);
		}
	}

	int GetHack()
	{
		return PlayerPrefs.GetInt("PlayerHack",0);
	}

	void SetDisplaypobup( int  _i)
	{
		PlayerPrefs.SetInt("DisplayPobupWarring",_i);
	}
	int GetDisplayPubup()
	{
		return PlayerPrefs.GetInt("DisplayPobupWarring",0);
	}

	[SerializeField]
	GameObject objPobupHack;
	void OnOffObjHack( bool isOn = true)
	{
		objPobupHack.SetActive(isOn);
	}
	/// <summary>
	/// Gets the time remain.
	/// </summary>
	/// <returns>The time remain.</returns>
	public TimeMobie GetTimeRemain()
	{
		return TimeRemain();
	}

	/// <summary>
	/// A target on a later day of the same month, or in a later month of the same year, means the
	/// clock reads earlier than the target. That case is flagged and hides the gift. Otherwise the
	/// flags are cleared. Any time past the target returns zero. Else the same-day seconds
	/// difference is used. Example: target 18:30:00 and now 15:45:20 give 66600 - 56720 = 9880
	/// seconds, which is 2:44:40.
	/// </summary>
	TimeMobie TimeRemain()
	{
		TimeMobie tNow = new TimeMobie();
		TimeMobie tTarget = new TimeMobie(str_idTimeTarget); // time target

		// kiem tra nguoi choi hack time
		if(tNow.date < tTarget.date && tNow.month == tTarget.month && tNow.year == tTarget.year
		    || tNow.month < tTarget.month && tNow.year == tTarget.year)
		{
			Debug.Log("Nguoi choi da hack");
			SetHack(1);
			gameObject.SetActive(false);
			return tNow;
		}
		SetDisplaypobup(0);
		SetHack(0);
		// reset new time target when gift open
		if(tNow.hour > tTarget.hour && tNow.date == tTarget.date
			||
		   tNow.date > tTarget.date
		   || tNow.month > tTarget.month
		   || tNow.year > tTarget.year)
		{

			return new TimeMobie(str_idTimeRemain,DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0);

		}
		return CovertSecondToTM(CovertToSecond(tTarget)-CovertToSecond(tNow));
	}

	#endregion
	#region caculator

	int CovertToSecond(TimeMobie t)
	{
		// Counts only the time of day, so both times are assumed to fall on the same date.
		return t.hour*3600 + t.minute*60 + t.second;
	}
	TimeMobie CovertSecondToTM(int s)
	{
		int h = s/3600;          // giờ
		s = s % 3600;      // giây còn lại sau khi trừ số giờ
		int m = s/60;            // phút
		int ss = s % 60;           // giây

		return new TimeMobie(str_idTimeRemain,DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,h,m,ss);
	}

	#endregion
}
