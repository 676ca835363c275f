using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour
{
    public Text moneyText;
    public Text levelText;
    // Start is called before the first frame update
    void Start()
    {
        // The flag is cleared and saved before the punch, so the level-number animation plays only
        // once per cleared level.
        if(PlayerPrefs.GetInt("LEVEL_CLEARED",0) == 1)
        {
            PlayerPrefs.SetInt("LEVEL_CLEARED",0);
            PlayerPrefs.Save();
            levelText.transform.DOPunchScale(new Vector3(0.55f,0.55f,0.55f),0.4f,10,1);

        }
        levelText.text = ""+Player.instance.getCurrentLevel();

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so the label follows gold changes made elsewhere.
        moneyText.text = "$"+GoldSystem.instance.getGold();
    }
}
