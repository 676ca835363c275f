/*
 * Runs the launch timing minigame as a singleton. A looping tween moves the tone object between
 * local y 3.3 and 10.4. The first tap above screen y 462 freezes it and grades the stop height
 * into one of four tiers. That tier sets the static power, idx and boostTime that Plank passes to
 * Player.launch on collision. After a delay, physics is enabled on the tone and it is pushed
 * downward. The perfect tier also awards gold through a flying money label and fireworks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;
using UnityEngine.UI;

public class Launcher : MonoBehaviour {
    public static Launcher instance = null;
    public GameObject tone;
    public float perfectPerecent = 0.9f;
    public float greatPerecent = 0.7f;
    public float goodPerecent = 0.6f;
    public float perfectMultiplier = 5;
    public float greatMultiplier = 4;
    public float goodMultiplier = 3;
    public float okMultiplier = 2;
    public Player player;
    public GameObject textFeedback;
    public GameObject fireworks;

    bool canLaunch = false;
    public GameObject tapSpot;
    public static float power;
    public static int idx;
    public static float boostTime;
    public GameObject moneyUIPrefab;
    public Transform gameplayCanvas;
    public GameObject levelStartCanvas;
    float launchUpgrade;
    bool showTutorial = false;
    public GameObject tutorialHand;
    public float okBoostTime = 2f;
    public float goodBoostTime = 2f;
    public float greatBoostTime = 3f;
    public float perfectBoostTime = 5f;
    public float toneForce = 1;
    public int perfectLaunchGold = 10;
    private bool canAnimHand = true;

    // Start is called before the first frame update
    void Start() {
        fireworks.SetActive(false);
        // The tutorial shows while the saved flag is 0, which is also the default when the key is
        // absent.
        showTutorial = PlayerPrefs.GetInt("SHOW_TUTORIAL", 0) == 0;
        tutorialHand.SetActive(showTutorial);
        startGame();
    }

    private void Awake() {
        // Keeps the first instance and destroys any later duplicate's whole GameObject.
        if (instance == null) {
            instance = this;
        } else {
            Destroy(this.gameObject);
            return;
        }
    }
    private void startGame() {
        canLaunch = true;
        animBar();
    }

    void animBar() {
        // Rises over 1 second, then falls over 1 second after a 1 second delay; the completion
        // callback restarts the cycle, so it loops every 2 seconds until DOKill on tap.
        tone.transform.DOLocalMoveY(10.4f, 1f).SetEase(Ease.InCubic);
        tone.transform.DOLocalMoveY(3.3f, 1).SetEase(Ease.OutCubic).SetDelay(1).OnComplete(() => {
            animBar();
        });

    }

    // Update is called once per frame
    void Update() {
        // The level-0 upgrade scaled by its ratio as a fraction, for example level 3 with ratio 10
        // gives 0.3.
        launchUpgrade = PlayerPrefs.GetInt("UPGRADE_LEVEL_" + 0, 0) * UpgradeSystem.instance.ratios[0] / 100f;
        // Maps the 3.3 to 10.4 travel onto roughly 0 to 1.01.
        var percentageLaunch = (tone.transform.localPosition.y - 3.3f) / 7f;
        if (showTutorial) {
            if (percentageLaunch > goodPerecent) {
                // The flag blocks overlapping pulses until the scale-back tween finishes about
                // 0.45 seconds later.
                if (canAnimHand) {
                    canAnimHand = false;
                    tutorialHand.transform.DOMove(new Vector2(-15, 15), 0.25f).SetLoops(2, LoopType.Yoyo).SetRelative();
                    tutorialHand.transform.DOScale(new Vector2(0.5f, 0.5f), 0.25f);
                    tutorialHand.transform.DOScale(new Vector2(1f, 1f), 0.2f).SetDelay(0.25f).OnComplete(() => {
                        canAnimHand = true;
                    });
                }
            }
        }
        if (Input.GetMouseButtonDown(0)) {
            if (Input.mousePosition.y > 462) {
                if (canLaunch) {
                    gameplayCanvas.gameObject.SetActive(true);
                    levelStartCanvas.SetActive(false);
                    tutorialHand.transform.DOKill();
                    tutorialHand.SetActive(false);
                    tone.transform.DOKill();
                    tapSpot.SetActive(true);
                    tapSpot.transform.position = new Vector2(-2.164f, tone.transform.position.y - 1f);
                    // Example: y 9.0 gives 5.7 / 7 ≈ 0.81, above 0.7 but not 0.9, so it ends as
                    // great with idx 2.
                    var percentage = (tone.transform.localPosition.y - 3.3f) / 7f;
                    // These checks are not else-if, so each higher tier overwrites the one below;
                    // good uses >= while great and perfect use strict >.
                    if (percentage < goodPerecent) {
                        MMVibrationManager.Haptic(HapticTypes.LightImpact);
                        power = okMultiplier;//ok boost
                        idx = 0;
                        boostTime = okBoostTime;
                    }
                    if (percentage >= goodPerecent) {
                        MMVibrationManager.Haptic(HapticTypes.LightImpact);
                        power = goodMultiplier;//good boost
                        idx = 1;
                        boostTime = goodBoostTime;
                    }
                    if (percentage > greatPerecent) {
                        MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                        power = greatMultiplier;//Great boost
                        idx = 2;
                        boostTime = greatBoostTime;
                    }

                    if (percentage > perfectPerecent) {
                        var money = Instantiate(moneyUIPrefab, new Vector2(), Quaternion.identity, gameplayCanvas);
                        money.GetComponent<Text>().text = "$" + perfectLaunchGold;
                        money.transform.localPosition = new Vector2(0, 0);
                        // After 1 second the label flies to the gold counter while shrinking; gold
                        // is credited only when the shrink completes.
                        money.transform.DOMove(GoldSystem.instance.goldText.transform.position, 1f).SetDelay(1f);
                        money.transform.DOScale(new Vector2(0.1f, 0.1f), 1).OnComplete(() => {
                            Destroy(money);
                            GoldSystem.instance.changeGold(perfectLaunchGold);
                        }).SetDelay(1f);
                        MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                        DOVirtual.DelayedCall(2.2f, () => {
                            fireworks.SetActive(true);
                        });
                        tone.transform.GetChild(3).gameObject.SetActive(true);
                        power = perfectMultiplier;//perfect boost
                        idx = 3;
                        boostTime = perfectBoostTime;
                    }
                    if (launchUpgrade != 0) {
                        // Example: great power 4 with upgrade 0.3 becomes 4 + 1.2 = 5.2.
                        power = power + (power * launchUpgrade);

                    }
                    var delay = 0.5f;
                    // Perfect waits 2 seconds before the push, other tiers 0.5 seconds.
                    if (idx == 3) {
                        delay = 2f;
                    }
                    DOVirtual.DelayedCall(delay, () => {
                        if (idx == 3) {
                            tone.transform.GetChild(2).gameObject.SetActive(true);
                        }
                        tone.GetComponent<Rigidbody2D>().simulated = true;
                        tone.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -100 * toneForce));
                    });
                    // Requires textFeedback to have its tier children ordered ok, good, great,
                    // perfect so idx picks the matching one.
                    var scaleText = textFeedback.transform.GetChild(idx);
                    scaleText.DOPunchScale(new Vector2(1.5f, 1.5f), 0.15f, 10, 1);
                    scaleText.gameObject.SetActive(true);
                    // No code shown sets this back to true, so only one launch happens per scene
                    // load.
                    canLaunch = false;
                }
            }

        }
    }

    /// <summary>
    /// Index order matches idx: ok, good, great, perfect.
    /// </summary>
    public float[] getPowersMultipliers() {
        return new float[] { okMultiplier, goodMultiplier, greatMultiplier, perfectMultiplier };
    }
    public float[] getTimeMultipliers() {
        return new float[] { okBoostTime, goodBoostTime, greatBoostTime, perfectBoostTime };
    }
}
