/*
 * Overlay dialog used by GamePlay. showDialog hides gpm.mainCanvas, sets the text and shows
 * itself. scaleDown sets the child Animator's "complete" flag and calls hideDialog after 1.2
 * seconds, which hides the dialog and restores mainCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

    public Text dialogText;
    public GamePlay gpm;

	// Use this for initialization
	void Start () {
    
	}
	
	public void scaleDown()
	{
        // The 1.2 second delay lets the "complete" animation play before the object is
        // deactivated.
        gameObject.GetComponentInChildren<Animator>().SetBool("complete", true);
        Invoke("hideDialog", 1.2f);
	}
    public void showDialog(string textToDisplay)
    {
        this.gpm.mainCanvas.SetActive(false);
        dialogText.text = textToDisplay;
        gameObject.SetActive(true);
    }
	public void hideDialog()
    {
		gameObject.SetActive(false);
       
        this.gpm.mainCanvas.SetActive(true);

    }
}
