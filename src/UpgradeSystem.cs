/*
 * Prices and records upgrade purchases. Awake fixes the order of the cost tables, so index 0 is
 * launcher, 1 wings and 2 gravity, and the same index is the UPGRADE_LEVEL_ key suffix. doUpgrade
 * charges the price of the level held before the purchase through GoldSystem, then stores that
 * level plus one. Player reads ratios as a percentage per upgrade level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UpgradeSystem : MonoBehaviour {
    public int[] launcherCost;
    public int[] wingsCost;
    public int[] gravityCost;
    public int[] ratios;
    public static UpgradeSystem instance;
    List<int[]> upgradesCost = new List<int[]>();
    public float incrementPercent = .5f;
    /// <summary>
    /// Inside the table the price is the table entry. Past its end, the last price grows linearly
    /// by incrementPercent of itself per extra level and is truncated to int. With {10, 20, 40} and
    /// 0.5, level 4 costs 40 + 40 * 0.5 * (4 - 2) = 80.
    /// </summary>
    public int getRealCost(int upgradeLevel, int upgradeIndex){
        int cost = 0;
        if(upgradeLevel < upgradesCost[upgradeIndex].Length){
            cost = getUpgradeCost(upgradeIndex, upgradeLevel);
        }else{
            int lastLevelCost = getUpgradeCost(upgradeIndex, upgradesCost[upgradeIndex].Length- 1);
            cost = (int)(lastLevelCost+ (lastLevelCost * incrementPercent) * (upgradeLevel  - (upgradesCost[upgradeIndex].Length - 1)));
        }
        return cost;
    }
    void Awake(){
		if (instance == null)
			instance = this;
		else {
			Destroy (this.gameObject);
			return;
		}
        upgradesCost.Add(launcherCost);
        upgradesCost.Add(wingsCost);
        upgradesCost.Add(gravityCost);
	}
    private int getUpgradeCost(int upgradeType, int level){
        return upgradesCost[upgradeType][level];
    }
    public void doUpgrade(int upgradeIndex){
        int currentUpgradeValue = PlayerPrefs.GetInt("UPGRADE_LEVEL_"+upgradeIndex, 0);
        int goldCost = getRealCost(currentUpgradeValue, upgradeIndex);
        int newUpgradeValue = currentUpgradeValue + 1;
        GoldSystem.instance.changeGold(-goldCost);

        PlayerPrefs.SetInt("UPGRADE_LEVEL_"+upgradeIndex, newUpgradeValue);
        PlayerPrefs.Save();
    }

    public int[] getRatios(){
        return this.ratios;
    }
	void Update () {
		
	}
}
