/*
 * Drives a chase camera and the level flow for a level that hands control through a list of cars.
 * Start reads the level and mode from PlayerPrefs, copies that level's car list, aims the camera
 * at the first car and sets the countdown. Each later CamSeting call moves the target to the next
 * car; the last one frees the trailer's physics and tags that car PlayerCar. FixedUpdate samples
 * the target's yaw and speed, and LateUpdate eases the camera around it by that yaw plus a view
 * offset. Update runs the timer until oneTimeCall is cleared by time-out or crash, and
 * setTimeStars saves best time, stars and unlocks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class carcamcsharp : MonoBehaviour {
	
	/// <summary>
	/// distance and height are the camera's offset from the target; setLevelComplete, the view
	/// buttons and GameOverAccident overwrite them at run time.
	/// </summary>
	public float distance = 6.4f;
	public float height = 1.4f;
	/// <summary>
	/// Both damping values are multiplied by Time.deltaTime and speed in LateUpdate, so larger
	/// values make the camera catch up faster.
	/// </summary>
	public float rotationDamping = 3.0f;
	public float heightDamping=2.0f;
	/// <summary>
	/// Field of view grows by this much per unit of target speed; see FixedUpdate.
	/// </summary>
	public float zoomRacio = 0.5f;
	public float DefaultFOV = 60;
	/// <summary>
	/// Shared multiplier on both camera lerps; GameOverAccident drops it to 0.1 for a slow swing
	/// after a crash.
	/// </summary>
	public float speed=1.0f;


	/// <summary>
	/// Each of these gets a convex MeshCollider in Start, and finalTruckGetCommand destroys those
	/// colliders again.
	/// </summary>
	public Transform[] R;
	public Transform Trailer;
	public Animation OpenGate;
	public Transform car;
	public Transform[] Level1Car;
	public Transform[] Level2Car;
	public Transform[] Level3Car;
	public Transform[] Level4Car;
	public Transform[] Level5Car;
	public Transform[] Level6Car;
	public Transform[] Level7Car;
	public Transform[] Level8Car;
	public Transform[] Level9Car;
	public Transform[] Level10Car;
	public Transform[] Level11Car;
	public Transform[] Level12Car;
	public Transform[] Level13Car;
	public Transform[] Level14Car;
	public Transform[] Level15Car;
	public Transform[] Level16Car;
	public Transform[] Level17Car;
	public Transform[] Level18Car;
	public Transform[] Level19Car;
	public Transform[] Level20Car;
	/// <summary>
	/// Only the y component is used: the target's yaw as sampled in FixedUpdate.
	/// </summary>
	Vector3 rotationVector;
	float wantedAngel;
	/// <summary>
	/// Yaw offset in degrees added to the target's heading; 0 is behind, 90 is the left side, 180
	/// is in front and -90 is the right side.
	/// </summary>
	int angle=0;
	public bool camfront=false;
	/// <summary>
	/// Holds the current level's cars, copied from one of the LevelNCar arrays; setLevelComplete
	/// walks it with CurentCar.
	/// </summary>
	public Transform[] LevelCar;

	/*------------UI-----------*/
	public Canvas MainMenu;
	public Canvas PauseMenu;
	public Canvas CrashMenu;
	public Canvas TimesUp;
	public Canvas WinnMenu;
	public Canvas LoaderMenu;
	public Image GearBallImg;
	public Image TrolyDoorBT;
	public Image TruckCarBT;

	public float myHeight;
	public bool getStarted;
	public bool getStartedTruck;
	public int GB;
	public GameObject MainJoyStick;
	/// <summary>
	/// Set to 1 when pause or time-out hides the joystick, so ResumeClick knows to show it again.
	/// </summary>
	int JoyIndex=0;

	/// <summary>
	/// Index of the next LevelCar entry that setLevelComplete will activate.
	/// </summary>
	int CurentCar=0;
	int tempLevel;
	int tempMode;

	bool IsTruck;


	/*-------------angle select---------*/
	public Image[] AngleImage;
	public Sprite[] BlackAngleSpr;
	public Sprite[] GreenAngleSpr;

	GameObject dragCar;
	Truck2 truck2;

	public Animation DownFlore;
	/// <summary>
	/// Counts the setLevelComplete calls that took the first branch; level 10 uses it to replay the
	/// floor animation once.
	/// </summary>
	int intForDownCall=0;




	/// <summary>
	/// tempTimeDecrese counts down from the level's given time, and tempTimeIncrese counts up the
	/// time actually played.
	/// </summary>
	float tempTimeDecrese=0;
	float tempTimeIncrese=0;
	float tempTimeGiven;
	int minute;
	int second;
	int milisecond;
	public Text textTime;

	/// <summary>
	/// While true, Update runs the timer; time-out and crash clear it, which also stops
	/// GameOverAccident from running twice.
	/// </summary>
	public bool oneTimeCall;

	/*----------Win menu------------------*/

	public Text currentMissionText;
	public Text yourTimeText;
	public Text targetTimeText;
	public Text yourBestTimeText;
	public Image Star;
	public Sprite star1Sprite;
	public Sprite star2Sprite;
	public Sprite star3Sprite;

	/*------------Mussic setting------------*/
	GameObject ForSound;
	BGsound BGS;

	/// <summary>
	/// Caches the Truck2 component of the object tagged DragCar, if one exists.
	/// </summary>
	void findDragCarObj()
	{
		dragCar = GameObject.FindGameObjectWithTag("DragCar");
		if(dragCar)
		{
			truck2 = dragCar.GetComponent<Truck2>();
		}
	}
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved level or mode no branch
	/// below matches.
	/// </summary>
	void Start () {
		oneTimeCall = true;
		
		AudioListener.volume =1;
		ForSound = GameObject.Find("SoundObject");
		if(ForSound)
		{
			BGS = ForSound.GetComponent<BGsound>();
		}
		
		intForDownCall=0;
		PauseMenu.enabled = false;
		CrashMenu.enabled = false;
		WinnMenu.enabled = false;
		LoaderMenu.enabled = false;
		TimesUp.enabled =false;
		// The trailer and these parts are kept kinematic and held in place until
		// finalTruckGetCommand releases them for the last car.
		foreach(Transform tempR in R)
		{
			tempR.gameObject.AddComponent<MeshCollider>().convex = true;
		}
		Trailer.GetComponent<Rigidbody>().isKinematic=true;
		Trailer.GetComponent<BoxCollider>().enabled=false;
		Trailer.parent.GetComponent<Rigidbody>().isKinematic=true;
		GB=1;
		
		tempLevel = PlayerPrefs.GetInt("Level");

		tempMode = PlayerPrefs.GetInt("UserMode");
		CurentCar=0;
		if(tempLevel==1 ||tempLevel==2||tempLevel==5||tempLevel==6||tempLevel==8||tempLevel==9||tempLevel==10)
		{
			DownFlore.Play("secondFloreAnim");
		}


		
		// levelCarSet must run before CamSeting, which reads LevelCar.Length and indexes it.
		levelCarSet();
		getStarted = false;
		getStartedTruck= false;

		CamSeting();
		setTargetTime();
		
	}
	void ClickSound()
	{
		if(BGS)
		{
			BGS.BTEffect();
		}
	}

	/// <summary>
	/// Shows an interstitial through the component on the object named ForAdd; if the object or
	/// component is missing, nothing happens.
	/// </summary>
	public void AddDisplay()
	{
		
		GameObject temp = GameObject.Find("ForAdd");
		if(temp)
		{
			GoogleMobileAdsDemoScript goog = temp.GetComponent<GoogleMobileAdsDemoScript>();
			if(goog)
			{
				goog.Show_I();
			}
		}
		
	}
	// Update is called once per frame
	void Update () {
		// Modes 1 and 3 count down against the target time and modes 2 and 4 only count up; other
		// modes show no timer.
		if( oneTimeCall)
		{
			if(tempMode==1||tempMode==3)
			{
				// The check comes before the decrement, so the frame that drives the value below
				// zero still draws it, and the next frame ends the game.
				if(tempTimeDecrese<0)
				{
					GameOverTimesUp();
				}else
				{
					tempTimeIncrese = tempTimeIncrese+Time.deltaTime;
					tempTimeDecrese = tempTimeDecrese-Time.deltaTime;
					// Example: 175 seconds left gives minute 2 and second 55, shown as "02:55".
					minute = (int)(tempTimeDecrese/60);
					second = (int)(tempTimeDecrese%60);
					textTime.text= minute.ToString("00")+":"+second.ToString("00");
				}
			}
			else if(tempMode==2||tempMode==4)
			{
				tempTimeIncrese = tempTimeIncrese+Time.deltaTime;
				minute = (int)(tempTimeIncrese/60);
				second = (int)(tempTimeIncrese%60);
				textTime.text= minute.ToString("00")+":"+second.ToString("00");
			}
		}
	}
	/// <summary>
	/// Ends the run on time-out: it stops the timer and sound, switches canvases, sets isFlying on
	/// both tagged cars and hides the joystick so ResumeClick can restore it.
	/// </summary>
	void GameOverTimesUp()
	{


		oneTimeCall = false;
		AudioListener.volume =0;
		TimesUp.enabled=true;
		MainMenu.enabled =false;
		GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
		if(goCar)
		{
			RCCCarControllerV2 temPlayerCar = goCar.GetComponent<RCCCarControllerV2>();
			if(temPlayerCar)
			{
				temPlayerCar.isFlying = true;
			}
		}
		GameObject Go = GameObject.FindWithTag("PlayerCar");
		if(Go)
		{
			RCCCarControllerV2 temPlayerCar = Go.GetComponent<RCCCarControllerV2>();
			if(temPlayerCar)
			{
				temPlayerCar.isFlying = true;
			}
		}
		AddDisplay();
		if(MainJoyStick.activeSelf)
		{
			
			JoyIndex=1;
			MainJoyStick.SetActive(false);
		}
		
		
		
	}
	/// <summary>
	/// Crash sequence run as a coroutine: it raises and swings the camera (angle 90, height 25,
	/// slow speed), freezes the cars, then after three scaled seconds shows an ad and the crash
	/// menu.
	/// </summary>
	public IEnumerator  GameOverAccident()
	{
		if(oneTimeCall)
		{
			angle =90;
			height =25;
			speed =0.1f;
			AudioListener.volume =0;
			MainMenu.enabled =false;
			GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
			if(goCar)
			{
				RCCCarControllerV2 temPlayerCar = goCar.GetComponent<RCCCarControllerV2>();
				if(temPlayerCar)
				{
					temPlayerCar.isFlying = true;
				}
			}
			GameObject Go = GameObject.FindWithTag("PlayerCar");
			if(Go)
			{
				RCCCarControllerV2 temPlayerCar = Go.GetComponent<RCCCarControllerV2>();
				if(temPlayerCar)
				{
					temPlayerCar.isFlying = true;
				}
			}
			oneTimeCall = false;
			yield return new WaitForSeconds(3.0f);
			AddDisplay();
			CrashMenu.enabled =true;
			
			StopCoroutine("GameOverAccident");
			
		}
	}

	/// <summary>
	/// Levels outside 1 to 10 leave tempTimeDecrese at 0, so in modes 1 and 3 it goes negative
	/// after one frame and the next Update times out.
	/// </summary>
	void setTargetTime()
	{
		if(tempLevel==1)
		{
			tempTimeDecrese = 175;
		}else if(tempLevel==2)
		{
			tempTimeDecrese = 240;
		}else if(tempLevel==3)
		{
			tempTimeDecrese = 220;
		}else if(tempLevel==4)
		{
			tempTimeDecrese = 270;
		}else if(tempLevel==5)
		{
			tempTimeDecrese = 340;
		}else if(tempLevel==6)
		{
			tempTimeDecrese = 370;
		}else if(tempLevel==7)
		{
			tempTimeDecrese = 530;
		}else if(tempLevel==8)
		{
			tempTimeDecrese = 550;
		}else if(tempLevel==9)
		{
			tempTimeDecrese = 680;
		}else if(tempLevel==10)
		{
			tempTimeDecrese = 780;
		}
		tempTimeGiven = tempTimeDecrese;
	}
	/// <summary>
	/// Fills the win menu, then saves best time, stars and the unlock in that order; in modes 2 and
	/// 4 the target time is shown as 00:00.
	/// </summary>
	public void setTimeStars()
	{
		if(tempMode==1||tempMode==3)
		{
			/*we get star 3/2/1 on time */
			minute = (int)(tempTimeIncrese/60);
			second = (int)(tempTimeIncrese%60);
			yourTimeText.text= minute.ToString("00")+":"+second.ToString("00");
			currentMissionText.text = tempLevel+"";
			minute = (int)(tempTimeGiven/60);
			second = (int)(tempTimeGiven%60);
			targetTimeText.text =minute.ToString("00")+":"+second.ToString("00");
			setBestTime();
			setStar();
			setLevelUp();
		}
		else if(tempMode==2||tempMode==4)
		{
			minute = (int)(tempTimeIncrese/60);
			second = (int)(tempTimeIncrese%60);
			yourTimeText.text= minute.ToString("00")+":"+second.ToString("00");
			currentMissionText.text = tempLevel+"";
			minute = 0;
			second = 0;
			targetTimeText.text =minute.ToString("00")+":"+second.ToString("00");
			setBestTime();
			setStar();
			setLevelUp();
		}
	}
	void setBestTime()
	{
		// The key joins level and mode as text, e.g. level 3 in mode 1 gives "BestTime31".
		string keyTime= "BestTime"+tempLevel+tempMode;

		int tempBestTime = PlayerPrefs.GetInt(keyTime);
		// The loop writes only when tempLevel is between 1 and 10; a stored 0 means no best time
		// yet, so the first finish is always saved.
		for(int i=1;i<=10;i++)
		{
			if(tempLevel==i)
			{
				if(tempBestTime==0)
				{
					// Truncates to whole seconds: 95.7 seconds is saved as 95 and later shown as
					// "01:35".
					PlayerPrefs.SetInt(keyTime, (int)tempTimeIncrese);
				}else if(tempTimeIncrese<tempBestTime)
				{
					PlayerPrefs.SetInt(keyTime,(int) tempTimeIncrese);
				}
			}
		}
		tempBestTime = PlayerPrefs.GetInt(keyTime);
		minute = tempBestTime/60;
		second = tempBestTime%60;
		yourBestTimeText.text =minute.ToString("00")+":"+second.ToString("00");
	}
	/// <summary>
	/// Stars come from the seconds still left on the countdown: 12 or more give three, 7 up to 12
	/// give two, and less gives one. Modes 2 and 4 never decrement tempTimeDecrese, so it still
	/// holds the level's given time here.
	/// </summary>
	void setStar()
	{

		string key = "BestStar"+tempLevel+tempMode;
		int temPbestStar = PlayerPrefs.GetInt(key);
		int tempStarCount=0;
		if(tempLevel==1)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}
		else if(tempLevel==2)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==3)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==4)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==5)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==6)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==7)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==8)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==9)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}else if(tempLevel==10)
		{
			if(tempTimeDecrese>=12)
			{
				tempStarCount=3;
			}else if(tempTimeDecrese<12 && tempTimeDecrese>=7)
			{
				tempStarCount=2;
			}else
			{
				tempStarCount=1;
			}
		}

		if(tempStarCount==3)
		{
			Star.sprite = star3Sprite;
		}
		else if(tempStarCount==2)
		{
			Star.sprite = star2Sprite;
		}else{
			Star.sprite = star1Sprite;
		}
		// Only a better star count is saved, so replays cannot lower the stored best.
		if(tempStarCount>temPbestStar)
		{
			PlayerPrefs.SetInt(key,tempStarCount);
		}
		
	}
	/// <summary>
	/// On any level but 10 this moves "Level" to the next level and raises the per-mode unlock only
	/// if it is higher. Example: finishing level 4 in mode 1 with unlockLevel1 at 4 saves Level 5
	/// and unlockLevel1 5.
	/// </summary>
	void setLevelUp()
	{
		int temUnlock = PlayerPrefs.GetInt("unlockLevel"+tempMode);
		
		if(tempLevel==10)
		{
			return;
		}else
		{
			PlayerPrefs.SetInt("Level",tempLevel+1);
			if(tempLevel+1>temUnlock)
			{
				PlayerPrefs.SetInt("unlockLevel"+tempMode,tempLevel+1);
			}
		}
		
	}
	/// <summary>
	/// Copies the array that matches tempLevel into LevelCar; for a level outside 1 to 20, LevelCar
	/// keeps whatever it held before.
	/// </summary>
	void levelCarSet()
	{
		if(tempLevel==1)
		{
			LevelCar = new Transform[Level1Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level1Car[a];
			}
		}else if(tempLevel==2)
		{
			LevelCar = new Transform[Level2Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level2Car[a];
			}
			
		}else if(tempLevel==3)
		{
			LevelCar = new Transform[Level3Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level3Car[a];
			}
		}else if(tempLevel==4)
		{
			LevelCar = new Transform[Level4Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level4Car[a];
			}
		}else if(tempLevel==5)
		{
			LevelCar = new Transform[Level5Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level5Car[a];
			}
		}else if(tempLevel==6)
		{
			LevelCar = new Transform[Level6Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level6Car[a];
			}
		}else if(tempLevel==7)
		{
			LevelCar = new Transform[Level7Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level7Car[a];
			}
		}else if(tempLevel==8)
		{
			LevelCar = new Transform[Level8Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level8Car[a];
			}
		}else if(tempLevel==9)
		{
			LevelCar = new Transform[Level9Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level9Car[a];
			}
		}else if(tempLevel==10)
		{
			LevelCar = new Transform[Level10Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level10Car[a];
			}
		}else if(tempLevel==11)
		{
			LevelCar = new Transform[Level11Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level11Car[a];
			}
		}else if(tempLevel==12)
		{
			LevelCar = new Transform[Level12Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level12Car[a];
			}
		}else if(tempLevel==13)
		{
			LevelCar = new Transform[Level13Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level13Car[a];
			}
		}else if(tempLevel==14)
		{
			LevelCar = new Transform[Level14Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level14Car[a];
			}
		}else if(tempLevel==15)
		{
			LevelCar = new Transform[Level15Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level15Car[a];
			}
		}else if(tempLevel==16)
		{
			LevelCar = new Transform[Level16Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level16Car[a];
			}
		}else if(tempLevel==17)
		{
			LevelCar = new Transform[Level17Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level17Car[a];
			}
		}else if(tempLevel==18)
		{
			LevelCar = new Transform[Level18Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level18Car[a];
			}
		}else if(tempLevel==19)
		{
			LevelCar = new Transform[Level19Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level19Car[a];
			}
		}else if(tempLevel==20)
		{
			LevelCar = new Transform[Level20Car.Length];
			for(int a =0;a< LevelCar.Length;a++)
			{
				LevelCar[a] = Level20Car[a];
			}
		}
	}
	/// <summary>
	/// Hands the camera to the next car; Start calls it once, and each further call advances one
	/// step through LevelCar.
	/// </summary>
	public void CamSeting()
	{
		setLevelComplete(LevelCar.Length);
	}

	/// <summary>
	/// Releases the held parts: removes the convex colliders, makes the trailer and its parent
	/// dynamic, enables the trailer's collider and plays the gate animation.
	/// </summary>
	void finalTruckGetCommand()
	{


		foreach(Transform tempR in R)
		{
			Destroy(tempR.gameObject.GetComponent<MeshCollider>());
		}
		Trailer.GetComponent<Rigidbody>().isKinematic=false;
		Trailer.GetComponent<BoxCollider>().enabled=true;
		Trailer.parent.GetComponent<Rigidbody>().isKinematic=false;

		OpenGate.Play("closeTruckPi6u");
	}
	/// <summary>
	/// Every entry but the last is handled by the first branch, which activates it and advances
	/// CurentCar; the last entry takes the else branch and stays the target on repeated calls.
	/// Example: with 3 cars, the first two calls activate cars 0 and 1, and the third call targets
	/// car 2.
	/// </summary>
	void  setLevelComplete(int totoalCar)
	{
		
		if(CurentCar>=0 && CurentCar<totoalCar-1)
		{
			// && binds tighter than ||, so on level 8 the animation plays on every call here, but
			// on level 10 only when intForDownCall is 1.
			if(tempLevel==8 || tempLevel==10 && intForDownCall==1)
			{
				DownFlore.Play("secondFloreAnim");
			}

			intForDownCall +=1;
			getStarted = false;
			car = LevelCar[CurentCar];

			car.GetComponent<RCCCarControllerV2>().mobileController = true;
			LevelCar[CurentCar].gameObject.SetActive(true);
			height =2;
			distance = 5;
			CurentCar +=1;
		}else
		{
			// The last car is tagged PlayerCar, which the view buttons use to pick the wider 16/8
			// camera offsets.
			getStarted = false;
			finalTruckGetCommand();
			
			car = LevelCar[CurentCar];
			
			car.gameObject.tag = "PlayerCar";
			
			car.GetComponent<RCCCarControllerV2>().isFlying=false;
			height =8;
			distance = 16;
		}
	}
	/// <summary>
	/// Runs after movement so the camera follows the target's final pose for the frame. It eases
	/// yaw and height separately, places the camera distance units back from the target along the
	/// eased yaw, then applies the eased height and looks at the target.
	/// </summary>
	void LateUpdate()
	{
		wantedAngel = rotationVector.y+angle;
		float wantedHeight = car.position.y + height;
		
		

		float currentAngel = transform.localEulerAngles.y;
		myHeight =transform.position.y;
		// LerpAngle takes the short way around, so going from 350 to 10 degrees passes through 0
		// and not 180.
		currentAngel = Mathf.LerpAngle(currentAngel,wantedAngel,rotationDamping*Time.deltaTime*speed);
		
		myHeight = Mathf.Lerp(myHeight,wantedHeight,heightDamping*Time.deltaTime*speed);
		
		
		Quaternion currentRotation = Quaternion.Euler(0f,currentAngel,0f);
		
		
		transform.position = car.position;
		// Example: eased yaw 0 and distance 5 put the camera 5 units along -z from the target;
		// with distance 0 it sits straight above.
		transform.position -= currentRotation*Vector3.forward*distance;
		
		transform.position = new Vector3(transform.position.x,myHeight,transform.position.z);
		
		
		transform.LookAt(car);
		
		
		
	}
	/// <summary>
	/// Samples the target's yaw and speed in the physics step for LateUpdate and the field of view;
	/// while getStarted is true the yaw is turned a further 90 degrees.
	/// </summary>
	void FixedUpdate()
	{
		float acc = 0.0f;
		
		
		if(getStarted)
		{
			rotationVector.y = car.eulerAngles.y+90;
		}else{
			rotationVector.y = car.eulerAngles.y;
		}
		
		acc = car.GetComponent<Rigidbody>().velocity.magnitude;
		
		// Example: DefaultFOV 60, zoomRacio 0.5 and 20 units per second give a field of view of
		// 70.
		GetComponent<Camera>().fieldOfView = DefaultFOV + acc*zoomRacio;
	}
	
	/// <summary>
	/// Each view button sets the yaw offset and a close or wide distance and height, then
	/// highlights its own entry of the five AngleImage slots, which therefore need at least five
	/// entries each.
	/// </summary>
	public void TopViewClick()
	{
		ClickSound();
		angle = 0;
		if(car.gameObject.tag=="PlayerCar"){
			distance =0;
			height=18;
		}else{
			distance =0;
			height=7;
		}
		
		for(int i=0;i<5;i++)
		{
			AngleImage[i].sprite = BlackAngleSpr[i];
		}
		AngleImage[0].sprite = GreenAngleSpr[0];
	}
	public void DownViewClick()
	{
		ClickSound();
		angle = 0;
		if(car.gameObject.tag=="PlayerCar"){
			distance =16;
			height=8;
		}else{
			distance =5;
			height=2;
		}
		
		for(int i=0;i<5;i++)
		{
			AngleImage[i].sprite = BlackAngleSpr[i];
		}
		AngleImage[1].sprite = GreenAngleSpr[1];
	}
	public void LeftViewClick()
	{
		ClickSound();
		angle = 90;
		if(car.gameObject.tag=="PlayerCar"){
			distance =16;
			height=8;
		}else{
			distance =5;
			height=2;
		}
		for(int i=0;i<5;i++)
		{
			AngleImage[i].sprite = BlackAngleSpr[i];
		}
		AngleImage[2].sprite = GreenAngleSpr[2];
		
	}
	public void UpViewClick()
	{
		ClickSound();
		angle = 180;
		if(car.gameObject.tag=="PlayerCar"){
			distance =16;
			height=8;
		}else{
			distance =5;
			height=2;
		}
		
		for(int i=0;i<5;i++)
		{
			AngleImage[i].sprite = BlackAngleSpr[i];
		}
		AngleImage[3].sprite = GreenAngleSpr[3];
		
	}
	public void RightViewClick()
	{
		ClickSound();
		angle = -90;
		if(car.gameObject.tag=="PlayerCar"){
			distance =16;
			height=8;
		}else{
			distance =5;
			height=2;
		}
		
		for(int i=0;i<5;i++)
		{
			AngleImage[i].sprite = BlackAngleSpr[i];
		}
		AngleImage[4].sprite = GreenAngleSpr[4];
		
	}
	/// <summary>
	/// Toggles GB between 0 and 1 (Start sets 1) and moves the gear image's pivot to match.
	/// </summary>
	public void GearBoxClick()
	{
		ClickSound();
		if(GB==0)
		{
			
			GB=1;
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f,-0.6f);
		}else
		{

			GB=0;
			GearBallImg.GetComponent<RectTransform>().pivot=new Vector2(0.1f,1.4f);
		}
	}
	
	/// <summary>
	/// Pause and game over zero the time scale and volume, so leaving the level restores both
	/// first.
	/// </summary>
	public void HomeClick()
	{
		ClickSound();
		Time.timeScale = 1;
		AudioListener.volume =1;
		AddDisplay();
		Application.LoadLevel("Splash");
		
	}
	public void RestartGameClick()
	{
		ClickSound();
		Time.timeScale=1;
		Application.LoadLevel("Loading");
		
	}
	public void RestartLevelUpGameClick()
	{
		ClickSound();
		// setLevelUp may have moved "Level" ahead on the win (not on the last level), so the
		// level just finished is set back here to replay it.
		PlayerPrefs.SetInt("Level",tempLevel);
		AudioListener.volume =1;
		Application.LoadLevel("Loading");
	}
	/// <summary>
	/// Loads the Loading scene; the next level comes from the "Level" value that setLevelUp saved.
	/// </summary>
	public void NextLeveLClick()
	{
		Time.timeScale=1;
		ClickSound();
		AudioListener.volume =1;
		
		Application.LoadLevel("Loading");
	}
	public void MoreGameClick()
	{
		ClickSound();
		GameObject temp = GameObject.Find("ForAdd");
		if(temp)
		{
			GoogleMobileAdsDemoScript goog = temp.GetComponent<GoogleMobileAdsDemoScript>();
			if(goog)
			{
				goog.moreGame();
			}
		}
	}
	/// <summary>
	/// These buttons each open a fixed store page through Application.OpenURL.
	/// </summary>
	public void FlyCarStuntClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlanex.flyingcarstuntndemolition&hl=en");
	}



	public void FlyFireTruckClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zensato.FlyingFiretruckCityPilot&hl=en");
	}
	public void FlyGasStationClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlanex.flyingcargasstationparking&hl=en");
	}
	public void FlyLimoClick()
	{
		ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlanex.flyinglimocardrivingfever&hl=en");
	}
	public void FlyMonstorTruckClick()
	{	ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorredor.flyingtruckpilotdriving3d&hl=en");
	}
	public void FlyRacingCarClick()
	{
		ClickSound();Application.OpenURL("https://play.google.com/store/apps/details?id=com.garlanex.freeflyingracingcardriving&hl=en");
	}
	public void FlyAmbulanceClick()
	{	ClickSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorredor.multilevelflyingambulancehd&hl=en");
	}
	/// <summary>
	/// Swaps control between the DragCar and PlayerCar objects by enabling one controller and
	/// disabling the other, and points the camera at the one now driven.
	/// </summary>
	public void ChangeCarTruck()
	{
		if(IsTruck)
		{
			IsTruck = false;
			
			GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
			if(goCar)
			{
				goCar.GetComponent<RCCCarControllerV2>().enabled = true;
			}
			GameObject Go = GameObject.FindGameObjectWithTag("PlayerCar");
			if(Go)
			{
				Go.GetComponent<RCCCarControllerV2>().enabled = false;
			}
			car=goCar.transform;
		}else
		{
			IsTruck = true;
			GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
			if(goCar)
			{
				goCar.GetComponent<RCCCarControllerV2>().enabled = false;
			}
			GameObject Go = GameObject.FindGameObjectWithTag("PlayerCar");
			if(Go)
			{
				Go.GetComponent<RCCCarControllerV2>().enabled = true;
			}
			car = Go.transform;
		}
	}
	/// <summary>
	/// Sets the car upright while keeping its yaw and lifts it by 1; the int overload of
	/// Random.Range excludes its upper bound, so each sideways offset is -1 or 0.
	/// </summary>
	public void ResetCar()
	{
		GameObject Go = GameObject.FindWithTag("PlayerCar");
		if(Go)
		{
			Go.transform.eulerAngles = new Vector3(0,Go.transform.eulerAngles.y,0);
			Go.transform.position =new Vector3 (Go.transform.position.x+Random.Range(-1,1),Go.transform.position.y+1,Go.transform.position.z+Random.Range(-1,1));
		}
	}
	/// <summary>
	/// Freezes time and sound, sets isFlying on both cars, shows an ad, and hides the joystick
	/// while noting in JoyIndex that it was visible.
	/// </summary>
	public void PauseClick()
	{
		Time.timeScale =0.0f;
		ClickSound();
		AudioListener.volume =0;
		
		MainMenu.enabled =false;
		PauseMenu.enabled =true;

		GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
		if(goCar)
		{
			RCCCarControllerV2 temPlayerCar = goCar.GetComponent<RCCCarControllerV2>();
			if(temPlayerCar)
			{
				temPlayerCar.isFlying = true;
			}
		}
		GameObject Go = GameObject.FindWithTag("PlayerCar");
		if(Go)
		{
			RCCCarControllerV2 temPlayerCar = Go.GetComponent<RCCCarControllerV2>();
			if(temPlayerCar)
			{
				temPlayerCar.isFlying = true;
			}
		}
		GameObject temp = GameObject.Find("ForAdd");
		if(temp)
		{
			GoogleMobileAdsDemoScript goog = temp.GetComponent<GoogleMobileAdsDemoScript>();
			if(goog)
			{
				goog.Show_I();
			}
		}

		if(MainJoyStick.activeSelf)
		{
			
			JoyIndex=1;
			MainJoyStick.SetActive(false);
		}
		
	}
	/// <summary>
	/// Restores time and sound; if the joystick was hidden by pause it comes back and PlayerCar
	/// keeps isFlying true, otherwise PlayerCar gets isFlying false. JoyIndex is cleared so the
	/// next pause starts fresh.
	/// </summary>
	public void ResumeClick()
	{
		Time.timeScale =1.0f;
		ClickSound();
		AudioListener.volume =1;
		
		PauseMenu.enabled =false;
		MainMenu.enabled =true;
		
		GameObject goCar = GameObject.FindGameObjectWithTag("DragCar");
		if(goCar)
		{
			RCCCarControllerV2 temPlayerCar = goCar.GetComponent<RCCCarControllerV2>();
			if(temPlayerCar)
			{
				temPlayerCar.isFlying = false;
			}
		}
		if(JoyIndex==1)
		{
			MainJoyStick.SetActive(true);
			GameObject Go = GameObject.FindWithTag("PlayerCar");
			if(Go)
			{
				RCCCarControllerV2 temPlayerCar = Go.GetComponent<RCCCarControllerV2>();
				if(temPlayerCar)
				{
					temPlayerCar.isFlying = true;
				}
			}
		}else
		{

			GameObject Go = GameObject.FindWithTag("PlayerCar");
			if(Go)
			{
				RCCCarControllerV2 temPlayerCar = Go.GetComponent<RCCCarControllerV2>();
				if(temPlayerCar)
				{
					temPlayerCar.isFlying = false;
				}
			}


		}
		JoyIndex=0;
	}
	public void LevelClick()
	{
		Time.timeScale =1.0f;
		AudioListener.volume =1;
		
		Application.LoadLevel("Level");
	}



}
