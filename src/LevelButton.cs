/*
 * Holds a level-select button's lock image, three star objects and unlocked flag, which
 * LevelManager sets when it builds the list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

    public string LevelText;
    public Image Locked;
    public int unlocked;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
   

	void Start () {

    }
	
	void Update () {
    
    }


}
