/*
 * A town building that produces a resource in repeating cycles and can be upgraded once. After a
 * short startup delay, Start binds the building data for its type and starts a cycle. Update fills
 * the time bar and accumulates cAmount over regenerateDelay, then lifts the icon, and Add credits
 * the rounded amount to DataStorage before Reset starts the next cycle. Clicking selects the
 * building and ends the current cycle early. Upgrade switches Update into an upgrade phase timed
 * by upgradeDelay, during which generating is paused.
 */
using UnityEngine;
using System.Collections;

public class TDBuilding : MonoBehaviour {
	public TDTownBase townBaseRef;
	public DataStorage.TownBuilding type;
	public DataStorage.ResourceType typeResource;
	public SpriteRenderer sResourceIcon, sTimeBar;
	public Sprite[] resourceIcons;
	public Color[] timeBarColors;
	public GameObject hightlight;
	public ParticleSystem upgradeEffect;
	public DataStorage.Building building;
	public IndicatorAnim indicator;

	private bool _isUpgrading;
	private int _upgradeLevel;
	private float cAmount;
	private bool isGenerating;
	private bool pendingAdd;

	/// <summary>
	/// Start time of the current cycle or upgrade, set by Reset and by Upgrade.
	/// </summary>
	public float cTime {get; set;}
	public bool Visible {
		get {return gameObject.activeSelf;}
		set {gameObject.SetActive(value);}
	}
	
	public bool CanUpgrade {
		get {
			// Only level 0 or below can upgrade, so a single Upgrade call ends eligibility.
			if(_upgradeLevel < 1) return true;
			return false;
			}
	}
	
	public bool Select {
		get {return hightlight.activeSelf;}
		set {hightlight.SetActive(value);}
	}
	
	public bool IsUpgrading {
		get {return _isUpgrading;}
		// Setting true also stops generating and highlights the building; setting false resumes
		// generating and clears the highlight.
		set {
			_isUpgrading = value;
			isGenerating = !value;
			Select = value;
		}
	}
	
	public int UpgradeLevel {
		get {return _upgradeLevel;}
		set {_upgradeLevel = value;}
	}
	
	public bool Enable{
		get {return collider.enabled;}
		set {
			collider.enabled = value;
			if(!value) Select = false;
		}
	}
	
	void Awake() {
		// The collider stays off until Start has bound the building data, so clicks cannot land
		// before then.
		Enable = false;
	}

	protected IEnumerator Start () {
		Select = false;
		// The numeric value of type indexes both arrays, so each needs an entry for every
		// TownBuilding value in use.
		sResourceIcon.sprite = resourceIcons[(int)type];
		sTimeBar.color = timeBarColors[(int)type];
		
		yield return new WaitForSeconds(0.1f); //czekam na poprawne wczytanie zmiennych z db do DataStorage.cs
		if(type == DataStorage.TownBuilding.TownHall) {building = DataStorage.Instance.TownHall;}
		else if(type == DataStorage.TownBuilding.StoneMine) {building = DataStorage.Instance.StoneMine;}
		else if(type == DataStorage.TownBuilding.LumberMill) {building= DataStorage.Instance.LumberMill;}
		Reset();
		isGenerating = true;
		Enable = true;
	}

	protected void Update () {
		if(_isUpgrading) {
			// The bar grows by 1/upgradeDelay per second and reaches full width when the upgrade
			// ends.
			if(cTime + building.upgradeDelay >= Time.time) {
				if(sTimeBar.transform.localScale.x <= 1) sTimeBar.transform.localScale = new Vector3(sTimeBar.transform.localScale.x + 1f / building.upgradeDelay * Time.deltaTime, 1, 1);
			} else {
				_isUpgrading = false;
				isGenerating = true;
				Enable = true;
				Reset();
			}
			
			sResourceIcon.transform.localPosition = Vector3.Lerp(sResourceIcon.transform.localPosition,new Vector3(sResourceIcon.transform.localPosition.x, 10f, sResourceIcon.transform.localPosition.z),0.15f);
			// pendingAdd, set in Upgrade, lets the amount gathered before the upgrade be added only
			// once.
			if(Mathf.RoundToInt(sResourceIcon.transform.localPosition.y) == 10 && pendingAdd) {
				pendingAdd = false;
				Add();
				Reset();
			}
		}
		
		// During an upgrade Enable is false, so the generating logic below is skipped.
		if(!Enable) return;
		if(isGenerating) {
			if(cTime + building.regenerateDelay >= Time.time) {
				if(sTimeBar.transform.localScale.x <= 1) sTimeBar.transform.localScale = new Vector3(sTimeBar.transform.localScale.x + 1f / building.regenerateDelay * Time.deltaTime, 1, 1);
				// The rate is amountOfResource per regenerateDelay: with 10 over 5 s it gains 2
				// per second and reaches 10 by the end of the cycle.
				cAmount += building.amountOfResource / building.regenerateDelay * Time.deltaTime;
				sResourceIcon.color = Color.Lerp(sResourceIcon.color,new Color(1f,1f,1f,1f),0.1f);
				sResourceIcon.transform.localEulerAngles = Vector3.Lerp(sResourceIcon.transform.localEulerAngles,Vector3.zero,0.15f);
				sResourceIcon.transform.localPosition = Vector3.Lerp(sResourceIcon.transform.localPosition,new Vector3(0f,0.6f,0f),0.15f);
			} else isGenerating = false;
		} else {
			// Reached when the cycle expires or a click has stopped it. The icon rises, and once
			// it is at y 10 the accumulated amount is credited, so a click collects only a partial
			// amount.
			sResourceIcon.transform.localPosition = Vector3.Lerp(sResourceIcon.transform.localPosition,new Vector3(sResourceIcon.transform.localPosition.x, 10f, sResourceIcon.transform.localPosition.z),0.15f);
			if(Mathf.RoundToInt(sResourceIcon.transform.localPosition.y) == 10) {
				Add();
				Reset();
				isGenerating = true;
			}
		}
	}

	public void Reset () {
		cAmount = 0;
		cTime = Time.time;
		sTimeBar.transform.localScale = new Vector3(0, 1, 1);
		sResourceIcon.transform.position = transform.position;
		sResourceIcon.transform.eulerAngles = Vector3.zero;
		// The icon is made transparent here; the generating branch fades it back in by lerping
		// toward opaque each frame.
		sResourceIcon.color = new Color(1f,1f,1f,0f);
	}
	

	private void Add () {
		// Rounds to the nearest whole number; a ResourceType other than the three listed adds
		// nothing.
		if(typeResource == DataStorage.ResourceType.Gold) DataStorage.Instance.Gold +=  Mathf.RoundToInt(cAmount);
		else if(typeResource == DataStorage.ResourceType.Rock) DataStorage.Instance.Rock +=  Mathf.RoundToInt(cAmount);
		else if(typeResource == DataStorage.ResourceType.Wood) DataStorage.Instance.Wood +=  Mathf.RoundToInt(cAmount);
	}

	protected void OnMouseDown () {		
		Select = !Select;
		// Ends the cycle early so the next Update collects whatever has built up.
		isGenerating = false;
		SoundStorage.Instance.PlayMobile("pick_up_wood",gameObject,SoundStorage.SoundType.Effect,false);
		DataStorage.Instance.SelectedBuilding = this;
		HideIndicator();
	}

	public void Upgrade () {
		ParticleSystem eff = Instantiate( upgradeEffect, hightlight.transform.position, Quaternion.Euler(new Vector3(90f, 0 , 0))) as ParticleSystem;
		eff.transform.localScale = new Vector3(hightlight.transform.localScale.x/2, hightlight.transform.localScale.z/2,0.1f);
		Enable = false;
		cTime = Time.time;
		_upgradeLevel++;
		// The yield the workshop offered (amountOfResourceUpgrade) becomes the building's own.
		building.amountOfResource = building.amountOfResourceUpgrade;
		pendingAdd = true;
		// Set last, because Enable = false just cleared the selection, and the IsUpgrading setter
		// stops generating and reselects the building.
		IsUpgrading = true;
	}
	
	public void ShowIndicator() {
		if(indicator != null) indicator.Show = true;
	}
	public void HideIndicator() {
		if(indicator != null) indicator.Show = false;
	}
}
