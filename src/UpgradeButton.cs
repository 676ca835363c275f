/*
 * Drives one upgrade button. Each frame it reads this button's stored level, shows that level and
 * its price from UpgradeSystem, and enables the button only when GoldSystem's gold covers the
 * price. A click passes the index to UpgradeSystem.doUpgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UpgradeButton : MonoBehaviour {

    /// <summary>
    /// Selects the upgrade; index 2 reads the key UPGRADE_LEVEL_2.
    /// </summary>
    public int index;

    public Text levelText;
    public Text costText;

    private int level;
    private Button button;

    // Start is called before the first frame update
    void Start() {
        button = GetComponent<Button>();
        button.onClick.AddListener(onUpgrade);
    }

    void onUpgrade()
    {
        UpgradeSystem.instance.doUpgrade(index);
    }

    // Update is called once per frame
    void Update()
    {
        // A missing key reads as 0, so an unbought upgrade shows level 0.
        level = PlayerPrefs.GetInt("UPGRADE_LEVEL_" + index);

        levelText.text = "level " + level;
        int cost = UpgradeSystem.instance.getRealCost(level, index);
        costText.text = "$" + cost;

        // A cost exactly equal to the gold still enables the button.
        button.interactable = cost <= GoldSystem.instance.getGold();

        if(!button.interactable)
        {
            // Depends on child order: the third child's Image is tinted black while the upgrade is
            // unaffordable.
            transform.GetChild(2).GetComponent<Image>().color = Color.black;
        }
        else
        {
            transform.GetChild(2).GetComponent<Image>().color = Color.white;
        }

    }
}
