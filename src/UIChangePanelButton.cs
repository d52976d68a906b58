/*
 * Forwards a click on this object to UIManager, asking it to switch to targetPanel.
 */
using UnityEngine;

public class UIChangePanelButton : MonoBehaviour 
{
	public UIPanelController targetPanel;

	void OnClick()
	{
		UIManager.ChangePanel(targetPanel);
	}
}
