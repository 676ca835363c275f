using UnityEngine;
using MoreMountains.NiceVibrations;

public class CameraFollow : MonoBehaviour
{
    public GameObject player; //Public variable to store a reference to the player game object
    float cameraYOffset = -0.9f;
    
    
    // Update is called once per frame
    void Update()
    {
        // Starts 0.9 below the player and rises 0.08 per frame, reaching zero after about 12
        // frames.
        cameraYOffset = (cameraYOffset + 0.08f);
        if(cameraYOffset > 0)
        {
            cameraYOffset =0;
        }
        // Clamped at zero so the camera never shows below the ground.
        Vector3 cameraPosition = new Vector3(0,Mathf.Max(0,player.transform.position.y + cameraYOffset),player.transform.position.z);
        cameraPosition.z = -10;
        transform.position = cameraPosition;    
        
    }
}
