/*
 * Drives one shooter's turn at a sequence of stations in a clay-disc shooting game, with both
 * human and computer-controlled seats. Update is a state machine on Global.action: -1 fades in, 1
 * walks to the station, 20 to 50 prepare and release the discs, 100 shoots, and 200 or 220 end the
 * set or the game. ThrowDiscs spawns Taube objects, CheckNewDiscOrPlattform moves on to the next
 * set, player or station, and InitNewPlattform moves to the next station. Scores go into
 * Global.discHitQuality as 26 slots per seat: slots 0 to 24 hold per-disc values and slot 25 holds
 * the running total.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {
public GUITexture Blende;
public GameObject GUIHitAnzeiger;
public GameObject ShotGun;

public Camera PlayerCamera;
/// <summary>
/// Target field of view in degrees. Update eases PlayerCamera.fieldOfView toward this value, and
/// the desktop scroll wheel keeps it between 40 and 60.
/// </summary>
public static int Zoom;
/// <summary>
/// Used in whole metres through integer division, so 225 gives a standing height of 2.
/// </summary>
public int PlayerHeightCm = 225;

/// <summary>
/// Shots loaded per disc set. InitNewDiscSet copies it into Global.amountOfShotsTemp, and that
/// counter is what shooting uses up.
/// </summary>
public int amountOfShots = 2;
public float timeBetwenShots = 0.1f;

public GameObject SchrotPrefab;
public Transform Muendung;
/// <summary>
/// Indexed by the number of shots left after a shot, so the muzzle flash appears at MuzzlePos[1]
/// for the first of two shots and at MuzzlePos[0] for the second.
/// </summary>
public Transform[] MuzzlePos;
public AudioClip shot;
public AudioClip click;
public AudioClip pull;
public GameObject MuzzlePrefab;
public GameObject TaubePrefab;
/// <summary>
/// Launch points for discs. Index 0 is used with isHighHouse=true and index 1 with
/// isHighHouse=false.
/// </summary>
public Transform[] Abschusskoordinaten;
/// <summary>
/// Indexed by Global.actualPlattform, which starts at 1 for the first station, so element 0 is only
/// a starting spot.
/// </summary>
public Transform[] Plattform;
/// <summary>
/// Aim points, grouped per station. AimSet gives the first index of each station's group.
/// </summary>
public Transform[] Aimto;
public TextMesh SpeedText;

private Vector2 cursorPosition;
private Vector2 cursPosStart;

private float timeLastShot;
/// <summary>
/// The discs of the current throw. Slot 1 is filled only by a double throw, and either slot may
/// hold a destroyed object, which is why every use tests it first.
/// </summary>
private GameObject[] taubeInLuft;
/// <summary>
/// Absolute Time.time after which the next launch or computer shot may happen.
/// </summary>
private float DelayToLaunch;
/// <summary>
/// Maps a zero-based station index to the first Aimto entry of that station. The aim for a set is
/// Aimto[AimSet[station-1] + discSet - 1].
/// </summary>
private int[] AimSet;
private float endWalkTimer;
/// <summary>
/// Makes sure the computer player re-aims only once after a throw is finished.
/// CheckNewDiscOrPlattform clears it.
/// </summary>
private bool oSmoothLookInit;
/// <summary>
/// Touch count seen in the previous frame. Comparing it with the current count finds the frames in
/// which a finger was added.
/// </summary>
private int touchCount;
/// <summary>
/// Held-button flags (lower-case names), as opposed to the one-frame locals firePressed and
/// fire2Pressed in Update. Holding them speeds up the computer's turn.
/// </summary>
private bool fire1pressed;
private bool fire2pressed;
/// <summary>
/// Touches above this y value fall in the top control band.
/// </summary>
private int touchBorder;
/// <summary>
/// Inside the top band, touches at or left of this x value pause the game.
/// </summary>
private int touchWidth;




/// <summary>
/// Sets up the lookup tables and the speed label before Start runs.
/// </summary>
public void Awake() {
    taubeInLuft=new GameObject[2];
    // Example: for station 3 (index 2) with discSet 2, the aim is Aimto[6 + 1] = Aimto[7].
    AimSet=new int[8];
    AimSet[0]=0;
    AimSet[1]=3;
    AimSet[2]=6;
    AimSet[3]=8;
    AimSet[4]=10;
    AimSet[5]=12;
    AimSet[6]=15;
    AimSet[7]=18;
    
    
    // The label stays hidden until the computer's turn is sped up. Its material is tinted to fixed
    // colour values at 75% opacity.
    SpeedText.gameObject.active=false;
	Color speedColor = SpeedText.renderer.material.color;
	speedColor.r=1;
	speedColor.g=0.75f;
	speedColor.b=0;
	speedColor.a=0.75f;
	SpeedText.renderer.material.color = speedColor;
}


/// <summary>
/// Sets up the camera and touch zones, then either rebuilds a saved game or starts walking to the
/// first station.
/// </summary>
public void Start() {
    Screen.lockCursor = true;

    Zoom = 50;
    PlayerCamera.fieldOfView=Zoom;

    touchBorder=Screen.height;
    // Screen.height/8 is an integer division, so Round has no effect. With a height of 800 the
    // band starts at y=700.
    touchBorder=(int)(touchBorder-Mathf.Round(Screen.height/8));
    
    touchWidth=Screen.width;
    // With a width of 1280 this gives 640: the left half of the top band pauses the game and the
    // right half toggles zoom.
    touchWidth = touchWidth - (Screen.width/2);
    
    PlayerCamera.aspect=MenuGameVars.MenuCameraAspect; 
    
    // When a camera rect is used, the aspect is scaled by the rect's width-to-height ratio so the
    // picture is not stretched inside it.
    if (MenuGameVars.oTrauerbalken) {
        PlayerCamera.rect = new Rect (MenuGameVars.fTrauerbalkenRectx ,MenuGameVars.fTrauerbalkenRecty ,MenuGameVars.fTrauerbalkenRectw ,MenuGameVars.fTrauerbalkenRecth); 
        PlayerCamera.aspect=PlayerCamera.aspect*MenuGameVars.fTrauerbalkenRectw;
        PlayerCamera.aspect=PlayerCamera.aspect / MenuGameVars.fTrauerbalkenRecth;
    }

    Global.ResetVars();
    Global.LoadHiscore();

    // SetGameAfterLoad needs the restored Global state, so LoadGame has to run first.
    if (MenuGameVars.oHasSavedGame) { 
        Global.LoadGame();
        SetGameAfterLoad();
    } else InitNewPlattform();
    if (MenuGameVars.oMenuSound) audio.Play();
}


/// <summary>
/// Writes the human's set total into the packed high-score table when the human leads or ties every
/// other seat. Nothing is written in mode -1.
/// </summary>
public void CheckHiscore() {
    if (MenuGameVars.iMenuScene==-1) return;
    int arrayPos;
    int i;
    int aktPlayer = -1;
    int[] ArrayTemp=new int[3];
    bool isFirst=true;
    
    // Picks a slot for each mode. Mode 1 uses 1+players, mode 2 uses 25+players*5+skill, and every
    // higher mode uses 55+players*5+skill. Example: mode 2 with 3 players and skill 1 gives slot
    // 41.
    if (MenuGameVars.iMenuScene==0) arrayPos=0;
    	else if (MenuGameVars.iMenuScene==1) arrayPos=1+MenuGameVars.iMenuPlayers;
    		else if (MenuGameVars.iMenuScene==2) arrayPos=25+(MenuGameVars.iMenuPlayers*5)+MenuGameVars.iMenuOppSkill;
    		else arrayPos=55+(MenuGameVars.iMenuPlayers*5)+MenuGameVars.iMenuOppSkill;
    
    // Each entry packs three 3-digit scores, one per iMenuLevel. Example: 123045067 splits into
    // 123, 45 and 67.
    ArrayTemp[0]=Mathf.FloorToInt(MenuGameVars.hiscore[arrayPos] / 1000000);
    ArrayTemp[1]=Mathf.FloorToInt((MenuGameVars.hiscore[arrayPos] / 1000) - (ArrayTemp[0]*1000));
    ArrayTemp[2]=Mathf.FloorToInt(MenuGameVars.hiscore[arrayPos] - (Mathf.FloorToInt(MenuGameVars.hiscore[arrayPos] / 1000)*1000));
    
    // The human is the seat whose opponent id is 0. If several seats match, the last one wins.
    // A human who is out of the seats (knocked out) gets no high score.
    for (i=0;i<Global.amountOfPlayer;i++) {
    	if (Global.reihenfolgeOpps[i]==0) aktPlayer=i;
    }
    if (aktPlayer == -1) return;
    
    // A tie does not clear isFirst, because the test is a strict greater-than.
    if (Global.amountOfPlayer > 1) {
        for (i=0;i<Global.amountOfPlayer;i++) {
            if (i!=aktPlayer) {
                if (Global.discHitQuality[(i*26)+25] > Global.discHitQuality[(aktPlayer*26)+25]) isFirst=false;
            }
        }
    }
    
    // Only the field for the current level is replaced, and only by a higher total. Then all three
    // fields are packed again. finalSound changes only when the human is first: 2 for a new record
    // and 1 for no record in modes above 0.
    if (isFirst) {
    	if (ArrayTemp[MenuGameVars.iMenuLevel] < Global.discHitQuality[(aktPlayer*26)+25]) {
    	    ArrayTemp[MenuGameVars.iMenuLevel]=Global.discHitQuality[(aktPlayer*26)+25];
    	    MenuGameVars.hiscore[arrayPos]=(ArrayTemp[0]*1000000)+(ArrayTemp[1]*1000)+ArrayTemp[2];
    	    Global.oNewHiscore=true;
    	    Global.oOveralNewHiscore=true;
    	    Global.finalSound=2;
    	} else if (MenuGameVars.iMenuScene > 0) Global.finalSound=1;
    }
}


/// <summary>
/// Rebuilds the scene from a saved game. If an opponent had discs in the air when saving, those
/// discs are scored as if the remaining shots had hit, using the same 5 and 2 values as the live
/// simulation. From the end of the set on (action 200) the last throw is already scored.
/// </summary>
public void SetGameAfterLoad () {
    // All three movement components are switched off first, so that only the branches below switch
    // one back on.
    GetComponent<GotoTransform>().enabled=false;
    GetComponent<SmoothLookAtOwn>().enabled = false;
    GetComponent<MouseLook>().enabled = false;
    
    GetComponent<Global>().MakeSkyBox(Global.skyBoxNo);
    
    int discToSet;
    int actDisc = 0;
    
    // Only applies to a computer seat that saved while discs were in the air with shots left. The
    // branches pick values by how many shots remain and how many discs are already hit.
    if (Global.action < 200 && Global.reihenfolgeOpps[Global.actualPlayer]!=0 && Global.amountOfShotsTemp > 0 && Global.discsInAir > 0) {
        if (Global.discsInAir == 1) {
            if (Global.amountOfShotsTemp==2 && Global.discsHitThisRound==0) {
                Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-1]=5;
                Global.discHitQuality[(Global.actualPlayer*26) + 25]+=5;
            }
            if (Global.amountOfShotsTemp==1 && Global.discsHitThisRound==0) {
                Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-1]=2;
                Global.discHitQuality[(Global.actualPlayer*26) + 25]+=2;
            }
        } else {
            if (Global.amountOfShotsTemp==2) {
                Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-1]=5;
                Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-2]=5;
                Global.discHitQuality[(Global.actualPlayer*26) + 25]+=10;
            }
            if (Global.amountOfShotsTemp==1) {
                // On a double with one shot used, the first shot went at the earlier disc
                // (discNumber-2), hit or missed, so the disc still unscored is the later one
                // (discNumber-1).
                if (Global.discsHitThisRound==0) {
                    Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-1]=5;
                } else Global.discHitQuality[(Global.actualPlayer*26) + Global.discNumber-1]=5;
                Global.discHitQuality[(Global.actualPlayer*26) + 25]+=5;
            }
        }
    }
    // After the scoring above, the throw counts as finished, so nothing is left in the air.
    Global.discsInAir=0;
    Global.discsHitThisRound=0;
    Global.discsDestroyed=0;
    
    // Throws needed to finish a station: 2 for stationDiscs type 1 and 3 for every other type.
    if (Global.stationDiscs[Global.actualPlattform-1]==1) actDisc=2;
    	else actDisc=3;
    // && binds tighter than ||, so this reads (action 200 and station 8) or (demo and station 4 or
    // later).
    if (Global.action==200 && Global.actualPlattform == 8 || MenuGameVars.oDemo && Global.actualPlattform >= 4) {
        if (MenuGameVars.iMenuScene==2 && Global.actualPlayer >= Global.amountOfPlayer) {
            GetComponent<Opponents>().DrawAvatar();
            GetComponent<Standings>().MakePause();
            return;
        }
    }
    // A finished station moves play to the next seat. When the last seat is done, play either goes
    // on to the next station or stops at 200 at the final station. Otherwise the same seat carries
    // on, because ChangePlayer with noChange=true leaves saveThrow alone.
    if (Global.saveThrow >= actDisc) {
        if (Global.actualPlayer >= Global.amountOfPlayer-1) {
            if (Global.actualPlattform == 8 || MenuGameVars.oDemo && Global.actualPlattform >= 4) {
                Global.action=200;
                return;
            }
            else InitNewPlattform();
        }
        ChangePlayer(true, false);
    } else ChangePlayer(true, true);
    
    GetComponent<Opponents>().DrawAvatar();
    
    // actDisc is reused here as the number of discs at the station: 2 for type 1, 3 for type 4,
    // and 4 for every other type.
    Global.discNumber=Global.stationStartDisc[Global.actualPlattform-1];
    
	if (Global.stationDiscs[Global.actualPlattform-1]==1) actDisc=2;
		else if (Global.stationDiscs[Global.actualPlattform-1]==4) actDisc=3;
		else actDisc=4;
	
	// The set to resume is the one after the saved throws. Example: start disc 10 with saveThrow 1
	// gives discSet 2 and discNumber 11.
	Global.discSet=Global.saveThrow+1;
	Global.stationsDurchgang=Global.discSet;
	discToSet=Global.saveThrow;
	// With three throws recorded at a station of type 2 or 4, one more disc is skipped. That gives
	// 4 for type 2 and 3 plus 1 for type 4.
	if (Global.saveThrow==3 && (Global.stationDiscs[Global.actualPlattform-1]==2 || Global.stationDiscs[Global.actualPlattform-1]==4)) discToSet++;
	GUIHitAnzeiger.GetComponent<TrefferAnzeige>().RedrawAll(Global.actualPlayer, Global.discNumber+actDisc-1);
	GUIHitAnzeiger.GetComponent<TrefferAnzeige>().DrawPreview(Global.discNumber+discToSet, Global.discNumber+actDisc-1, 4);
	Global.discNumberBAK=Global.discNumber;
	// discNumberBAK keeps the station's first disc, so later seats can replay the same disc
	// numbers.
	Global.discNumber+=discToSet;
	
    GetComponent<GotoTransform>().Reset();
    
    transform.position = Plattform[Global.actualPlattform].transform.position;
    
    float newHeight;
    
    // Integer division happens before the value becomes a float, so 225 cm gives 2.0.
    newHeight=PlayerHeightCm/100;
    Vector3 newPosition = transform.position;
    newPosition.y = newHeight;
    transform.position = newPosition;
    
    GetComponent<GotoTransform>().GotoHere = Plattform[Global.actualPlattform].transform;
    GetComponent<GotoTransform>().AimtoHere = Aimto[AimSet[Global.actualPlattform-1]+Global.discSet-1].transform;
    
    // Only the x component of the quaternion is copied from the platform. The other components
    // keep the player's current values.
    Quaternion newRotation = transform.rotation;
    newRotation.x=Plattform[Global.actualPlattform].transform.rotation.x;
    transform.rotation = newRotation;
    
	// A human goes straight to state 20 and has 5.1 s before the discs launch on their own.
	// rotationX is synced to the current yaw so that MouseLook does not snap back to an old angle.
	if (Global.reihenfolgeOpps[Global.actualPlayer]==0) {
	    Global.action=20;
	    endWalkTimer = Time.time + 5.1f;
	    transform.LookAt(Aimto[AimSet[Global.actualPlattform-1]+Global.discSet-1].transform);
	    GetComponent<MouseLook>().rotationX=transform.eulerAngles.y;
	    GetComponent<MouseLook>().enabled = true;
	    GetComponent<SmoothLookAtOwn>().enabled = false;
	    
	} else {
	    // A computer seat starts in state 1. With GotoTransform off, Update moves it on to 20 in
	    // the next frame.
	    Global.action=1;
	    
	    GetComponent<SmoothLookAtOwn>().target = Aimto[AimSet[Global.actualPlattform-1]+Global.discSet-1].transform;
	    GetComponent<SmoothLookAtOwn>().fadeOut=true;
	    GetComponent<SmoothLookAtOwn>().ResetDamping();
        GetComponent<SmoothLookAtOwn>().enabled = true;
	    GetComponent<MouseLook>().enabled = false;
        GetComponent<SmoothLookAtOwn>().enabled = true;
	}
	
	GetComponent<GotoTransform>().enabled=false;
    timeLastShot=0;
    // Both counters go back to two shots, because the resumed set starts fresh.
    Global.amountOfShotsTemp=2;
    amountOfShots = 2;
    Blende.guiTexture.enabled = false;
    if (Global.reihenfolgeOpps[Global.actualPlayer]==0) ShotGun.SetActiveRecursively(true);
    else ShotGun.SetActiveRecursively(false);
}


/// <summary>
/// Skips all work while paused. Otherwise it runs one step of the fade, the set-end check, or the
/// input and turn state machine.
/// </summary>
public void Update() {
    if (Global.oPause) return;

    if (Global.action==-1) FadeInNewPlayer(false);
    else if (Global.action==200) {
        CheckEndSet();
        // CheckEndSet may already have paused, so MakePause is only called when the game is not
        // paused yet.
        if (!Global.oPause) GetComponent<Standings>().MakePause();
    } else {
        bool firePressed=false;
        bool fire2Pressed=false;
        bool changeZoom=true;
        int iTemp;
        Vector2 vTemp;
        
        if (MenuGameVars.isMobile) {
            // On touch devices, one or more fingers counts as a held button. Going from fewer than
            // 2 to 2 fingers fires, and going from fewer than 3 to 3 fingers toggles zoom.
            iTemp=touchCount;
            touchCount=Input.touchCount;

            
            if (touchCount >= 1) fire1pressed = true;
            else fire1pressed = false;
            fire2pressed = false;
            
            // Touch actions are checked only in a frame where a finger was added, so a touch that
            // stays down does not fire again.
            if (iTemp != touchCount && touchCount > 0) {
                
                if (touchCount == 2 && iTemp < 2) firePressed=true;
                if (touchCount == 3 && iTemp < 3) fire2Pressed=true;
                
                vTemp=Input.GetTouch(0).position;
                // A touch in the top band never counts as a shot: the left part pauses and the
                // right part toggles zoom for a human. changeZoom=false makes a later fire attempt
                // only play the click.
                if (vTemp.y > touchBorder) {
                    if (vTemp.x <= touchWidth) {
                        GetComponent<Standings>().MakePause();
                        return;
                    } else if (Global.reihenfolgeOpps[Global.actualPlayer]==0) {
                        firePressed=false;
                        fire2Pressed=true;
                    }
                    changeZoom=false;
                }
                if (touchCount>1) {
                    vTemp=Input.GetTouch(1).position;
                    if (vTemp.y > touchBorder) {
                        if (vTemp.x <= touchWidth) {
                            GetComponent<Standings>().MakePause();
                            return;
                        } else if (Global.reihenfolgeOpps[Global.actualPlayer]==0) {
                            firePressed=false;
                            fire2Pressed=true;
                        }
                        changeZoom=false;
                    }
                }
            }
        } else {
            // Fire1 and Fire2 set the one-frame local on press, and the held field stays true
            // until release.
            if (Input.GetButtonDown("Fire1")) {
                firePressed=true;
                fire1pressed=true;
            } else if (Input.GetButtonUp("Fire1")) fire1pressed=false;
            if (Input.GetButtonDown("Fire2")) {
                fire2Pressed=true;
                fire2pressed=true;
            } else if (Input.GetButtonUp("Fire2")) fire2pressed=false;
            
            // The wheel value is scaled by 20 and then clamped. Example: 0.1 from zoom 50 gives
            // 52.
            if (Input.GetAxis("Mouse ScrollWheel") != 0) {
                Zoom = (int)(Zoom + (Input.GetAxis("Mouse ScrollWheel")*20));
            
                if (Zoom > 60) Zoom = 60;
                if (Zoom < 40) Zoom = 40;
            }
        }

        // Cycles 50 to 40 to 60 and back to 50. Any other value, for example 46 after scrolling,
        // resets to 50. It is ignored while the game runs at 2x speed or faster.
        if (fire2Pressed && !firePressed && Time.timeScale < 2) {
            if (Zoom == 50) {
            	Zoom = 40;
            } else if (Zoom == 40) {
            	Zoom = 60;
            } else {
                Zoom = 50;
            }
        }

        // The view moves at 95 degrees per scaled second and is clamped so it never overshoots.
        // Going from 50 to 40 takes about 0.11 s at normal speed.
        if (PlayerCamera.fieldOfView!=Zoom) {
            if (PlayerCamera.fieldOfView < Zoom) {
                PlayerCamera.fieldOfView += 95 * Time.deltaTime;
                if (PlayerCamera.fieldOfView > Zoom) PlayerCamera.fieldOfView=Zoom;
            } else {
                PlayerCamera.fieldOfView -= 95 * Time.deltaTime;
                if (PlayerCamera.fieldOfView < Zoom) PlayerCamera.fieldOfView=Zoom;
            }
        }
        
        // Once every disc in the air is destroyed, the next set, seat or station comes before any
        // other turn logic in this frame.
        if (Global.discsDestroyed >0 && Global.discsDestroyed==Global.discsInAir) CheckNewDiscOrPlattform();
     
        else if (Global.reihenfolgeOpps[Global.actualPlayer]!=0) {
        
	        // While a computer seat plays, holding both buttons runs the game at 10x and holding
	        // Fire1 alone at 3x. Releasing goes back to 1x and hides the label.
	        if (fire1pressed && fire2pressed && Global.action>=1) {
	        	if (Time.timeScale != 10) {
	            	Time.timeScale = 10;
	                SpeedText.text = "Speed x 10";
	            	SpeedText.gameObject.active=true;
	            }
	        } else if (fire1pressed && !fire2pressed && Global.action>=1) {
	            if (Time.timeScale != 3) {
	            	Time.timeScale = 3;
	                SpeedText.text = "Speed x 3";
	            	SpeedText.gameObject.active=true;
	            }
	        } else if (Time.timeScale != 1) {
	        	Time.timeScale = 1;
	            SpeedText.gameObject.active=false;
	        }
	        
	        // Computer steps: wait for the walk to finish, then wait 1 s, then pull with a 2 s
	        // delay, then throw.
	        if (Global.action <= 1) {
	        	if (!GetComponent<GotoTransform>().enabled) Global.action = 20;
	        } else if (Global.action==20) {
		    	DelayToLaunch = 1 + Time.time;
		    	Global.action=30;
		    } else if (Global.action==30 && !(DelayToLaunch > Time.time)) {
		        DelayToLaunch = 2 + Time.time;
		    	Global.action=50;
		    	if (!ShotGun.animation.IsPlaying("Pull")) ShotGun.animation.Play("Pull");
    	        if (MenuGameVars.oMenuSound && Time.timeScale < 15) audio.PlayOneShot(pull);
		    } else if (Global.action==50 && !(DelayToLaunch > Time.time)) ThrowDiscs();
	        
	       	else if (Global.action==100) {
	            // When the throw is done (all discs hit or no shots left), the camera eases once
	            // toward the next set's aim. It does not after set 3, or after set 2 at a type-1
	            // station, because the station ends there.
	            if (Global.discsHitThisRound == Global.discsInAir || Global.amountOfShotsTemp ==0) {
                    if (!oSmoothLookInit) {
                        oSmoothLookInit=true;
                        GetComponent<SmoothLookAtOwn>().fadeOut=true;
                        GetComponent<SmoothLookAtOwn>().ResetDamping();
                        if (Global.stationsDurchgang != 3 && (Global.stationsDurchgang != 2 || Global.stationDiscs[Global.actualPlattform-1] != 1)) GetComponent<SmoothLookAtOwn>().target = Aimto[AimSet[Global.actualPlattform-1]+Global.discSet].transform;
	                	}
	            } else if (Global.amountOfShotsTemp > 0 && Global.action==100 && Global.discsInAir > 0 && Global.discsHitThisRound < Global.discsInAir && (DelayToLaunch + Global.tutorialShootTime[Global.discNumberTut] * Global.DifficultyKIShootTimeFactor[Global.Difficulty] <= Time.time)) {
	                Global.amountOfShotsTemp--;
	                if (MenuGameVars.oMenuSound && Time.timeScale < 15) audio.PlayOneShot(shot);
	                if (!ShotGun.animation.IsPlaying("Schuss")) ShotGun.animation.Play("Schuss");
	                if (Time.timeScale < 15) Destroy(Instantiate(MuzzlePrefab, MuzzlePos[Global.amountOfShotsTemp].position, Muendung.rotation), 0.05f);
	                Instantiate (SchrotPrefab, Muendung.position, Muendung.rotation);
	                timeLastShot=Time.time;
	                
	                // Random.Range with ints returns 0 to 99, so a skill of 70 hits on rolls 0 to
	                // 70, which is 71 chances in 100.
	                bool randomNumber = Random.Range(0, 100) > Global.OppsSkill[Global.reihenfolgeOpps[Global.actualPlayer]]? false : true;
	                // discNumberTut moves on for each disc that is settled. A first-shot miss on a
	                // single disc does not count, so the second shot reuses the same index.
	                if (randomNumber || (!randomNumber && (Global.discsInAir == 2 || Global.amountOfShotsTemp == 0))) Global.discNumberTut++;
	                
	                int typ;
	                int discToDraw;
	                
	                if (randomNumber) {
	                    typ=1;
	                    // On a double, typ is shots left plus 1: the first shot scores
	                    // discNumber-2 (the earlier disc) and the second scores discNumber-1.
	                    if (Global.discsInAir ==2) typ=Global.amountOfShotsTemp+1;
	                    else typ=1;
	                    
	                    // A single disc scores 5 on the first shot and 2 on the second. The value
	                    // is also added to slot 25. Every double hit scores 5.
	                    if (Global.discsInAir == 1) {
	                        if (Global.amountOfShotsTemp == 1) {
	                            discToDraw=2;
	                            Global.discHitQuality[Global.discNumber-typ + (Global.actualPlayer*26)]=5;
	                            Global.discHitQuality[25 + (Global.actualPlayer*26)]+= Global.discHitQuality[Global.discNumber-typ + (Global.actualPlayer*26)];
	                        } else {
	                            discToDraw=3;
	                            Global.discHitQuality[Global.discNumber-typ + (Global.actualPlayer*26)]=2;
	                            Global.discHitQuality[25 + (Global.actualPlayer*26)]+= Global.discHitQuality[Global.discNumber-typ+ (Global.actualPlayer*26)];
	                        }
	                    } else {
	                        discToDraw=2;
	                        Global.discHitQuality[Global.discNumber-typ + (Global.actualPlayer*26)]=5;
	                        Global.discHitQuality[25+ (Global.actualPlayer*26)]+= Global.discHitQuality[Global.discNumber-typ + (Global.actualPlayer*26)];
	                    }
	                    GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber-typ, discToDraw, Global.discHitQuality[25+ (Global.actualPlayer*26)]); 
	                }
	                
	                // The disc marked hitFirst gets the hit. On a hit, or on any miss during a
	                // double, the mark passes to the other disc. A single-disc miss keeps it for
	                // the second shot.
	                if (taubeInLuft[0] && taubeInLuft[0].GetComponent<Taube>().hitFirst) {
	                    if (randomNumber) taubeInLuft[0].GetComponent<Taube>().isHit = true;
	                    if (randomNumber || (!randomNumber && Global.discsInAir == 2)) {
		                    taubeInLuft[0].GetComponent<Taube>().hitFirst=false;
		                    if (Global.discsInAir > 1 && taubeInLuft[1]) taubeInLuft[1].GetComponent<Taube>().hitFirst=true;
		                }
	                } else if (taubeInLuft[1] && taubeInLuft[1].GetComponent<Taube>().hitFirst) {
	                    if (randomNumber) taubeInLuft[1].GetComponent<Taube>().isHit = true;
	                    if (randomNumber || (!randomNumber && Global.discsInAir == 2)) {
		                    taubeInLuft[1].GetComponent<Taube>().hitFirst=false;
		                    if (taubeInLuft[0]) taubeInLuft[0].GetComponent<Taube>().hitFirst=true;
		                }
	                } else {
	                    if (randomNumber && taubeInLuft[0]) taubeInLuft[0].GetComponent<Taube>().isHit = true;
	                    if (randomNumber || (!randomNumber && Global.discsInAir == 2)) {
	                        if (taubeInLuft[0]) taubeInLuft[0].GetComponent<Taube>().hitFirst=false;
		                    if (Global.discsInAir > 1 && taubeInLuft[1]) taubeInLuft[1].GetComponent<Taube>().hitFirst=true;
		                }
	                }
	                if (randomNumber) Global.discsHitThisRound++;
	                // After a single-disc miss, the second shot waits 0.8 s longer.
	                if (!randomNumber && Global.discsInAir < 2)   DelayToLaunch+=0.8f;
	                
	                // While a disc is still unhit, the camera eases toward the one now marked
	                // hitFirst.
	                if (Global.discsHitThisRound < Global.discsInAir ) {
	                    GetComponent<SmoothLookAtOwn>().ResetDamping();
	                    if (taubeInLuft[0] && taubeInLuft[0].GetComponent<Taube>().hitFirst) GetComponent<SmoothLookAtOwn>().target = taubeInLuft[0].GetComponent<Taube>().TutorialZielPunkt;
	                    	else if (taubeInLuft[1]) GetComponent<SmoothLookAtOwn>().target = taubeInLuft[1].GetComponent<Taube>().TutorialZielPunkt; 
	                }
	                return;
	            }
	    	}
	    } else if (Global.action <= 1) {
	        // A human waits until GotoTransform switches itself off at the station. MouseLook is
	        // synced to the current yaw only on the first set or after a fade.
	        if (!GetComponent<GotoTransform>().enabled) {
	            if (Global.stationsDurchgang == 1) {
	                GetComponent<MouseLook>().rotationX=transform.eulerAngles.y;
	                GetComponent<MouseLook>().rotationY=0;
	            } else if (Global.action == -1) {
	                GetComponent<MouseLook>().rotationX=transform.eulerAngles.y;
	                GetComponent<MouseLook>().rotationY=0;
	            }
	            Global.action=20;
	            endWalkTimer = Time.time + 5.1f;
	            GetComponent<MouseLook>().enabled = true;
	        }
	    }
	
	    else
	    {
	        // The human launches with Fire1, or automatically when the 5.1 s walk timer runs out.
	        // A random 0.75 to 2 s delay follows.
	        if (Global.action == 20 && (firePressed || endWalkTimer < Time.time)) {
		        DelayToLaunch = Random.Range(0.75f, 2f) + Time.time;
		    	Global.action=50;
		        if (!ShotGun.animation.IsPlaying("Pull")) ShotGun.animation.Play("Pull");
		        if (MenuGameVars.oMenuSound) audio.PlayOneShot(pull);
		    } else if (Global.action==50 && !(DelayToLaunch > Time.time)) {
		    	Global.DovesHitThisRound=0;
		        ThrowDiscs();
		    } else if (Global.action >= 50) {
		        // A shot needs at least timeBetwenShots since the last one, discs in the air, and
		        // discs not yet hit. With the default 0.1 s, presses in quick succession are
		        // dropped.
		        if (firePressed && !(Time.time - timeLastShot < timeBetwenShots) && Global.discsInAir >0 && Global.DovesHitThisRound < Global.discsInAir) {
		            // With no shots left or a top-band touch, only the click plays. A real shot
		            // also kicks MouseLook.smoothY up by 8 as recoil.
		            if (changeZoom && Global.amountOfShotsTemp > 0) {
		                if (!ShotGun.animation.IsPlaying("Schuss")) ShotGun.animation.Play("Schuss");
		                Global.amountOfShotsTemp--;
		                if (MenuGameVars.oMenuSound) audio.PlayOneShot(shot);
		                Destroy(Instantiate(MuzzlePrefab, MuzzlePos[Global.amountOfShotsTemp].position, Muendung.rotation), 0.05f);
		                Instantiate (SchrotPrefab, Muendung.position, Muendung.rotation);
		                GetComponent<MouseLook>().smoothY = GetComponent<MouseLook>().smoothY + 8;
		                timeLastShot=Time.time;
		            } else if (MenuGameVars.oMenuSound) audio.PlayOneShot(click);
		        }
		    }
	    }
	}
}


/// <summary>
/// Enters state 100 and spawns the discs for the current set. stationsDurchgang picks single or
/// double and the launch point. Each disc gets its number and is drawn as pending.
/// </summary>
public void ThrowDiscs() {
    Global.action=100;
    Global.discsInAir=0;
    Global.discsHitThisRound=0;
    Global.saveThrow++;
    
    Transform TaubeZiel;
    Vector3 zielPosition;
    
    // Set 1 launches from point 0 and set 2 from point 1. In set 3, type 4 launches one disc from
    // point 1 and other types launch a double. Type-1 stations end after set 2.
    switch (Global.stationsDurchgang) {
        case 1 :
            taubeInLuft[0] = (GameObject)Instantiate (TaubePrefab, Abschusskoordinaten[0].position, Abschusskoordinaten[0].rotation);
            taubeInLuft[0].GetComponent<Taube>().isHighHouse=true;
            taubeInLuft[0].GetComponent<Taube>().hitFirst=true;
            
	        // The TaubeZiel child's local z comes from tutorialAim, which holds 25 entries per
	        // difficulty and is indexed by discNumberTut.
	        TaubeZiel = taubeInLuft[0].transform.Find("TaubeZiel");    
            zielPosition = TaubeZiel.localPosition;
            zielPosition.z = Global.tutorialAim[(25 * Global.Difficulty) + Global.discNumberTut].y;
            TaubeZiel.localPosition = zielPosition;
            
            Global.discsInAir ++;
            taubeInLuft[0].GetComponent<Taube>().number=Global.discNumber;
            GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber, 1, -1); 
            Global.discNumber++;
	    break;
	    
        case 2 :
            taubeInLuft[0] = (GameObject)Instantiate (TaubePrefab, Abschusskoordinaten[1].position, Abschusskoordinaten[1].rotation);
            taubeInLuft[0].GetComponent<Taube>().isHighHouse=false;
            taubeInLuft[0].GetComponent<Taube>().hitFirst=true;
            
	        TaubeZiel = taubeInLuft[0].transform.Find("TaubeZiel");    
            zielPosition = TaubeZiel.localPosition;
            zielPosition.z = Global.tutorialAim[(25 * Global.Difficulty) + Global.discNumberTut].y;
            TaubeZiel.localPosition = zielPosition;
            
            Global.discsInAir ++;
            taubeInLuft[0].GetComponent<Taube>().number=Global.discNumber;
            GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber, 1, -1); 
            Global.discNumber++;
	    break;
	    
        case 3 :
           	if (Global.stationDiscs[Global.actualPlattform - 1] == 4) {
	            taubeInLuft[0] = (GameObject)Instantiate (TaubePrefab, Abschusskoordinaten[1].position, Abschusskoordinaten[1].rotation);
	            taubeInLuft[0].GetComponent<Taube>().isHighHouse=false;
	            taubeInLuft[0].GetComponent<Taube>().hitFirst=true;

		        TaubeZiel = taubeInLuft[0].transform.Find("TaubeZiel");    
	            zielPosition = TaubeZiel.localPosition;
	            zielPosition.z = Global.tutorialAim[(25 * Global.Difficulty) + Global.discNumberTut].y;
	            TaubeZiel.localPosition = zielPosition;

	            Global.discsInAir ++;   
	            taubeInLuft[0].GetComponent<Taube>().number=Global.discNumber;
	            GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber, 1, -1); 
	            Global.discNumber++;
           	} else {
	            taubeInLuft[0] = (GameObject)Instantiate (TaubePrefab, Abschusskoordinaten[0].position, Abschusskoordinaten[0].rotation);
	            // Type 2 marks the point-0 disc to be shot first. Other types mark the point-1
	            // disc. The disc marked first always gets the lower number.
	            if (Global.stationDiscs[Global.actualPlattform - 1] == 2) {
		            taubeInLuft[0].GetComponent<Taube>().hitFirst=true;
	    	        taubeInLuft[0].GetComponent<Taube>().number=Global.discNumber;
	            } else {
		            taubeInLuft[0].GetComponent<Taube>().hitFirst=false;
	    	        taubeInLuft[0].GetComponent<Taube>().number=Global.discNumber+1;
	            }
	            taubeInLuft[0].GetComponent<Taube>().isHighHouse=true;
	            
		        TaubeZiel = taubeInLuft[0].transform.Find("TaubeZiel");    
	            zielPosition = TaubeZiel.localPosition;
	            zielPosition.z = Global.tutorialAim[(25 * Global.Difficulty) + Global.discNumberTut].y; 
	            TaubeZiel.localPosition = zielPosition;
	            
	            taubeInLuft[1] = (GameObject)Instantiate (TaubePrefab, Abschusskoordinaten[1].position, Abschusskoordinaten[1].rotation);
	            if (Global.stationDiscs[Global.actualPlattform - 1] == 2) {
		            taubeInLuft[1].GetComponent<Taube>().hitFirst=false;
	    	        taubeInLuft[1].GetComponent<Taube>().number=Global.discNumber+1;
	            } else {
		            taubeInLuft[1].GetComponent<Taube>().hitFirst=true;
		            taubeInLuft[1].GetComponent<Taube>().number=Global.discNumber;
	            }
	            taubeInLuft[1].GetComponent<Taube>().isHighHouse=false;

		        TaubeZiel = taubeInLuft[1].transform.Find("TaubeZiel");    
	            zielPosition = TaubeZiel.localPosition;
	            zielPosition.z = Global.tutorialAim[(25 * Global.Difficulty) + Global.discNumberTut].y; 
	            TaubeZiel.localPosition = zielPosition;

	            GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber, 1, -1);
	            GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (Global.discNumber+1, 1, -1);

     	        // Both discs are counted together and discNumber moves past both.
     	        Global.discsInAir += 2;     
	            Global.discNumber+=2;
	        }
	    break;
	}
	
	// A computer seat's camera starts easing toward the disc it will shoot first.
	if (Global.reihenfolgeOpps[Global.actualPlayer]!=0) {
	    GetComponent<SmoothLookAtOwn>().enabled = true;
	    if (taubeInLuft[0].GetComponent<Taube>().hitFirst) GetComponent<SmoothLookAtOwn>().target = taubeInLuft[0].GetComponent<Taube>().TutorialZielPunkt;
	    	else GetComponent<SmoothLookAtOwn>().target = taubeInLuft[1].GetComponent<Taube>().TutorialZielPunkt;
	    GetComponent<SmoothLookAtOwn>().ResetDamping(); 
	}
}


/// <summary>
/// Fades the Blende texture out after a seat or station change. Callers use true twice: the first
/// call shows it and the second starts its timer. Update then calls false each frame until state 1.
/// </summary>
public void FadeInNewPlayer(bool startNow) {
    if (startNow) {
        if (!Blende.guiTexture.enabled) Blende.guiTexture.enabled = true;
        else Global.FadeInOutTickCount=Time.time + (0.25f*Time.timeScale);
    } else {
        if (Blende.guiTexture.enabled) {
            // When time is up, alpha goes back to 1 for the next use, the texture is hidden, and
            // the walk state 1 begins.
            if (Global.FadeInOutTickCount <= Time.time) {
                Global.action=1;
                Color tmpColor;
                int timeValue;
                timeValue=1;
                tmpColor=Blende.guiTexture.color;
                tmpColor.a=timeValue;
                Blende.guiTexture.color=tmpColor;
                Blende.guiTexture.enabled = false;
            } else {
                // The duration is 0.25*timeScale in scaled time, which is 0.25 s of real time.
                // Example: at timeScale 3 the fade lasts 0.75 scaled seconds and alpha starts at
                // 0.75*4/3 = 1.
                float value = (Global.FadeInOutTickCount-Time.time) * (4/Time.timeScale );
                Color tmpColor1;
                tmpColor1=Blende.guiTexture.color;
                tmpColor1.a=value;
                Blende.guiTexture.color=tmpColor1;
            }
        } else Global.action=1;
    }
}


/// <summary>
/// Moves on after a throw is settled: to the next set, to the next seat at the same station, or to
/// the next station.
/// </summary>
public void CheckNewDiscOrPlattform() {
    Global.stationsDurchgang++;
    oSmoothLookInit=false;
    
    // A station ends after set 3, or after set 2 at a type-1 station.
    if (Global.stationsDurchgang == 4 || (Global.stationsDurchgang == 3 && Global.stationDiscs[Global.actualPlattform - 1] == 1) ) {
        Global.discSet=0;
        
        if (Global.actualPlayer+1 >= Global.amountOfPlayer) { // nächster Platz
            if (Global.amountOfPlayer > 1) {
                // At the final station (or station 4 in demo), the last seat ends the set in state
                // 200 and leaves the station as it is.
                if (Global.actualPlattform == 8 || MenuGameVars.oDemo && Global.actualPlattform >= 4) {
                    if (Global.actualPlayer == Global.amountOfPlayer-1) {
	                    Global.action=200;
                        return;
                    }
                }
                FadeInNewPlayer(true);
                ChangePlayer(true, false);
                // After the seat change the view is turned toward the first station's first aim
                // point, except when play is ending.
                if (Global.action != 200 && Global.amountOfPlayer > 1) transform.rotation = Quaternion.LookRotation(Aimto[AimSet[0 ]].position - transform.position);
                FadeInNewPlayer(true);
            } else if (Global.actualPlattform == 8 || MenuGameVars.oDemo && Global.actualPlattform >= 4) { // Training
                if (MenuGameVars.iMenuScene != -1) {
	    	        Global.action=200;
                    return;
                }
	        }
            // The BAK values note where the new station begins, so that later seats can return to
            // the same discs.
            if (Global.action != 200) {
                InitNewPlattform();
                Global.discNumberBAK=Global.discNumber;
                Global.discNumberTutBAK=Global.discNumberTut;
                Global.action=-1;
            }
        } else { // nächstes Wurfset ggf. nächster Spieler
            // The next seat at the same station replays the same disc numbers and aim timings as
            // the previous seat.
            Global.discNumber=Global.discNumberBAK;
            Global.discNumberTut=Global.discNumberTutBAK;
            if (Global.amountOfPlayer > 1) {
	            FadeInNewPlayer(true);
                ChangePlayer(true, false);
                transform.rotation = Quaternion.LookRotation(Aimto[AimSet[Global.actualPlattform-1]].position - transform.position);
            }
            FadeInNewPlayer(true);
            // Negating the value keeps the new seat's first shot from being blocked by the last
            // seat's shot time.
            timeLastShot = -timeLastShot;
            InitNewDiscSet();
            Global.stationsDurchgang=1;
            Global.action=-1;
        }
    } else InitNewDiscSet();
}


/// <summary>
/// Hands the seat switch to Opponents. With noChange=false, it also clears the throw counters,
/// redraws the hit display, and shows the shotgun only for a human.
/// </summary>
public void ChangePlayer(bool SortHiscore, bool noChange) {
    GetComponent<Opponents>().ChangePlayer(SortHiscore, noChange);
    if (!noChange) {
        Global.saveThrow=0;
        Global.discsInAir=0;
        Global.discsHitThisRound=0;
        // Hits are redrawn up to discNumber-1, the last disc already thrown for the seat now
        // active.
        GUIHitAnzeiger.GetComponent<TrefferAnzeige>().RedrawAll(Global.actualPlayer, Global.discNumber-1);
        if (Global.amountOfPlayer > 1 && !noChange) DrawPreviewDoves(0, false);
        GetComponent<MouseLook>().enabled = false;
        if (Global.reihenfolgeOpps[Global.actualPlayer]==0) ShotGun.SetActiveRecursively(true);
        else ShotGun.SetActiveRecursively(false);
    }
}


/// <summary>
/// Starts a new set: shots are reloaded from amountOfShots and counters are cleared. State 1 lets
/// the walk or turn logic take over.
/// </summary>
public void InitNewDiscSet() {
    Global.discSet++;
    Global.action=1;
    Global.discsDestroyed = 0;
    Global.discsInAir = 0;
    Global.discsHitThisRound = 0;
    Global.amountOfShotsTemp=amountOfShots;
}


/// <summary>
/// Marks a saved game as existing as soon as play starts, then makes the first seat active.
/// </summary>
public void StartNewGame() {
    Global.ResetVars();
    MenuGameVars.oHasSavedGame=true;
	ChangePlayer(true, false);
}


/// <summary>
/// Places the player at the station just finished and points GotoTransform at the next one, so the
/// player walks there. Station 0 starts a new game first.
/// </summary>
public void InitNewPlattform() {
    if (Global.actualPlattform == 0) StartNewGame();
    
    // Negating the value keeps the last shot's time from blocking the first shot at the new
    // station.
    timeLastShot = -timeLastShot;
    GetComponent<GotoTransform>().Reset();
    InitNewDiscSet();
    
    Global.action=-1;
    Global.stationsDurchgang=1;
    Global.saveThrow=0;
    
    // The yaw is read before actualPlattform changes, so it is the yaw of the station being left.
    float actAngle = Plattform[Global.actualPlattform].transform.eulerAngles.y;
    transform.position = Plattform[Global.actualPlattform].transform.position;
    int newHeight;
    
    newHeight=PlayerHeightCm/100;
    Vector3 newPosition = transform.position;
    newPosition.y = newHeight;
    transform.position = newPosition;
    
    if (Global.actualPlattform == 0) {
        Vector3 newAngles = transform.eulerAngles;
        newAngles.y=actAngle;
        transform.eulerAngles = newAngles;
    }
    
    // In training mode (-1), the chosen station is used. Scores from its first disc on are cleared
    // and the total is summed again from slots 0 to 24.
    if (MenuGameVars.iMenuScene > -1) Global.actualPlattform++;
    else {
        Global.actualPlattform = MenuGameVars.iTrainingStation;
        Global.discNumberBAK=Global.stationStartDisc[Global.actualPlattform-1];
        Global.discNumber=Global.discNumberBAK;
        int i;
        // Clearing from discNumberBAK keeps earlier stations' scores, so a replayed station drops
        // only its own old results.
        for (i = Global.discNumberBAK; i<25; i++) Global.discHitQuality[(Global.actualPlayer*26) + i] = 0;
        Global.discHitQuality[(Global.actualPlayer*26) + 25] = 0;
        for (i=0; i<25; i++) Global.discHitQuality[(Global.actualPlayer*26) + 25] = Global.discHitQuality[(Global.actualPlayer*26) + 25] + Global.discHitQuality[(Global.actualPlayer*26) + i];
        GUIHitAnzeiger.GetComponent<TrefferAnzeige>().Draw (-1, 0, Global.discHitQuality[25+ (Global.actualPlayer*26)]);
    }
    
    GetComponent<GotoTransform>().GotoHere = Plattform[Global.actualPlattform].transform;
    GetComponent<GotoTransform>().AimtoHere = Aimto[AimSet[Global.actualPlattform-1]].transform;
    if (Global.amountOfPlayer == 1) DrawPreviewDoves(0, false);
    GetComponent<MouseLook>().enabled = false;
    GetComponent<SmoothLookAtOwn>().enabled = false;
    GetComponent<GotoTransform>().enabled=true;
    
    // Yaws up to 180 are moved down by 360 before going to MouseLook. Example: 90 becomes -270 and
    // 200 stays 200.
    if (actAngle <= 180) actAngle -=360;
    GetComponent<MouseLook>().rotationX=actAngle;
}

/// <summary>
/// Called in state 200. It decides whether the game is over (220) or a tournament round continues
/// with fewer seats. A game over triggers the high-score check.
/// </summary>
public void CheckEndSet() {
    if (MenuGameVars.iMenuScene <= 0) Global.action=220;    // Training
    else if (MenuGameVars.iMenuScene == 1 && Global.amountOfPlayer == 2) Global.action=220;    // Friendly
    else if (MenuGameVars.iMenuScene == 2 && Global.actualPlayer >= Global.amountOfPlayer-1 && Global.amountOfPlayer == 2) Global.action=220;     // Simultan
    else if (Global.tournamentRow == 1) Global.action=220;
    
    ChangePlayer(true, true);
    
    // The game continues only in tournament rounds. The seats are then reordered and the
    // lowest-ranked ones are dropped.
    if (Global.action == 200) {
        int i;
        int[] temp=new int[Global.amountOfPlayer];
        
        // Builds the order from sortPlayers and reverses it. Example: sortPlayers [2,0,1] with
        // opponents [5,0,7] gives temp [7,5,0] and then [0,5,7].
        for (i=0; i<Global.amountOfPlayer; i++) temp[i]=Global.reihenfolgeOpps[Global.sortPlayers[i]];
        for (i=0; i<Global.amountOfPlayer; i++) Global.reihenfolgeOpps[i]=temp[Global.amountOfPlayer-1-i];
        
        // In mode 2 the number of seats drops by 1, 2 or 4 depending on iMenuPlayers. The seats at
        // the end of the new order are the ones removed.
        if (MenuGameVars.iMenuScene==2) {
	        if (MenuGameVars.iMenuPlayers <= 1) Global.amountOfPlayer--;
	        else if  (MenuGameVars.iMenuPlayers <= 4) Global.amountOfPlayer-=2;
	        else Global.amountOfPlayer-=4;
	    }
	    
	    bool found=false;
	    
	    // If the human (id 0) is no longer among the remaining seats, the game ends.
	    for (i=0;i<Global.amountOfPlayer;i++) if (Global.reihenfolgeOpps[i]==0) found=true;
	    if (!found) Global.action=220;
    }
    
    
    // The saved-game flag is cleared when the game ends.
    if (Global.action == 220) {
        CheckHiscore();
        MenuGameVars.oHasSavedGame=false;
    }
}


/// <summary>
/// Shows the pending discs of a station on the hit display. addIt shifts the first disc shown.
/// </summary>
public void DrawPreviewDoves(int addIt, bool afterLoading) {

    int actStation = Global.actualPlattform-1;
    // In multiplayer, seat 0 previews the next station, unless this call comes after loading.
    if (Global.actualPlayer == 0 && Global.amountOfPlayer > 1 && !afterLoading) actStation++;
     
	if (Global.stationDiscs[actStation]==2 || Global.stationDiscs[actStation]==3 )  // Station mit doppelt Tauben
	    GUIHitAnzeiger.GetComponent<TrefferAnzeige>().DrawPreview(Global.stationStartDisc[actStation]+addIt, Global.stationStartDisc[actStation]+3, 4);
    else if (Global.stationDiscs[actStation]==1) // Station mit nur 1 Taube
	    GUIHitAnzeiger.GetComponent<TrefferAnzeige>().DrawPreview(Global.stationStartDisc[actStation]+addIt, Global.stationStartDisc[actStation]+1, 4);
    else  // Station mit 1 Taube Hoch 1 flach wie 2 Taube
	    GUIHitAnzeiger.GetComponent<TrefferAnzeige>().DrawPreview(Global.stationStartDisc[actStation]+addIt, Global.stationStartDisc[actStation]+2, 4);
    
}
}
