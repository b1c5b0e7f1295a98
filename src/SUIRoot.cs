/*
 * Root of the on-screen interface. It holds references to every panel and takes its size from the
 * 2D screen. Init waits 0.1 seconds and then turns on the starting panels. In Story mode it also
 * turns on the bastion info. While Bastion is below 20, it turns on the advance button and the
 * tutorial. HideSUI saves which panels were active and slides them all out. ShowSUI brings back
 * only those saved panels, so it relies on an earlier HideSUI. Reset clears the saved flags so
 * that nothing comes back.
 */
using UnityEngine;
using System.Collections;


public class SUIRoot : SUI {
	
	public SUIResources resourcesRef;
	public SUITowers towersRef;
	public SUITowerInfo towerInfoRef;
	public SUITowerNeedsInfo needsInfoRef;
	public SUILivesWaves livesWavesRef;
	public SUIWinner winnerRef;
	public SUILosser losserRef;
	public SUIMenu menuRef;
	public SUIMsgBoxWin msgBoxRef;
	public SUIWorkshop workshopRef;
	public SUITutorial tutorialRef;
	public SUIInfoBastion infoBastionRef;
	public SUIBtnAdvance advanceBtnRef;
	public SUIAdvancePanel advancePanelRef;
	
	private bool wasVisibleResources = false;
	private bool wasVisibleLivesWaves = false;
	private bool wasVisibleMenu = false;
	private bool wasVisibleAdvanced = false;
	private bool wasVisibleTutorial = false;
	
	private void Start(){
		itemWidth  = (int)Camera2D.Instance.Screen2D.Width;
		itemHeight = (int)Camera2D.Instance.Screen2D.Height;
		// The coroutine is started by name, so the "Init" method must keep that name.
		StartCoroutine("Init");
	}
	
	IEnumerator Init(){
		yield return new WaitForSeconds(0.1f);
		resourcesRef.Active = true;
		livesWavesRef.Active = true;
		menuRef.Active = true;
		
		if(LevelManager.Instance.gameMode == LevelManager.GameMode.Story){
			infoBastionRef.Active = true;
			// The advance button and tutorial appear only while Bastion is below 20.
			if(DataManager.Instance.Bastion < 20){
				advanceBtnRef.Active = true;
				tutorialRef.Active = true;
			}
		}
	}
	
	public void ShowSUI(){
		if(wasVisibleResources) resourcesRef.ShowWithMotion();
		if(wasVisibleLivesWaves) livesWavesRef.ShowWithMotion();
		if(wasVisibleMenu) menuRef.ShowWithMotion();
		if(wasVisibleAdvanced) advanceBtnRef.ShowWithMotion();
		// Even when its flag is set, the tutorial is restored only in Story mode.
		if(wasVisibleTutorial && LevelManager.Instance.gameMode == LevelManager.GameMode.Story) tutorialRef.ShowWithMotion();
	}
	
	public void HideSUI(){
		// Each panel's active state is saved before its hide starts, because HideWithMotion leaves
		// it active until the slide ends.
		wasVisibleResources = resourcesRef.gameObject.activeSelf;
		resourcesRef.HideWithMotion();
		wasVisibleLivesWaves = livesWavesRef.gameObject.activeSelf;
		livesWavesRef.HideWithMotion();
		wasVisibleMenu = menuRef.gameObject.activeSelf;
		menuRef.HideWithMotion();
		wasVisibleAdvanced = advanceBtnRef.gameObject.activeSelf;
		advanceBtnRef.HideWithMotion();
		if(LevelManager.Instance.gameMode == LevelManager.GameMode.Story){
			wasVisibleTutorial = tutorialRef.gameObject.activeSelf;
			tutorialRef.GoForward = false;
			tutorialRef.HideWithMotion();
		}
		// The bastion info and advance panel are hidden but not saved, so ShowSUI never restores
		// them.
		infoBastionRef.HideWithMotion();
		advancePanelRef.HideWithMotion();
		// Hiding the interface also clears the selected tower, cell and building.
		DataStorage.Instance.SelectedTower = null;
		DataStorage.Instance.SelectedCell = null;
		DataStorage.Instance.SelectedBuilding = null;
	}
	
	public void Reset(){
		wasVisibleResources = false;
		wasVisibleLivesWaves = false;
		wasVisibleMenu = false;
		wasVisibleAdvanced = false;
		wasVisibleTutorial = false;
	}
}
