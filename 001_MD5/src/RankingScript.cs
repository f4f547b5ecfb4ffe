/*
 * Runs a leaderboard popup that slides its own camera into view, takes over the UI cameras while
 * open and restores them on close. Show and Hide set a small state machine that Update animates.
 * Reaching Show calls GenericEvent, which either asks the server for a period's ranking or redraws
 * from cached data. ServerCallback caches each period found in the response. Fill rebuilds the
 * scroll list over several frames, and _inFill keeps two fills from interleaving. The period
 * buttons switch PeriodType and repeat that path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RankingScript : MonoBehaviour
{
	public enum
		PopupState:int
	{
		Hide,
		Opening,
		Show,
		Closing,
	}
	
	readonly Vector3 _showPosition=new Vector3(0,0,-10);
	readonly Vector3 _hidePosition=new Vector3(0,-480,-10);
	/// <summary>
	/// Acceleration in units per second squared, added to _ySpeed during both slides.
	/// </summary>
	float _yAcc=7000;
	IList<EZCameraSettings> _tempCameras=new List<EZCameraSettings>();
	/// <summary>
	/// Cached data for a period is reused when it was requested less than this long ago.
	/// </summary>
	readonly TimeSpan _timeToRefresh=TimeSpan.FromMinutes(5);
	IDictionary<PeriodType,DateTime> _lastRefresh=new Dictionary<PeriodType,DateTime>();
	IDictionary<PeriodType,Hashtable> _data=new Dictionary<PeriodType, Hashtable>();
	readonly PeriodType[] Periods=new PeriodType[]{
		PeriodType.General,
		PeriodType.Daily,
		PeriodType.Weekly,
		PeriodType.Monthly,
		PeriodType.General,
	};
	float _ySpeed;
	bool _inFill;
	Queue<PopupItem> _queue=new Queue<PopupItem>();
	public UIButton _btn_PlayGameServices;
	public GameObject _arrow;
	public GameObject _rankingItemPrefab;
	
	public Transform _camera;
	public UIScrollList _scroll;
	public SpriteText
		_self_lbl_Position,
		_self_lbl_Name,
		_self_lbl_York,
		_self_lbl_Pug,
		_self_lbl_Poodle,
		_self_lbl_Fox,
		_self_lbl_Score;
	public UIProgressBar _self_pb_Missions;

	#region Properties
	PackedSprite _blackBackGround;
	public PopupState
		State{get;private set;}
	PeriodType
		PeriodType{get;set;}
	#endregion Properties
	#region Event Handlers
	void Start()
	{
		PeriodType=PeriodType.Daily;
		State=PopupState.Hide;
		_camera.localPosition=_hidePosition;		
		_blackBackGround=transform.parent.FindChild("BlackBackground").GetComponent<PackedSprite>();
		_blackBackGround.gameObject.SetActive(false);
		State=PopupState.Hide;
		GameLogic.RankingScript=this;
		transform.parent.gameObject.SetActive(false);
	}
	void Update()
	{
		float deltaTime=Time.deltaTime;
		// Unity reports a zero delta while the time scale is zero; substituting the fixed step
		// keeps the slide running.
		if(deltaTime==0)
			deltaTime=Time.fixedDeltaTime;
		switch(State)
		{
			case PopupState.Hide:
			break;
		case PopupState.Opening:
			Vector3 direction1=(_showPosition-_camera.localPosition).normalized;
			// _ySpeed starts negative, so the first frames move the camera away from the target
			// until acceleration turns it around. Opening from -500 at 7000 per second squared,
			// that takes about 0.07 s. While the step is negative, the distance test below always
			// passes.
			_ySpeed+=_yAcc*deltaTime;
			float ySpeeTmp=_ySpeed*deltaTime;
			if(Vector3.Distance(_showPosition,_camera.localPosition)>ySpeeTmp)
				_camera.localPosition+=(direction1*ySpeeTmp);
			else
			{
				// Snapping to the exact position ends the slide. The background and the ranking
				// request wait until the popup is fully open.
				_camera.localPosition=_showPosition;
				State=PopupState.Show;
				GenericEvent();
				_blackBackGround.gameObject.SetActive(true);
			}
			break;
		case PopupState.Show:
			
			break;
		case PopupState.Closing:
			Vector3 direction2=(_hidePosition-_camera.localPosition).normalized;
			_ySpeed+=_yAcc*deltaTime;
			float ySpeeTmp2=_ySpeed*deltaTime;
			if(Vector3.Distance(_hidePosition,_camera.localPosition)>ySpeeTmp2)
				_camera.localPosition+=(direction2*ySpeeTmp2);
			else
			{
				_camera.localPosition=_hidePosition;
				State=PopupState.Hide;
				transform.parent.gameObject.SetActive(false);
				// When an entry is queued, it is dropped and the popup reopens straight away.
				if(_queue.Count>0)
				{
					_queue.Dequeue();
					Show();
				}
			}
			break;
		}
	}
	#endregion Event Handlers
	#region Public
	public
		void Show()
	{
		// Only a fully hidden popup can open, so taps during a slide are ignored.
		if(State!=PopupState.Hide)
			return;
		_tempCameras.Clear();
		// Every current UI camera is moved into _tempCameras, so only the popup camera, limited to
		// layer 11, gets input while open. Hide re-adds them at their original indices.
		while(GameManager.UIManager.uiCameras.Length>0)
		{
			_tempCameras.Add(GameManager.UIManager.uiCameras[0]);
			GameManager.UIManager.RemoveCamera(0);
		}
		GameManager.UIManager.AddCamera(_camera.camera,new LayerMask{value=((1<<11))},float.PositiveInfinity,0);
		transform.parent.gameObject.SetActive(true);
		_blackBackGround.gameObject.SetActive(false);
		_ySpeed=-500.0f;
		State=PopupState.Opening;
	}

	public
		void Hide()
	{
		// Hide does not check State. It restores the cameras at once, while Update carries out the
		// slide out.
		StartCoroutine(Erase());
		State=PopupState.Closing;
		_ySpeed=-700.0f;

		
		
		while(GameManager.UIManager.uiCameras.Length>0)
			GameManager.UIManager.RemoveCamera(0);
		
		for(int i=0;i<_tempCameras.Count;i++)
			GameManager.UIManager.AddCamera(_tempCameras[i].camera,_tempCameras[i].mask,_tempCameras[i].rayDepth,i);
		_blackBackGround.gameObject.SetActive(false);
	}
	#endregion Public
	#region GUI Handlers
	public
		void CloseEvent()
	{
		GameLogic.SoundManager.Button_FX.PlayFX();
		Hide();
	}

	void GenericEvent()
	{
		DateTime now=DateTime.Now;
		// The timestamp is recorded before the request is sent. A revisit within five minutes
		// therefore redraws cached data, even if the first response has not arrived.
		if(!_lastRefresh.ContainsKey(PeriodType)||(now-_lastRefresh[PeriodType]>_timeToRefresh) )
		{
			_lastRefresh[PeriodType]=now;
			StartCoroutine(Erase());
			GameManager.FrozenLogicServerRanking(PeriodType,ServerCallback);
		}
		else
			Refresh();
	}
	void DailyEvent()
	{
		if(PeriodType==PeriodType.Daily)
			return;
		GameLogic.SoundManager.Button_FX.PlayFX();
		PeriodType=PeriodType.Daily;
		GenericEvent();
	}
	void GeneralEvent()
	{
		if(PeriodType==PeriodType.General)
			return;
		GameLogic.SoundManager.Button_FX.PlayFX();
		PeriodType=PeriodType.General;
		GenericEvent();
	}
	void MonthlyEvent()
	{
		if(PeriodType==PeriodType.Monthly)
			return;
		GameLogic.SoundManager.Button_FX.PlayFX();
		PeriodType=PeriodType.Monthly;
		GenericEvent();
	}
	void WeeklyEvent()
	{
		if(PeriodType==PeriodType.Weekly)
			return;
		GameLogic.SoundManager.Button_FX.PlayFX();
		PeriodType=PeriodType.Weekly;
		GenericEvent();
	}

	#endregion GUI Handlers
	#region Privates
	void ServerCallback(Hashtable ht)
	{
		if(ht==null)
			return;
		// One response may carry several periods, keyed by their enum names. Each one is cached,
		// but only the selected period is drawn.
		foreach(PeriodType periodType in Periods)
		{
			string key=periodType.ToString();
			if(ht.ContainsKey(key))
			{
				if(!_data.ContainsKey(periodType))
					_data[periodType]=new Hashtable();
				_data[periodType]=ht[key] as Hashtable;
				if(periodType==PeriodType)
					Refresh();
			}
		}

	}
	void Refresh()
	{
		// A fill already running is left alone; Fill checks at its end whether the selected period
		// changed meanwhile.
		if(_inFill)
			return;
		if(_data.ContainsKey(PeriodType)&&_data[PeriodType]!=null)
		{
			StartCoroutine(Fill(this.PeriodType,this._data[PeriodType]));
		}
	}
	IEnumerator Erase()
	{
		while(_scroll.Count>0)
		{
			_scroll.RemoveItem(0,true);
			yield return new WaitForSeconds(0.01f);
		}
	}
	IEnumerator Fill(PeriodType periodType, Hashtable ht)
	{
		_inFill=true;
		while(_scroll.Count>0)
		{
			_scroll.RemoveItem(0,true);
			yield return new WaitForSeconds(0.03f);
		}
		yield return new WaitForSeconds(0.05f);
		Hashtable me=ht["me"] as Hashtable;
		if(me!=null)
		{
			_self_lbl_Position.Text=string.Empty;
			_self_lbl_Name.Text=(me["PlayerName"]??"???").ToString();
			_self_lbl_York.Text=me["YorkLevel"].ToString();
			_self_lbl_Pug.Text=me["PugLevel"].ToString();
			_self_lbl_Poodle.Text=me["PoodleLevel"].ToString();
			_self_lbl_Fox.Text=me["FoxLevel"].ToString();
			_self_lbl_Score.Text=Convert.ToInt32(me["Score"]).ToString();
			// Share of this player's done missions over the locally known total. For example, 12
			// of 48 gives 0.25.
			_self_pb_Missions.Value=Convert.ToInt32(me["MissionsDone"])/(float)GameLogic.MissionManager.TotalMissions;
		}
		ArrayList rankingItems=ht["ranking"] as ArrayList;

		// Rows are numbered from 1, in the order the server sent them.
		int pos=1;
		foreach(object rankingItem in rankingItems)
		{
			Hashtable ranking=rankingItem as Hashtable;
			RankingItem ri=((GameObject)Instantiate(_rankingItemPrefab)).GetComponent<RankingItem>();
			ri.name=ri.name.Replace("(Clone)",string.Empty);
			// A missing name shows as ???, and Convert.ToInt32 turns a missing numeric field into
			// 0.
			ri.Reset(pos++,
                                 (ranking["PlayerName"]??"???").ToString(),
			         Convert.ToInt32(ranking["YorkLevel"]),
			         Convert.ToInt32(ranking["PugLevel"]),
			         Convert.ToInt32(ranking["PoodleLevel"]),
			         Convert.ToInt32(ranking["FoxLevel"]),
			         Convert.ToInt32(ranking["MissionsDone"]),
			         Convert.ToInt32(ranking["Score"]),
			         (ranking["Platform"]??string.Empty).ToString()
			         );
			_scroll.AddItem(ri.GetComponent<UIListItemContainer>());
			yield return new WaitForSeconds(0.05f);
		}
		_inFill=false;
		// If the player switched period during this fill, say from Daily to Weekly, the earlier
		// Refresh returned early, so the new period is drawn now.
		if(periodType!=PeriodType)
			Refresh();
	}

	#endregion Privates


	private void OpenGoogleEvent() {
		GameLogic.SoundManager.Button_FX.PlayFX();
		// When the player is not signed in, the tap only starts authentication; the leaderboard
		// opens on a later tap.
		if (PlayGameServices.isSignedIn()) {
			PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.AllTime);
		} else {
			PlayGameServices.authenticate();
		}
	}
}
