using DG.Tweening;
using UnityEngine;

public class Plank : MonoBehaviour {
    public Player player;
    bool collided = false;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Fires the launch only once. Any later contacts just return.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other) {
        if (collided) {
            return;
        }
        transform.DORotate(new Vector3(0, 0, 24), 0.1f);
        // Reads the static values that the launcher set when the player tapped.
        player.launch(Launcher.power, Launcher.idx, Launcher.boostTime);
        collided = true;
    }
}
