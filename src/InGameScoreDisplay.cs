/*
 * Runs the jump HUD. updateScore is called with recordJump true during a jump, adding air score
 * and raising the stunt multiplier for each new best turn, roll or tumble count. It is called with
 * recordJump false on the ground, where the jump is banked into scoreManagement or, if invalid,
 * the multiplier is dropped. Bonus messages scroll through bonusList, and the stunt needle,
 * multiplier text and swipe hint follow these events.
 */
using UnityEngine;

[System.Serializable]
public class InGameScoreDisplay : MonoBehaviour {
	
	public TextDisplay airScore;
	
	public TextDisplay stuntScore;
	public TextDisplay multiplierDisplay;
	public TimedTextDisplay[] bonusList;
	/// <summary>
	/// This is a digit-to-letter table: each decimal digit d is drawn as letternums[d], so 12
	/// becomes "gh".
	/// </summary>
	private string letternums = "fghijklmnop";
	
	private string lastAirDisplay = "";
	private string lastStuntDisplay = "";
	/// <summary>
	/// Holds the time of the last drawn score, which is used for the 1-second combo window and the
	/// 2-second clear.
	/// </summary>
	private float timeStill = 0.0f;
	
	public bool isDrawing = false;
	private float scoreMarker=0.0f;
	private float scoreMultiplier =1.0f;
	
	private float lastAir = 0.0f;
	private float currentAir = 0.0f;
	private float airScoreNum = 0.0f;
	
	private int bestturn = 0;
	private int besttumble = 0;
	private int bestroll = 0;
	private int jumpScore = 0;
	private int lastJump = 0;
	private int bonusCount = 0;
	public ScoreManagement scoreManagement;
	
	public GameObject stuntOmeter;
	public TextDisplay stuntMultiplier;
	
	public ParticleEmitter stuntEmitter;
	private bool isScoring = false;
	
	public AudioSource loseStuntAudio;
	
	public float MaxMultiplier = 20;
	
	public Renderer swipeRender;

	// Use this for initialization
	public virtual void Start () {
		stuntEmitter.emit = false;
		Debug.Log("score man "+scoreManagement);
		swipeRender.enabled = false;
	}
	
	private bool swipeHappened = false;
	public virtual void startJump()
	{
		swipeRender.enabled = true;
	}
	public virtual void setLoc(Vector3 v)
	{
		// Maps v to HUD coordinates: v (0.5, 0.5) gives x 2.4 and y -20.
		var px = (0.1f + v.x-0.5f) * 24;
		Vector3 pos = transform.position;
		pos.x = px;
		transform.position = pos;
		
		var py= (0.1f + v.y-0.5f) * 10 - 21;
		pos = transform.position;
		pos.y = py;
		transform.position = pos;
	}
	public virtual void clearBonusDisplays()
	{
		
		for( var i =0; i < bonusList.Length ; i++)
		{
			bonusList[i].clearMe();
		}
	}	
	public virtual void swipeOccured()
	{
		swipeHappened = true;
		if (swipeRender.enabled)
			swipeRender.enabled = false;
	}
	
	public virtual void newBonusDisplay(string bonus)
	{		
		swipeRender.enabled = false;
		// Texts and remaining times are copied first, so shifting down does not overwrite a slot
		// before it moves. Each message keeps its timer, the last slot's message drops off, and
		// slot 0 gets the new text with a full viewTime.
		string[] previousTexts = new string[bonusList.Length];
		float[] previousTimes = new float[bonusList.Length];
		
		for(var i =0; i < bonusList.Length;i++)
		{
			previousTexts[i] = bonusList[i].displayText;
			previousTimes[i] = bonusList[i].remainingTime();
		}
		
		for(int i = bonusList.Length - 1; i >= 1; i--)
		{
			int m = i-1;
			if(previousTexts[m] != string.Empty)
			{
				bonusList[i].reDrawText(previousTexts[m],previousTimes[m]);
			}
			else
			{
				bonusList[i].clearMe();
			}
		}
		
		bonusList[0].DrawText(bonus);
	}
	
	public virtual void updateTurns(int turns)
	{
		// turns counts half turns, so 3 shows "540>".
		int deg = turns * 180;
		newBonusDisplay(string.Empty + deg + ">");
	}
	public virtual void updateTumbles(int tumbles)
	{
		if(tumbles < 0)tumbles = 0-tumbles;
		newBonusDisplay("Tumble x"+tumbles);
	}
	
	public virtual void updateRolls(int rolls)
	{
		newBonusDisplay("Roll x"+rolls);
	}

	public virtual int getScore()
	{
		return scoreManagement.getScore();
	}
	
	public virtual void updateScore (int air, Vector3 angleChange, bool recordJump, bool invalid) {
		if(recordJump)
		{
			
			// A combo needs a new jump to begin within 1 second of the last drawn score, after a
			// banked jump worth more than 50.
			if(!isScoring && Time.time - timeStill < 1.0f && lastJump > 50) 
			{
				increaseMultiplier();
				bonusCount ++;
				newBonusDisplay("combo");
			}
			isScoring  = true;
			currentAir = air*1.0f;
			// Only air gained since the previous call is added, weighted by the multiplier plus 5
			// per unit of air below 5. For example, air going from 2 to 3 at multiplier 1 adds
			// 1*(1+2*5) = 11.
			float newAirAdjust = currentAir - lastAir;
			float penalty = 5.0f - currentAir;
			penalty  = penalty >= 0 ?  penalty : 0;
			airScoreNum += newAirAdjust*(scoreMultiplier+penalty*5.0f);
			int m_score = Mathf.FloorToInt(airScoreNum);
			m_score = m_score >= 0 ? m_score : 0;
			jumpScore = m_score;
			lastAir = currentAir;
			string dis = null;
			float testroll = angleChange.y;
			testroll = testroll >= 0 ? testroll : 0 - testroll;
			float testtumble = angleChange.z;
			testtumble = testtumble >= 0 ? testtumble : 0-testtumble;
			float testturn = angleChange.x;
			testturn  = testturn >= 0 ? testturn : 0-testturn;
			// The y angle counts 180-degree turns, while z and x count 360-degree rolls and
			// tumbles. A count raises the multiplier only when it beats this jump's best.
			int turns = Mathf.FloorToInt(testroll / 180);
			int rolls = Mathf.FloorToInt(testtumble / 360);
			int tumbles = Mathf.FloorToInt(testturn / 360);
			if(turns > bestturn )
			{
				bonusCount++;
			
				bestturn = turns;
				increaseMultiplier();
				updateTurns(turns);
			}
			if(rolls > bestroll )
			{
				bonusCount++;
				
				bestroll = rolls;
				increaseMultiplier();
				updateRolls(rolls);
			}
			if(tumbles > besttumble )
			{
				bonusCount ++;
				increaseMultiplier();
				besttumble = tumbles;
				updateTumbles(tumbles);
			}
			if(m_score == 0)
			{
				
				dis = "";
				if(Time.time - timeStill > 1.0f && dis != lastAirDisplay)
				{
					airScore.DrawText(dis);
					lastAirDisplay = dis;
					isDrawing = false;
					
					multiplierDisplay.DrawText(dis);
					m_score = 0;
				}
			}
			else 
			{
				if (!swipeRender.enabled && !swipeHappened) 
					swipeRender.enabled = true;
				dis = ""+m_score;
				if(dis != lastAirDisplay && dis != "")
				{
					isDrawing = true;
					timeStill = Time.time;
					lastAirDisplay = dis;
					airScore.DrawText( dis);
					string m_string = string.Empty;
					// The shown level comes from scoreManagement.multiplier, written as "e" plus
					// its digits through letternums, so 3 becomes "ei". Levels of 1 or less draw
					// nothing here.
					int multLevel = Mathf.FloorToInt(scoreManagement.multiplier);
					if(multLevel > 1)
					{
						m_string = "e";
						string ms = string.Empty + multLevel;
						for(int i = 0; i < ms.Length; i++)
						{ 
							int asInt = int.Parse(string.Empty+ms[i]);
							m_string += letternums[asInt];
						}
						
						multiplierDisplay.DrawText(m_string);
					}
				}
			}
			// Once the jump has scored, the stunt text is the whole absolute y rotation spelled
			// through letternums with "d" appended, so 365.7 becomes "ilkd".
			if( m_score <= 0 ) dis = "";
			else 
			{
				testroll = testroll >= 0 ? testroll : 0 -testroll;
				dis = string.Empty+ Mathf.Floor( testroll );
			}
			if(dis != "")
			{
				int ln = dis.Length;
				string m_string2 = string.Empty;
				for(int j = 0; j < ln ; j++)
				{ 
					int asInt2 = int.Parse(string.Empty+dis[j]);
					m_string2 += letternums[asInt2];
				} 
				if(m_string2 != lastStuntDisplay)
				{
					stuntScore.DrawText(m_string2+"d");
					lastStuntDisplay = m_string2;
				}
				isDrawing = true;
				timeStill = Time.time;
			}
		}
		else
		{
			string dis = "";
			isScoring = false;
			if(jumpScore != 0)
			{
				// An invalid landing discards the jump: the multiplier is reset, 0 is shown, the
				// bonus list is cleared and lastJump is zeroed so no combo can follow.
				if(invalid)
				{
					emptyMultiplier();
					timeStill = Time.time;
					airScore.DrawText("0");
					multiplierDisplay.DrawText("eee");
					stuntScore.DrawText(string.Empty );
					clearBonusDisplays();
					lastJump = 0;
				}
				else
				{
					if(scoreManagement!= null)
					{
						scoreManagement.addJumpScore(jumpScore);
						lastJump = jumpScore;
					}
					// bonusCount is the number of multiplier raises during the jump, and the bonus
					// message appears only if the pickup request succeeds.
					if(bonusCount >= 1)
						if(scoreManagement.createBonusPickup(bonusCount))
							newBonusDisplay ("bonus");
				}
				jumpScore = 0;
				bonusCount = 0;
			}
			if(Time.time - timeStill > 2.0f)
			{
				swipeHappened = false;
				if (swipeRender.enabled)swipeRender.enabled = false;
				if(lastStuntDisplay != dis)
				{  
					stuntScore.DrawText(dis);
					lastStuntDisplay = dis;
					dis = string.Empty;
					airScore.DrawText(dis);
					multiplierDisplay.DrawText(dis);
					lastAirDisplay = dis;
					isDrawing = false;
				}
			}
			
			// Per-jump bests and air totals reset on every grounded call.
			bestturn = 0;
			besttumble = 0;
			bestroll = 0;
			lastAir = 0;
			airScoreNum = 0;
		}
	}
	
	public virtual void disableScore()
	{
		jumpScore = 0;
	}
	public virtual void emptyMultiplier () 
	{
		if(scoreMultiplier > 1.0f)
		{
			loseStuntAudio.Play();
		}
		
		stuntEmitter.emit = false;
		// The needle returns faster for a small multiplier: 10 gives 0.3 s, and 20 or more gives
		// 0.6 s.
		float stunttime = scoreMultiplier / 20;
		if(stunttime > 1) stunttime = 1;
		stunttime *= 0.6f;
		iTween.RotateTo(stuntOmeter, iTween.Hash("rotation", new Vector3(0,180,0), "time", stunttime, "easetype", "bounce", "islocal", true));
		
		scoreMultiplier = 1.0f;
		stuntMultiplier.DrawText(""+scoreMultiplier);
	}
	
	public virtual void increaseMultiplier()
	{
		scoreMultiplier += 1.0f;
		
		float needleAngle = scoreMultiplier / MaxMultiplier;
		needleAngle = (needleAngle*180.0f) <= 180.0f ? needleAngle*180.0f : 180.0f ;
		
		stuntOmeter.transform.localEulerAngles = new Vector3(0,180-needleAngle,0);
		scoreManagement.driveSounds.newBonus ((int)scoreMultiplier);
		// Passing MaxMultiplier starts the particles and sets the multiplier to 1.5 times the max,
		// so with a max of 20 it settles at 30 on each further raise.
		if(scoreMultiplier > MaxMultiplier)
		{
			stuntEmitter.emit = true;
			scoreMultiplier = MaxMultiplier * 1.5f;
		}
		
		stuntMultiplier.DrawText(""+scoreMultiplier);
	}
}
