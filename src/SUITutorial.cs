/*
 * Runs a step-by-step tutorial panel whose text and game actions are driven by one counter, Index.
 * Each advance (HandleClick, then the Next coroutine) shows the message for Index, increments it,
 * and then runs the action tied to the new value: revealing the guide arrow, starting waves,
 * unlocking tower types or enabling buildings. Game events (wave destroyed, cell or tower
 * selected, resources changed) set Index to a chosen step and advance again. The playTuts flag
 * gates both showing text and further advancing, so steps that wait for the player clear it and
 * the matching event handler sets it back.
 */
using UnityEngine;
using System;
using System.Collections;

public class SUITutorial : SUI
{
	public SUIRoot rootRef;
	public Label2D txt;
	public Button2D btnArrow;
	/// <summary>
	/// Not used by any code in this class; assigned from outside.
	/// </summary>
	public Animation	Umal;
	/// <summary>
	/// The tagged arrow cell, found when step 1 runs; step 3 re-enables only its collider.
	/// </summary>
	TDCell cell;
	GameObject arrow;
	/// <summary>
	/// Message index and step selector; SetTextByIndex reads it and then increments it, so a branch
	/// in Next fires for the value after the message just shown.
	/// </summary>
	int _index;
	/// <summary>
	/// While false, Next shows no text and HandleClick hides the panel instead of advancing.
	/// </summary>
	bool playTuts;
	/// <summary>
	/// When false, enabling the panel does not restart Init.
	/// </summary>
	bool _goForward = true;
	/// <summary>
	/// Parent of the level's cells, found at step 1 and used again when wave 2 of bastion 1 is
	/// destroyed.
	/// </summary>
	Transform platform;
	
	public int Index { get { return _index; } set { _index = value; } }
	public bool GoForward { get { return _goForward; } set { _goForward = value; } }
	public string Text { get { return txt.Text; } set { txt.Text = value; } }
	public bool Active 
	{ 
		get { return gameObject.activeSelf; } 
		// Whatever value is assigned, the object is activated only for Bastion 1 to 4 and
		// deactivated otherwise.
		set 
		{ 
			if(DataManager.Instance.Bastion == 1 || DataManager.Instance.Bastion == 2 || DataManager.Instance.Bastion == 3 || DataManager.Instance.Bastion == 4)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnEnable()
	{
		if(!_goForward) {return;}
		// Started by name so it can be stopped or restarted by name through Unity's coroutine API.
		StartCoroutine("Init");
	}
	
	/// <summary>
	/// On first activation Unity calls OnEnable before Start, so Init's longer waits let this set
	/// positions and subscribe before the panel slides in.
	/// </summary>
	IEnumerator Start()
	{
		if(GameObject.FindWithTag("Arrow") != null)
		{
			arrow = GameObject.FindWithTag("Arrow");
			// The arrow stays hidden until step 1 reveals it.
			arrow.SetActive(false);
		}
		// A zero wait still suspends the coroutine, so the rest runs at least one frame later.
		yield return new WaitForSeconds(0.0f);
		if(DataManager.Instance.SelectedLanguage == DataManager.Language.CZ)
		{
			// Czech uses a shorter line limit, 20, against 40 for every other language.
			txt.LengthMax = 20;
		}
		else
		{
			txt.LengthMax = 40;
		}
		visiblePosition = StartPosition3D;
		// The hidden position is one panel width past the right edge of the 2D screen, converted
		// to world units.
		hiddenPosition = new Vector3((Camera2D.Instance.Screen2D.Width + Width)/pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
		playTuts = true;
		LevelManager.Instance.wavesRef.DestroyedWave += HandleDestroyedWave;
		btnArrow.Click += HandleClick;
		Hide();
	}

	/// <summary>
	/// Subscribed at step 7. While Index is still 7, any resource change re-shows the panel and
	/// starts a single non-looping wave.
	/// </summary>
	void HandleResourcesChanged (DataStorage.ResourceType type, int val)
	{
		if(Index == 7)
		{
			Debug.Log("in 7");
			playTuts = true;
			Index = 7;
			rootRef.tutorialRef.Active = true;
			btnArrow.Enable = true;
			LevelManager.Instance.wavesRef.Loop = false;
			LevelManager.Instance.wavesRef.StartWave();
		}
		else if(Index > 7)
		{
			// Past step 7, nothing happens until the advance button reports enough resources; then
			// the handler unsubscribes and jumps to message 11.
			if(!rootRef.advanceBtnRef.CheckResources()){return;}
			DataStorage.Instance.ResourcesChanged -= HandleResourcesChanged;
			rootRef.advanceBtnRef.ShowIndicator();
			playTuts = true;
			Index = 11;
			if(rootRef.tutorialRef.Active)
			{
				HandleClick(btnArrow);
			}
			else
			{
				rootRef.tutorialRef.Active = true;
			}
		}
	}
		
	/// <summary>
	/// Picks the first message per bastion: 0 for bastion 1, 13 for 2, 16 for 3, 19 for 4. It also
	/// limits the tower bar to 1, 2, 3 or 4 types. The checks run only when Index is still 0, so
	/// re-enabling mid-tutorial keeps the current step.
	/// </summary>
	IEnumerator Init ()
	{
		yield return new WaitForSeconds(0.06f);
		if(DataManager.Instance.Bastion == 1 && Index == 0)
		{
			Index = 0;
			rootRef.menuRef.btnQuit.Enable = false;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[1];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
		}
		if(DataManager.Instance.Bastion == 2 && Index == 0)
		{
			Index = 13;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[2];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
		}
		if(DataManager.Instance.Bastion == 3 && Index == 0)
		{
			Index = 16;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[3];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
		}
		if(DataManager.Instance.Bastion == 4 && Index == 0)
		{
			Index = 19;
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[4];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
			LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
		}
		yield return new WaitForSeconds(0.4f);
		ShowWithMotion();
		// If the tutorial panel is already active the first step is shown now; otherwise it is
		// activated instead.
		if(rootRef.tutorialRef.Active)
		{
			HandleClick(btnArrow);
		}
		else
		{
			rootRef.tutorialRef.Active = true;
		}
	}
	
	void HandleSelectionCell (TDCell cell)
	{
		if(cell == null){return;}
		// Clicking the arrow cell lifts the arrow off screen and stops listening. Any other cell
		// moves to message 10, whose advance sets Index to 11 and starts looping waves.
		if(cell.tag == "CellArrow")
		{
			arrow.GetComponent<Animator>().enabled = false;
			iTween.MoveTo(arrow, iTween.Hash("y", 30f, 
				"time", 0.5f, "easetype", iTween.EaseType.easeInBack));
			DataStorage.Instance.SelectionCell -= HandleSelectionCell;
		}
		else
		{
			playTuts = true;
			Index = 10;
			if(rootRef.tutorialRef.Active)
			{
				HandleClick(btnArrow);
			}
			else
			{
				rootRef.tutorialRef.Active = true;
			}
			// Removing before adding keeps HandleSelectionTower2 subscribed exactly once, even if
			// this branch runs repeatedly.
			try
			{
				DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
			}
			catch{}
			DataStorage.Instance.SelectionTower += HandleSelectionTower2;
		}
	}
	
	/// <summary>
	/// The first tower built jumps to message 3. The advance then moves Index to 4, which
	/// re-enables the button and starts one non-looping wave.
	/// </summary>
	void HandleSelectionTower1(TDTower tower)
	{
		if(tower == null){return;}
		playTuts = true;
		Index = 3;
		if(rootRef.tutorialRef.Active)
		{
			HandleClick(btnArrow);
		}
		else
		{
			rootRef.tutorialRef.Active = true;
		}
		DataStorage.Instance.SelectionTower -= HandleSelectionTower1;
	}
	
	/// <summary>
	/// Once a second tower is chosen the level switches to looping waves and the cell and tower
	/// tutorials stop listening.
	/// </summary>
	void HandleSelectionTower2(TDTower tower)
	{
		if(tower == null){return;}
		LevelManager.Instance.wavesRef.Loop = true;
		LevelManager.Instance.wavesRef.StartWave();
		DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
		DataStorage.Instance.SelectionCell -= HandleSelectionCell;
	}
	
	
	void HandleDestroyedWave (TDWave _wave)
	{
		if(DataManager.Instance.Bastion == 1)
		{
			// Bastion 1 wave 1 shows message 5. Wave 2 shows message 9, unlocks the Ice tower and
			// re-enables every cell collider disabled at step 1.
			switch (_wave.index)
			{
			case 1:
				playTuts = true;
				Index = 5;
				if(rootRef.tutorialRef.Active)
				{
					HandleClick(btnArrow);
				}
				else
				{
					rootRef.tutorialRef.Active = true;
				}
				break;
			case 2:
				playTuts = true;
				Index = 9;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[2];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				DataStorage.Instance.SelectionCell += HandleSelectionCell;
				if(rootRef.tutorialRef.Active)
				{
					HandleClick(btnArrow);
				}
				else
				{
					rootRef.tutorialRef.Active = true;
				}
				foreach(Transform _cell in platform)
				{
					if(_cell.name.Contains("cell"))
					{
						_cell.GetComponent<BoxCollider>().enabled = true;
					}
				}
				break;
			}
		}
		else if(DataManager.Instance.Bastion == 2)
		{
			// For bastions 2 and 3, the end of wave 2 unlocks one more tower type and advances
			// from the current Index.
			switch (_wave.index)
			{
			case 2:
				playTuts = true;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[3];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
				if(rootRef.tutorialRef.Active)
				{
					HandleClick(btnArrow);
				}
				else
				{
					rootRef.tutorialRef.Active = true;
				}
				break;
			}
		}
		else if(DataManager.Instance.Bastion == 3)
		{
			switch (_wave.index)
			{
			case 2:
				playTuts = true;
				LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[4];
				LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
				LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
				LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
				LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
				if(rootRef.tutorialRef.Active)
				{
					HandleClick(btnArrow);
				}
				else
				{
					rootRef.tutorialRef.Active = true;
				}
				break;
			}
		}
	}

	void HandleClick (Button2D btn)
	{
		// The panel slides away, without advancing, once Index passes the bastion's last step (12
		// for bastion 1, 18 for bastions 2 and 3) or while playTuts is false; bastion 4 has no
		// such bound.
		if((DataManager.Instance.Bastion == 1 && Index > 12) || (DataManager.Instance.Bastion == 2 && Index > 18) || (DataManager.Instance.Bastion == 3 && Index > 18) || (!playTuts))
		{
			HideWithMotion();
			return;
		}
		SoundStorage.Instance.PlayMobile("pick_up", btn.gameObject, SoundStorage.SoundType.Effect);
		StartCoroutine("Next");
	}


	IEnumerator Next()
	{
		// Index has already been incremented by SetTextByIndex when the checks below run. Example:
		// Index 0 shows message 0, becomes 1 and runs the arrow setup.
		if(playTuts)
		{ 
			SetTextByIndex();
		}
		if(Index == 1)
		{
			// Step 1 shows the arrow high above the board and disables every child of the platform
			// whose name contains "cell". This keeps the player from building until step 3 opens
			// the arrow cell.
			cell = GameObject.FindWithTag("CellArrow").GetComponent<TDCell>();
			arrow.SetActive(true);
			arrow.GetComponent<Animator>().enabled = false;
			arrow.transform.position = new Vector3(arrow.transform.position.x, 30f, arrow.transform.position.z);
			DataStorage.Instance.SelectionCell += HandleSelectionCell;
			DataStorage.Instance.SelectionTower += HandleSelectionTower1;
			platform = GameObject.FindWithTag("Platform").transform;
			foreach(Transform _cell in platform)
			{
				if(_cell.name.Contains("cell"))
				{
					_cell.GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		else if(Index == 3)
		{		
			// Step 3 pauses the tutorial: the button is disabled, and the arrow drops onto the
			// cell; its bob animation restarts after the 0.5 second tween.
			btnArrow.Enable = false;
			playTuts = false;
			cell.GetComponent<BoxCollider>().enabled = true;
			iTween.MoveTo(arrow, iTween.Hash("y", 0.2f, 
				"time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.5f);
			arrow.GetComponent<Animator>().enabled = true;
		}
		else if(Index == 4)
		{
			btnArrow.Enable = true;
			LevelManager.Instance.wavesRef.Loop = false;
			LevelManager.Instance.wavesRef.StartWave();
		}
		else if(Index == 5)
		{
			playTuts = false;
		}
		else if(Index == 7)
		{
			// Step 7 unlocks the town buildings and waits for a resource change instead of a
			// button press.
			btnArrow.Enable = false;
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.townBaseRef.TownHall.ShowIndicator();
			LevelManager.Instance.townBaseRef.StoneMine.ShowIndicator();
			LevelManager.Instance.townBaseRef.LumberMill.ShowIndicator();
			DataStorage.Instance.ResourcesChanged += HandleResourcesChanged;
			playTuts = false;
		}
		else if(Index == 9)
		{
			playTuts = false;
		}
		else if(Index == 11)
		{
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
		else if(Index == 14)
		{
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
		else if(Index == 16)
		{
			playTuts = false;
		}
		// Starts a new if chain, so this check runs after the chain above has finished.
		if(Index == 17)
		{
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
		else if(Index == 22)
		{
			// Step 22, reached in bastion 4 after messages 19, 20 and 21, unlocks all six tower
			// types and starts looping waves.
			LevelManager.Instance.suiRootRef.towersRef.types = new DataStorage.TowerType[6];
			LevelManager.Instance.suiRootRef.towersRef.types[0] = DataStorage.TowerType.Arrow;
			LevelManager.Instance.suiRootRef.towersRef.types[1] = DataStorage.TowerType.Ice;
			LevelManager.Instance.suiRootRef.towersRef.types[2] = DataStorage.TowerType.Water;
			LevelManager.Instance.suiRootRef.towersRef.types[3] = DataStorage.TowerType.Fire;
			LevelManager.Instance.suiRootRef.towersRef.types[4] = DataStorage.TowerType.Sige;
			LevelManager.Instance.suiRootRef.towersRef.types[5] = DataStorage.TowerType.Air;
			LevelManager.Instance.townBaseRef.Enable = true;
			LevelManager.Instance.wavesRef.Loop = true;
			LevelManager.Instance.wavesRef.StartWave();
			playTuts = false;
		}
	}
	
	void SetTextByIndex ()
	{
		// While paused, no text is shown and Index is not incremented, so the same step is retried
		// on the next advance.
		if(LevelManager.Instance.isPaused){return;}
		txt.Blink(Color.grey);
		iTween.PunchPosition(txt.gameObject, iTween.Hash("x", 0.25f,
			"time", 0.25f, "islocal", true));
		string _txt = Messages.Instance.tutsTxts[Index];
		// The x@Gx, x@Rx and x@Wx tokens become the gold, rock and wood amounts of the next
		// level's resource entry.
		if(_txt.Contains("x@Gx"))
		{
			_txt = _txt.Replace("x@Gx", DataStorage.Instance.NextLevel.resource.gold.ToString());
		}
		if(_txt.Contains("x@Rx"))
		{
			_txt = _txt.Replace("x@Rx", DataStorage.Instance.NextLevel.resource.rock.ToString());
		}
		if(_txt.Contains("x@Wx"))
		{
			_txt = _txt.Replace("x@Wx", DataStorage.Instance.NextLevel.resource.wood.ToString());
		}
		txt.Text = _txt;
		// The voice clip name uses Index before the increment, so message n plays "umal_n".
		SoundStorage.Instance.PlayMobile("umal_" + Index, gameObject, SoundStorage.SoundType.Voice);
		Index ++;
	}
	
	public void DestroyArrow()
	{
		if(GameObject.FindWithTag("Arrow") != null)
		{
			// FindWithTag only returns active objects, so this has no effect once the arrow is
			// already hidden.
			arrow = GameObject.FindWithTag("Arrow");
			arrow.SetActive(false);
		}
	}
	
	void OnDestroy()
	{
		// Any exception is swallowed; removals after the failing one are then skipped.
		try
		{
			btnArrow.Click -= HandleClick;
			LevelManager.Instance.wavesRef.DestroyedWave -= HandleDestroyedWave;
			DataStorage.Instance.SelectionCell -= HandleSelectionCell;
			DataStorage.Instance.SelectionTower -= HandleSelectionTower1;
			DataStorage.Instance.SelectionTower -= HandleSelectionTower2;
			DataStorage.Instance.ResourcesChanged -= HandleResourcesChanged;
		}
		catch{}
	}
}
