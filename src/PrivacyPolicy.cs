/*
 * Shows a privacy panel until the player accepts and the accepted flag is saved in PlayerPrefs.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour {

	public GameObject privacyPanel;
	public string privacyLink;

	void Start () {
		if(PlayerPrefs.GetInt(GameConstants.privacy)==1)
		{
			privacyPanel.SetActive(false);
		}
		else
		{
			// The panel opens once the shared count reaches 3, and the count then goes back to 0.
			if(GameConstants.privacyCount>=3)
			{
				togglePrivacyPanel(true);
				GameConstants.privacyCount=0;
			}
		}
	}


	public void togglePrivacyPanel(bool val) 
	{
		if(val)
		{
			privacyPanel.SetActive(true);
		}
		else
		{
			privacyPanel.SetActive(false);
		}
	}
	public void acceptPolicy()
	{
		privacyPanel.SetActive(false);
		PlayerPrefs.SetInt(GameConstants.privacy,1);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Declining saves nothing, so the panel can appear again.
	/// </summary>
	public void declinePolicy()
	{
		privacyPanel.SetActive(false);
	}
	public void visitWebsite()
	{
		Application.OpenURL(privacyLink);
	}
	
}
