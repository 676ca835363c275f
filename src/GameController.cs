/*
 * Caps the frame rate at 60, spawns 500 cloud objects stacked upward, and moves the sky background
 * with the living player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;

public class GameController : MonoBehaviour
{
    public GameObject skyBG;
    public GameObject player;
    public GameObject cloudsPrefab;
    public float ratio = 1.1f;
    void Start()
    {
        Application.targetFrameRate = 60;
        for(int i = 0; i < 500; i++)
        {
            Instantiate(cloudsPrefab,new Vector2(-5.2f,i*25),Quaternion.identity);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The background only follows above 9.5. Its y is player y divided by ratio plus 0.5, so
        // with ratio 1.1 and the player at 22 it sits at 20.5.
        if(player.transform.position.y > 9.5f && player.GetComponent<Player>().isAlive)
            skyBG.transform.position = new Vector3(0,(player.transform.position.y/ratio)+0.5f,skyBG.transform.position.z);
    }
}
