/*
 * Draws an 800-unit progress bar from the player's height against the level's goal height. A
 * current marker moves along the bar, and the goal marker is recolored once the goal is reached. A
 * best-height marker shows only while the player is below a best height that lies within the goal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour
{
    public Image levelBarFill;
    public Text levelLabel;
    public Text goalText;

    public GameObject current;
    public GameObject best;
    public GameObject goal;
    private float heightGoal;
    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // The goal is looked up with the current level minus one. A zero result is looked up again
        // on every frame.
        if(heightGoal == 0)
            heightGoal = Player.instance.getCurrentLevelHeight(Player.instance.getCurrentLevel()-1);
        
        // This reduces to y divided by heightGoal. With a goal of 100 and y of 25 it gives 0.25,
        // so the bar is 200 wide and the marker sits at x 254.
        float percentage = 1-((heightGoal - Player.instance.transform.position.y)/heightGoal); 


        float xMove = Math.Min(percentage*800,800);
    
        levelBarFill.GetComponent<RectTransform>().sizeDelta = new Vector2(xMove,levelBarFill.GetComponent<RectTransform>().sizeDelta.y);
        current.transform.position = new Vector2(xMove +54,current.transform.position.y);
        if(Player.instance.transform.position.y >= heightGoal)
        {
            goal.GetComponentInChildren<Image>().color = levelBarFill.color;
            goal.GetComponentInChildren<Text>().color = Color.black;
        }
        if(Player.instance.bestHeight > 0 && Player.instance.bestHeight <= heightGoal)
        {
            if(Player.instance.transform.position.y < Player.instance.bestHeight)
            {
                best.SetActive(true);
                best.GetComponentInChildren<Text>().text = ""+((int)Player.instance.bestHeight);
                percentage = 1-((heightGoal - Player.instance.bestHeight)/heightGoal); 
                xMove = Math.Min(percentage*800,800);
                best.transform.position = new Vector2(xMove+42,best.transform.position.y);
            }else
            {
                best.SetActive(false);
            }
        }else
        {
            best.SetActive(false);
        }
       

        levelLabel.text = "Level "+Player.instance.getCurrentLevel();
        goalText.text = ""+heightGoal;
        


    }
}
