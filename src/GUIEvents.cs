/*
 * Holds button handlers for the UI. Most of them play the click sound through PlaySound.Click and
 * then forward to one of two singletons. LevelControl.instance takes the in-race actions: pause,
 * resume, restart, menu and map. MenuGUIManager.instance takes the main-menu actions. Whichever
 * singleton a button uses must exist in the loaded scene. MenuStartButton_Click forwards without a
 * sound, ClimbNow does nothing, and Share_Click only plays the sound.
 */
using UnityEngine;

public class GUIEvents : MonoBehaviour {

	// Use this for initialization
	void Start () 
	
	{
	}
	
	public void Pause()
	{
		PlaySound.Click.PlayButtonSound();
        LevelControl.instance.GameStatusChange(GameStatus.Pause);
	}
	public void Resume()
        
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Resume);
	}
	
	public void Restart()
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Restart);
	}
	public void GotoMenu(bool menu)
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.MenuButton_Click(menu);
	}
	public void ShowMap(bool show)
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.MapButton_Click(show);
	}

	public void ClimbNow()
	{	}
	
	public void More_Click()
	{
		PlaySound.Click.PlayButtonSound();
		// Opens a fixed store page through the platform's URL handler.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.real.bike.stunts");
		
	}
	
	
	
	
	public void Share_Click()
	{
		PlaySound.Click.PlayButtonSound();
	}
	
	
	
	public void MenuStartButton_Click()
	{
		MenuGUIManager.instance.MenuStartButton_Click();
	}
	public void MenuBackButton_Click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}

	public void MapPlay_click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MapLoadLevel();
	}

	public void MenuQuitYes_click()
	{
		PlaySound.Click.PlayButtonSound();
		// Application.Quit has no effect when running inside the Unity Editor.
		Application.Quit();
	}
	public void MenuQuitNo_click()
	{
		PlaySound.Click.PlayButtonSound();
		// The "No" answer in the quit dialog reuses the menu back action.
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	
	public void MenuSettings_click()
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSettingsButton_Click();
	}


	
	
	public void MenuSound_click(bool status)
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSound_click(status);
	}
	public void MenuMusic_click(bool status)
	{
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuMusic_click(status);
	}
	
	
	
}
