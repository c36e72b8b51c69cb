/*
 * Sets the tutorial texts to Indonesian in Awake when the bahasaKey preference equals "indonesia",
 * choosing the lines by the active scene's build index. Scenes 1 and 2 fill three entries, scene 7
 * fills two and scene 13 fills one. Other scenes, or other language values, keep the texts set in
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayTutorialLanguage : MonoBehaviour
{

    private string en = "english";
    private string id = "indonesia";
    private string bahasaKey = "bahasaKey";
    private string bahasa;
    [SerializeField]
    private Text[] _TxtTutorial1;    // Use this for initialization
    void Awake()
    {
        bahasa = PlayerPrefs.GetString(bahasaKey);
        //Act 1
        if (bahasa == id)
        {
            // _TxtTutorial1 must hold at least as many entries as the matching branch writes:
            // three for scenes 1 and 2, two for scene 7 and one for scene 13.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
            {
                _TxtTutorial1[0].text = "Ketuk untuk belok";
                _TxtTutorial1[1].text = "Ketuk ke kanan";
                _TxtTutorial1[2].text = "Ketuk ke kiri";
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
            {
                _TxtTutorial1[0].text = "Ketuk untuk Freeze";
                _TxtTutorial1[1].text = "Ketuk untuk lompat";
                _TxtTutorial1[2].text = "Ketuk untuk Hint";
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 7)
            {
                _TxtTutorial1[0].text = "Ketuk untuk jalan";
                _TxtTutorial1[1].text = "Ketuk untuk berhenti";
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 13)
            {
                _TxtTutorial1[0].text = "Jangan ketuk layar dulu";
            }
        }
    }
}
