/*
 * Runs a single vertical flight. launch gives an upward impulse, and up to three timed tap rounds
 * follow. In each round the player closes the wings through four stages, and the stage reached
 * picks the boost force, trail and next delay from Launcher. Update does the per-frame work: it
 * tracks peak height, advances level goals saved to PlayerPrefs, plays a slow-motion effect near a
 * goal, updates stage and wing state during a round and checks for death. Rounds chain through
 * delayed DOTween calls (enterInTapMode, OnTapEnded, onTapBoostCompleted), and saved upgrade
 * levels scale boost force and gravity.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour {
    public float initialSpeed = 1;
    public float initialTime = 1;
    public float newGravity = 1;
    Rigidbody2D rb;
    public float firstTapBarDificulty = 1;
    public float tapBarDificultyProgressionPercent = 1.5f;
    public Text heightText;
    public Text speedText;
    public float wingLoseAmount = .1f;
    /// <summary>
    /// Opening of the left wing in degrees. It starts at 70, each tap lowers it and it drifts back
    /// up between taps. The thresholds 30, 7, -7 and -20 in Update map it to stages 1 to 4.
    /// </summary>
    float currentRotation = 70f;
    public List<GameObject> trails;
    public GameObject boosts;

    /// <summary>
    /// Indexed by currentTapIndex (0 to 4), so it needs five entries, as does wingStagesSprites.
    /// </summary>
    public float[] tapGainAmount;
    public float timeToTap = 2;
    public GameObject bestLine;
    public GameObject leftWing;
    public GameObject leftWingGoal;
    public GameObject rightWing;
    public GameObject rightWingGoal;
    public GameObject gameplayCanvas;
    public GameObject levelEndCanvas;
    public int perfectBoostGold = 10;
    public int goldByHeightAmount = 5;
    public int heightToGetGold = 100;
    public GameObject tapTap;
    public GameObject wingStages;
    public Sprite[] wingStagesSprites;
    public GameObject newBestUI;
    public GameObject tapFeedbackPrefab;
    public GameObject moneyUIPrefab;
    public GameObject moneyCollectPrefab;
    public float bestHeight;
    public static Player instance;
    /// <summary>
    /// Fractions recomputed every frame in Update from the saved upgrade levels. boosterUpgrade is
    /// added to boost force and gravityUpgrade is taken off gravity.
    /// </summary>
    float boosterUpgrade, gravityUpgrade;
    [HideInInspector]
    public bool isAlive =true;
    GameObject moneyContainer;
    public List<float> levelHeightList;
    public float levelHeightIncrement;
    private int currentLevel;
    public bool resetSaveData;
    private bool showTutorial;
    void Start () {
        // Wiping all PlayerPrefs here also clears the best height, level, tutorial flag and
        // upgrade levels read below and in Update.
        if(resetSaveData){
            PlayerPrefs.DeleteAll();
        }
        rb = GetComponent<Rigidbody2D>();
        leftWingGoal.SetActive(false);
        rightWingGoal.SetActive(false);
        wingStages.SetActive(false);
        bestHeight = PlayerPrefs.GetFloat("BEST_HEIGTH");
        bestLine.SetActive(false);

       
        // A stored best of 0, which is also what GetFloat returns when the key is unset, leaves
        // the best line hidden.
        if(bestHeight > 0){
            bestLine.SetActive(true);
            bestLine.transform.position = new Vector2(bestLine.transform.position.x, bestHeight);
        }
        moneyContainer = new GameObject("MoneyContainer");
    
        // Places 999 gold pickups at each multiple of heightToGetGold: with a spacing of 100 that
        // is 100, 200 and so on up to 99900. They are all parented to moneyContainer so Update can
        // hide them together.
        for (int i = 1; i < 1000 ; i++)
        {
            GameObject m =  Instantiate(moneyCollectPrefab, new Vector2(0,i*heightToGetGold), Quaternion.identity,moneyContainer.transform);
            m.GetComponent<TextMesh>().text = "$" + goldByHeightAmount;
            m.GetComponent<MoneyCollect>().goldAmount = goldByHeightAmount;
        }
        currentLevel = PlayerPrefs.GetInt("CURRENT_LEVEL");
        createHeightGoal();

        // An unset key reads as 0, so the tutorial hand shows until a nonzero SHOW_TUTORIAL value
        // is stored.
        showTutorial = PlayerPrefs.GetInt("SHOW_TUTORIAL") == 0; 
        
    }

    /// <summary>
    /// Keeps the first Player as instance, and any later copy destroys its own GameObject, so other
    /// scripts reach the player through Player.instance.
    /// </summary>
    void Awake(){
		if (instance == null)
			instance = this;
		else {
			Destroy (this.gameObject);
			return;
		}
	}
    /// <summary>
    /// Inside levelHeightList the height is the list entry. Past its end, the last height grows
    /// linearly by levelHeightIncrement of itself per extra level. With {100, 200, 300} and an
    /// increment of 0.5, level 3 gives 300 + 300 * (1 * 0.5) = 450 and level 4 gives 600. The list
    /// must hold at least one entry.
    /// </summary>
    public float getCurrentLevelHeight(int level){
        
        if(level > levelHeightList.Count -1){
            return ( levelHeightList[levelHeightList.Count -1] + (levelHeightList[levelHeightList.Count-1] *  ((level + 1 - levelHeightList.Count) * levelHeightIncrement)));
        }else{
            return levelHeightList[level];
        }
    }
    /// <summary>
    /// Turns physics on with zero gravity so the impulse carries the player straight up, and starts
    /// the first tap round after boostTime.
    /// </summary>
    public void launch(float power,int launchType, float boostTime){
        // Types 0 and 1 both select trails[0] and type 2 selects trails[1]. The decremented value
        // is used only to pick the trail.
        if(launchType > 0){
            launchType--;
        }
        MMVibrationManager.Haptic(HapticTypes.Success);
        trail = trails[launchType];
        trail.SetActive(true);
        transform.DORotate(Vector2.zero, .1f,DG.Tweening.RotateMode.Fast);
        rb.simulated = true;
        rb.gravityScale = 0;
        // Uses the same 300 * initialSpeed scale as the tap boosts in onTapBoostCompleted, so
        // power and Launcher's power multipliers share one unit.
        rb.AddForce(transform.up * 300 * initialSpeed * power);
     
        DOVirtual.DelayedCall(boostTime, () => {
           enterInTapMode();
        });
    }
    private void OnCollisionEnter2D(Collision2D other) {
        Debug.Log(other.collider.name);
        // Touching the object named Ground reloads scene 0. All in-memory state here is lost,
        // while PlayerPrefs values persist.
        if(other.collider.name == "Ground"){
            SceneManager.LoadScene(0);
        }
    }
    GameObject goalLine;
    public GameObject heightGoalPrefab;
    private float heightIncrement;
    private float currentHeight;
    public GameObject tutorialHand;

    private void createHeightGoal(){
        float goalHeight = getCurrentLevelHeight(currentLevel); 
        goalLine = Instantiate(heightGoalPrefab, new Vector3(0,goalHeight,0),Quaternion.identity);
        // currentLevel is zero-based, so the label shows it plus one. goalLine then points at the
        // new line, so Update marks only the latest goal.
        goalLine.GetComponentInChildren<TextMesh>().text = "Level " + (currentLevel+1);
    }
    void Update () {

        // currentHeight is the peak height reached, not the current one. The HUD, the new-best
        // check and the end screen all use it.
        if(currentHeight < transform.position.y){
            currentHeight = transform.position.y;
        }
        // goalHeight is read before the level advances, so in the frame a goal is passed the
        // slow-motion check below still compares against that goal.
        float goalHeight = getCurrentLevelHeight(currentLevel); 
        if(transform.position.y > goalHeight ){
            goalLine.transform.GetChild(2).gameObject.SetActive(true);
            currentLevel++;
            PlayerPrefs.SetInt("CURRENT_LEVEL", currentLevel);
            PlayerPrefs.SetInt("LEVEL_CLEARED",1);
            PlayerPrefs.Save();
            createHeightGoal();
        }
        // Plays a slow-motion sequence once within 5 units below the goal and outside a tap round.
        // canAnimGoal stays false until timeScale is back at 1. timeScale goes to 0.5, is eased to
        // 0 over 0.5 s, and after a further 2 s delay returns to 1 over 1 s. The camera and
        // timeScale tweens use unscaled time (SetUpdate(true)), so they keep running while
        // timeScale is 0.
        if(transform.position.y > goalHeight - 5 && tapTime == false && canAnimGoal){
            canAnimGoal = false;
            Camera.main.DOOrthoSize(5,2).SetUpdate(true).SetLoops(2,LoopType.Yoyo);
            Time.timeScale = .5f; 
            float slowFixedDeltaTime = Time.timeScale * 0.02f;
            DOTween.To(()=> Time.timeScale, x=> Time.timeScale =x, 0, .5f).SetUpdate(true).SetEase(Ease.InQuart)
            .OnComplete(()=>{
                 // fixedDeltaTime is tweened toward the slow-motion timeScale * 0.02, taken before
                 // timeScale reached 0.
                 DOTween.To(()=> Time.fixedDeltaTime, x=> Time.fixedDeltaTime = x, slowFixedDeltaTime, 2.7f).SetLoops(2,LoopType.Yoyo);
                DOTween.To(()=> Time.timeScale, x=> Time.timeScale =x, 1, 1).SetDelay(2f).SetUpdate(true).SetEase(Ease.InQuart).OnComplete(()=>{canAnimGoal =true;});
            }
            );
        }
        // Saved upgrade levels become fractions via the ratios percentages. Level 3 with a ratio
        // of 10 gives 3 * 0.1 = 0.3, i.e. 30% more boost force or 30% less gravity.
        boosterUpgrade = PlayerPrefs.GetInt("UPGRADE_LEVEL_" + 1,0) * (UpgradeSystem.instance.ratios[1] / 100f);
        gravityUpgrade = PlayerPrefs.GetInt("UPGRADE_LEVEL_" + 2,0) * (UpgradeSystem.instance.ratios[2] / 100f);
        // showBest latches, so the new-best UI and haptic fire only once per run. The record
        // itself is saved only in onGameEnded.
        if(currentHeight > bestHeight && showBest == false){
			newBestUI.SetActive(true);
            bestLine.transform.GetChild(2).gameObject.SetActive(true);
            MMVibrationManager.Haptic(HapticTypes.Success);
            showBest = true;
		}
        
        // The run ends once the player is falling, after either the third boost's final delay has
        // set canDie or a round that reached no stage has set forceDeath. isAlive stops
        // onGameEnded from running twice.
        if((numOfBoosts >= 3 && canDie) || forceDeath){
            if(rb.velocity.y < 0  && isAlive){
                onGameEnded();
            }
        }   
      
        heightText.text = string.Empty + ((int)Mathf.Max(0,currentHeight));
        speedText.text = string.Empty + ((int)rb.velocity.y);
        if(tapTime){
            // On the tutorial run, until FIRST_BOOST is stored, timeScale is set to 0 so the game
            // waits for taps; reaching stage 1 below sets it back to 1. The hand tweens use
            // unscaled time and get shorter with the stage: stage 2 gives 0.2 - 0.05 * 2 = 0.1 s.
            // canAnimHand blocks a new cycle until the scale-back completes.
            if(showTutorial && canAnimHand){
                if(PlayerPrefs.GetInt("FIRST_BOOST") == 0){
                    Time.timeScale = 0;
                }
                 canAnimHand =false;
                 float time = .2f - (.05f * currentTapIndex);
                tutorialHand.transform.DOMove(new Vector2(-15,+15),time).SetRelative(true).SetLoops(2,LoopType.Yoyo).SetUpdate(true);
                tutorialHand.transform.DOScale(new Vector2(.5f,.5f),time).SetUpdate(true);
                 tutorialHand.transform.DOScale(new Vector2(1f,1f),time).SetDelay(time).OnComplete(()=>{canAnimHand =true;}).SetUpdate(true);

             
            }  
            // These ifs are not chained with else, so the lowest threshold crossed wins. At
            // currentRotation 0 the 30 and 7 checks pass and -7 fails, giving stage 2 with
            // lastStage 7.
            currentTapIndex = 0;
            if(currentRotation <= 30){
                lastStage = 30;
                currentTapIndex =1;
                 Time.timeScale = 1;
                 
            }if(currentRotation <= 7){
                lastStage = 7;
                currentTapIndex =2;
                
            }if(currentRotation <= -7){
                lastStage = -7;
                currentTapIndex =3;
               
            }if(currentRotation <= -20){
                lastStage = -20;
                currentTapIndex =4;
                
            }
            // The stage image pulses only in the frame the stage changes.
            if(currentTapIndex != oldTapindex){
                transform.GetChild(2).DOPunchScale(new Vector3(.05f,.05f,.05f),.25f,10,1).SetUpdate(true);    
            }
            oldTapindex = currentTapIndex;
            wingStages.GetComponent<SpriteRenderer>().sprite = wingStagesSprites[currentTapIndex];
            // Between taps the wings drift back open by wingLoseAmount per frame, but only while
            // currentRotation stays below lastStage, so a reached stage cannot be lost. With
            // lastStage 7 and wingLoseAmount 0.1, a value of 5 rises to 5.1 and stops just under
            // 7. The left wing turns up and the right wing down, keeping them mirrored.
            if( currentRotation + wingLoseAmount < lastStage){
                  GameObject[] wings = new GameObject[] {leftWing, rightWing};
                    for (int i = 0; i < 2; i++)
                    {
                        GameObject wing = wings[i];
                    
                        // This local currentRotation shadows the field, which is changed only
                        // after the loop.
                        Vector3 currentRotation = wing.transform.localRotation.eulerAngles;
                        if(i == 0)
                            currentRotation.z += wingLoseAmount;
                        else
                            currentRotation.z -= wingLoseAmount;
                        var newRotation = Quaternion.Euler(0, 0, currentRotation.z);
                        wing.transform.rotation = newRotation;
                    }
                    currentRotation += wingLoseAmount;
            }
          
        

          
      
        }
        // Gold pickups are hidden during tap rounds and shown again during flight.
        moneyContainer.SetActive(tapTime == false); 
        // Each tap closes the wings by the gain of the stage held before the tap. Input stops once
        // isAlive is false.
        if (tapTime && Input.GetMouseButtonDown(0) && isAlive)
        {
            // The tap marker appears at the pointer, then moves to the canvas origin while
            // shrinking over 0.5 s of unscaled time, so it also animates while the game is frozen.
            GameObject feedback = Instantiate(tapFeedbackPrefab,Vector2.zero,Quaternion.identity,gameplayCanvas.transform);
            feedback.transform.position = Input.mousePosition;
            feedback.transform.DOLocalMove(new Vector2(0,0),.5f).SetUpdate(true);
            feedback.transform.DOScale(0,.5f).SetUpdate(true);
            transform.GetChild(0).DOLocalMoveY(.1f,.02f).SetRelative().SetLoops(2,LoopType.Yoyo).SetUpdate(true);
            MMVibrationManager.Haptic(HapticTypes.LightImpact);

            GameObject[] wings = new GameObject[] {leftWing, rightWing};
            for (int i = 0; i < 2; i++)
            {
                GameObject wing = wings[i];
                   
                Vector3 currentRotation = wing.transform.localRotation.eulerAngles;
                if(i == 0)
                    currentRotation.z -= tapGainAmount[currentTapIndex];
                else
                    currentRotation.z += tapGainAmount[currentTapIndex];
                var newRotation = Quaternion.Euler(0, 0, currentRotation.z);
                wing.transform.rotation = newRotation;
            }
            currentRotation -= tapGainAmount[currentTapIndex];

            

        }
        // Passing -20 ends the round early as a perfect stage 4. OnTapEnded resets currentRotation
        // to 70, so this fires only once per round.
        if(currentRotation< -20){
            transform.GetChild(2).DOPunchScale(new Vector3(.05f,.05f,.05f),.25f,10,1);
            currentTapIndex = 4;
            wingStages.GetComponent<SpriteRenderer>().sprite = wingStagesSprites[currentTapIndex];
            OnTapEnded();
        }
	}
    GameObject trail;
    /// <summary>
    /// True only during a tap round, from the end of enterInTapMode's camera zoom until OnTapEnded.
    /// </summary>
    bool tapTime;
    /// <summary>
    /// Threshold of the highest stage reached this round and the ceiling for wing drift; 70 means
    /// no stage has been reached.
    /// </summary>
    float lastStage = 70f;
    bool canAnimHand = true;
    /// <summary>
    /// Count of finished tap rounds. It picks the next boost icon and limits the run to three
    /// rounds.
    /// </summary>
    int numOfBoosts;
    int currentTapIndex  = 0;
    /// <summary>
    /// forceDeath and canDie open the death check in Update, and both are set only from
    /// onTapBoostCompleted.
    /// </summary>
    bool forceDeath = false;
    bool canDie = false;
    int oldTapindex = 0;
    bool showBest;
    private bool canAnimGoal = true;

    /// <summary>
    /// Ends a tap round, called either when the timer bar empties or on a perfect close in Update.
    /// DOKill stops the timer tween, so a perfect end is not followed by a second call when the bar
    /// would have emptied. currentTapIndex is kept for onTapBoostCompleted, and tapTime being false
    /// stops Update from changing it.
    /// </summary>
    private void OnTapEnded()
    {
        tapTime = false;
        this.currentRotation =70;
        lastStage = currentRotation;
        
        // Lights the marker for the stage reached; stage 0 lights none.
        if(currentTapIndex > 0){
            tapTap.transform.GetChild(3).GetChild(currentTapIndex-1).gameObject.SetActive(true);
           
        }
       
        numOfBoosts++;
        tapTap.transform.GetChild(1).GetComponent<Image>().DOKill();
        DOVirtual.DelayedCall(.1f, () => {
              onTapBoostCompleted();
        });
    }

    /// <summary>
    /// Waits 0.5 s, or 2 s after a perfect stage 4, then applies the boost for the stage reached
    /// and resets the wings, timer bar and stage markers. FIRST_BOOST is stored first so the
    /// tutorial no longer freezes time.
    /// </summary>
    private void onTapBoostCompleted()
    {
        PlayerPrefs.SetInt("FIRST_BOOST",1);
        PlayerPrefs.Save();
        float delay = .5f;
        if(currentTapIndex == 4){
             // Turning the object off and then on re-activates it even when it was already active.
             transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
             transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            delay = 2;
        }
        DOVirtual.DelayedCall(delay, () => {
            leftWing.transform.DOLocalRotate(new Vector3(0,0,70), .1f, RotateMode.Fast);
            rightWing.transform.DOLocalRotate(new Vector3(0,0,-70), .1f, RotateMode.Fast);

            wingStages.GetComponent<SpriteRenderer>().sprite = wingStagesSprites[0];
            wingStages.SetActive(false);
            tapTap.transform.GetChild(1).GetComponent<Image>().fillAmount = 1;
            leftWingGoal.SetActive(false);
            rightWingGoal.SetActive(false);
            MMVibrationManager.Haptic(HapticTypes.Failure);
            Camera.main.DOOrthoSize(8.5f,1);
            tapTap.SetActive(false);

            rb.gravityScale = 0; 
            for (int i = 0; i < 4; i++)
            {
                tapTap.transform.GetChild(3).GetChild(i).gameObject.SetActive(false);    
            }
            if(currentTapIndex < 2){
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
            }if(currentTapIndex == 3){
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
            }
             if(currentTapIndex == 4){
                MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                createGold(perfectBoostGold);
            }
            float delayForEnd = 1;
           
            // Trail by stage: stages 1 and 2 use trails[0], stage 3 uses trails[1] and stage 4
            // uses trails[2]. Launcher's arrays are indexed by stage - 1 and give the next delay
            // and the force. A power of 2 with boosterUpgrade 0.3 becomes 2 + 2 * 0.3 = 2.6.
            if(currentTapIndex > 0){
                int trailIndex = currentTapIndex;
                 if(currentTapIndex == 1 || currentTapIndex == 2)
                    trailIndex = 0;
                else
                    trailIndex -= 2;

                trail = trails[trailIndex];
                trail.SetActive(true);
                trail.GetComponent<ParticleSystem>().Play();
                delayForEnd = Launcher.instance.getTimeMultipliers()[currentTapIndex-1];
                float v = Launcher.instance.getPowersMultipliers()[currentTapIndex-1];
                Debug.Log("Before Boost: " + v);
                v += (v * boosterUpgrade);
                Debug.Log("After boost: " + v);
                rb.AddForce(transform.up * 300 * initialSpeed * v);
            }else{
                forceDeath = true;
            }
            // With fewer than three rounds done and a stage reached, tap mode starts again after
            // the stage's delay. Otherwise the trail stops and gravity returns for the final fall,
            // with canDie enabling the end check.
            if(numOfBoosts < 3 && currentTapIndex > 0)
            {

                DOVirtual.DelayedCall(delayForEnd, () => {
                    enterInTapMode();
                });
            }else{
                DOVirtual.DelayedCall(delayForEnd, () => {
                    trail.GetComponent<ParticleSystem>().Stop();
                    rb.gravityScale = newGravity - (newGravity * gravityUpgrade);
                    canDie =true;
                });
            }
            // Reset only after the delayed body above has used the stage.
            currentTapIndex = 0;
        });
    }

    /// <summary>
    /// Shows the amount near the top of the canvas, then after delay seconds flies it to the gold
    /// counter while it shrinks over 1 s. The gold is credited only when that tween completes.
    /// </summary>
    private void createGold(int goldAmount, float delay = 1)
    {
        GameObject money = Instantiate(moneyUIPrefab, Vector2.zero,Quaternion.identity, gameplayCanvas.transform);
        money.GetComponent<Text>().text = "$" + goldAmount;
        money.transform.localPosition = new Vector2(-1,190);
        money.transform.DOMove( GoldSystem.instance.goldText.transform.position, 1).SetDelay(delay);
        money.transform.DOScale(new Vector2(.1f,.1f),1).SetDelay(delay).OnComplete(()=>{
            Destroy(money);
            GoldSystem.instance.changeGold(goldAmount);
        });
        
    }

    /// <summary>
    /// Starts a tap round. The boost icon picked by numOfBoosts flies off and fades, so boosts
    /// needs one child per round. After the 1 s camera zoom, the stages and timer bar appear, the
    /// bar empties over timeToTap seconds and then calls OnTapEnded, and gravity turns on.
    /// </summary>
    private void enterInTapMode()
    {
        Transform t =  boosts.transform.GetChild(numOfBoosts);
        t.DOLocalMove(new Vector2(-550,-810),.2f);
        t.DOScale(new Vector3(1,1,1),.2f).SetDelay(.2f);
        t.GetComponent<Image>().DOFade(0,.2f).SetDelay(.4f);
        MMVibrationManager.Haptic(HapticTypes.Failure);
        Camera.main.DOOrthoSize(5,1).OnComplete(()=>{
            wingStages.SetActive(true);
            tapTap.SetActive(true);
            tapTap.transform.GetChild(1).GetComponent<Image>().DOFillAmount(0,timeToTap).OnComplete(OnTapEnded);    
            tapTime =true;
            

            trail.GetComponent<ParticleSystem>().Stop();
            Debug.Log("gGG: " + newGravity);
            // Gravity is reduced by the upgrade fraction: newGravity 1 with gravityUpgrade 0.3
            // gives 0.7.
            rb.gravityScale = newGravity - (newGravity * gravityUpgrade);
            Debug.Log(newGravity - (newGravity * gravityUpgrade));
        });
    }

    /// <summary>
    /// One-based level number; currentLevel itself is zero-based.
    /// </summary>
    internal int getCurrentLevel()
    {
        return currentLevel + 1;
    }

    /// <summary>
    /// Stops the camera following, tilts the player, and after 1 s swaps the gameplay canvas for
    /// the end canvas. The best height is saved only when beaten, before both height texts are
    /// filled, so the best text shows the new record. The level sent with the score events is the
    /// zero-based currentLevel.
    /// </summary>
    void onGameEnded(){
        Camera.main.GetComponent<CameraFollow>().enabled =false;
        isAlive =false;
        transform.DOLocalRotate(new Vector3(0,0,35), .3f,RotateMode.Fast);
        DOVirtual.DelayedCall(1, () => {
            gameplayCanvas.SetActive(false);
            levelEndCanvas.SetActive(true);
            levelEndCanvas.transform.GetChild(0).GetComponent<Image>().DOFade(.65f,1);
            if(currentHeight > bestHeight){
                PlayerPrefs.SetFloat("BEST_HEIGTH", currentHeight);
                PlayerPrefs.Save();
                bestHeight = currentHeight;
                levelEndCanvas.transform.GetChild(6).gameObject.SetActive(true);
                FacebookSdkManager.LogEvent("BestScore", bestHeight);
            }
            levelEndCanvas.transform.GetChild(2).GetComponent<Text>().text = string.Empty + (int)currentHeight;
            levelEndCanvas.transform.GetChild(3).GetComponent<Text>().text = string.Empty + (int)bestHeight;
            FacebookSdkManager.LogEvent("Score",currentHeight);
            FacebookSdkManager.LogAchievedLevelEvent(string.Empty + currentLevel);
            
           

        }); 
    }
}
