using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayAgainButton : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        Button btn = this.GetComponent<Button>();
        btn.onClick.AddListener(onButtonClicked);
    }

    private void onButtonClicked() {
        // Reloads the first scene, which sets up a fresh launcher ready for a new tap.
        SceneManager.LoadScene(0);
    }

    // Update is called once per frame
    void Update() {

    }
}
