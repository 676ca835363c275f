/*
 * Holds the player's gold in a single instance and destroys any duplicate. The amount is loaded
 * from player prefs, or 80 if unset, and shown as "$" plus the amount. Each change is saved at
 * once and pulses the text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldSystem : MonoBehaviour
{
    public static GoldSystem instance;
    public Text goldText;
    int goldAmount;
    void Awake()
    {
       
        if(instance == null)
        {
            instance = this;
        }else
        {
            Destroy(gameObject);
            return;
        }
        goldAmount = PlayerPrefs.GetInt("GoldAmount",80);
        goldText.text ="$"+ goldAmount;
        
    }
    public void changeGold(int amount)
    {
        // The total never drops below zero, so 30 plus -50 stores 0.
        goldAmount = Mathf.Max(0,goldAmount + amount);
        saveData();
        goldText.text ="$"+  goldAmount;
        goldText.gameObject.transform.DOPunchScale(new Vector2(0.1f,0.1f),0.25f,10,1);
    }
    public int getGold()
    {
        return goldAmount;
    }
   
    void saveData()
    {
        PlayerPrefs.SetInt("GoldAmount",goldAmount);
        PlayerPrefs.Save();
    }
}
