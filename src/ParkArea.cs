/*
 * Runs a parking mission: it times the attempt, bobs the arrow, and once the player's car from the
 * camera is within 40 units, polls four triggers. When all four detect, it completes once: ad
 * shown, next level unlocked, time frozen, finish panel shown, with Earning paid only on the
 * level's first finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkArea : MonoBehaviour {
	public int Earning;
	public Transform Arrow;
	
	private Transform Player;
	public TriggerDetect[] Triggers;
	public RCCCarCamera cam;
	
	public Transform Target;
	
	
	public Text TimeT,EarningsT;
	private float time;
	
	private bool isFinish;
	public GameObject FinishPanel;
	public GameObject PlayersPanel;
	
	
	public Text FinishStatus;
	
	private LanguageSystem languageSystem;
	
	
	void Awake()
	{
		languageSystem = gameObject.GetComponent<LanguageSystem> ();
	}
	
	void Start () {
		arrowRising=true;
		gameObject.AddComponent<ADSManager>();
		// MissionCompleted shows the ad through this same ADSManager, so it must be added here
		// first.
		gameObject.GetComponent<ADSManager> ().CreateInterstital ();
	}
	
	void Update () 
	{
		if(!isFinish)
		{
			time+=Time.deltaTime;
		}
		ArrowAnimation();
		
		
		if(Player)
		{
			float d = Vector3.Distance(Player.position,transform.position);
			if(d<40)
			{
				DetectTrailer();
			}
		}
		else
		{
			if(cam.playerCar)
				Player = cam.playerCar;
		}
		
	}
	
	bool trailerParked;
	void DetectTrailer()
	{
		// trailerParked makes completion one-shot; without it the ad and payment would repeat
		// every frame while parked.
		if(!trailerParked)
		{
			if(Triggers[0].isDetect && Triggers[1].isDetect&& Triggers[2].isDetect&& Triggers[3].isDetect)
			{
				isFinish=true;
				MissionCompleted();
				trailerParked = true;
			}
		}
	
	}
	
	
	void MissionCompleted()
	{
		gameObject.GetComponent<ADSManager> ().ShowInterstital ();
		PlayerPrefs.SetInt ("Level" + (Application.loadedLevel + 1), 1);
		
		// A stored finish flag means a repeat clear: Earning is zeroed and no money is added;
		// otherwise money is paid and the flag is set.
		if(PlayerPrefs.GetInt ("Level" + Application.loadedLevel +"finish") == 1)
		{
			FinishStatus.text = languageSystem.takeData("YOU_CANT_EARN_MONEY_FROM");
			
			Earning=0;
			Time.timeScale = 0.0f;
			PlayersPanel.SetActive(false);
			FinishPanel.SetActive(true);
			TimeT.text = ((int)time).ToString();
			EarningsT.text = "$" + Earning;
		}
		
		else
		{
			FinishStatus.text = string.Empty;
			Time.timeScale = 0.0f;
			PlayersPanel.SetActive(false);
			FinishPanel.SetActive(true);
			TimeT.text = ((int)time).ToString();
			EarningsT.text = "$" + Earning;
			MoneySystem.MoneyAddRemove(Earning);
			PlayerPrefs.SetInt ("Level" + Application.loadedLevel +"finish", 1);
		}
	}
	
	bool arrowRising;
	bool arrowFalling;
	void ArrowAnimation()
	{
		if(arrowRising)
		{
			if(Arrow.position.y<4)
			{
				// Lerp toward y+5 with t = 1.35·dt rises about 0.135 per frame at dt 0.02;
				// direction flips at 4 and -0.15.
				Arrow.position = new Vector3(Arrow.position.x,Mathf.Lerp(Arrow.position.y,Arrow.position.y+5,Time.deltaTime*1.35f),Arrow.position.z);
			}
			else
			{
				arrowRising=false;
				arrowFalling=true;
			}
		}
		
		if(arrowFalling)
		{
			if(Arrow.position.y>-0.15f)
			{
				Arrow.position = new Vector3(Arrow.position.x,Mathf.Lerp(Arrow.position.y,Arrow.position.y-5,Time.deltaTime*1.35f),Arrow.position.z);
			}
			else
			{
				arrowFalling=false;
				arrowRising=true;
			}
		}
	}
	
	
}
