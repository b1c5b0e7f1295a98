/*
 * Holds player settings and progress in one shared, lazily created instance and mirrors them to a
 * "settings" save file. Reading SelectedLanguage runs CreateSaveFile, which either loads the file
 * through GetSavedDate or, on any exception, writes a new file from the current fields. Loading
 * goes through the public setters, so it also pushes volume to tagged audio objects, raises
 * ChangeVolume, applies graphics quality and finally rewrites every value through the language
 * setter.
 */
using UnityEngine;


public class DataManager{

    // Instance de la classe serv de singleton.
    private static DataManager instance;
    /// <summary>
    /// Set by CreateSaveFile; SaveDataToExtern and GetSavedDate use it, so CreateSaveFile must have
    /// run before them or the field is null.
    /// </summary>
    private SaveFile fileSettingsSave;

    /// <summary>
    /// Raised by the VolumeMobile setter after the tagged audio sources are updated, with
    /// VolumeType.Mobile as the type.
    /// </summary>
    public event changeVolume ChangeVolume;
    public delegate void changeVolume(float _volume, VolumeType _type);

    public enum InAppPurchase {
        Enable, Disable
    }
		
    public enum VolumeType {
        Music, Effect, Voice, Mobile
    }

		public enum Platform {
		Android, iOS, OSX, WIN
	}

    // Type de langage.
    public enum Language {
			RO, EN, IT, FR, SP, GR, HUN, CZ, None
    }
    /// <summary>
    /// Nothing in this class assigns it, so it keeps the enum's zero value, Android, which
    /// SetQuality switches on.
    /// </summary>
    private Platform _platformType;

    #region Variable
    int _topBastion = 1;

    int _indexSeason;
    int _indexLevel;

    int _quality;

    bool _isPurchase;

    // Volume.
    float _volumeMobile = 1f;

    // Langage main.
    Language _selectedLanguage = Language.None;

    #endregion

    #region Property

    public static DataManager Instance {
        get{
            // Si l'instance n'existe pas, l'instance est crёe.
            if (instance == null) {
                instance = new DataManager();
            }
            return instance;
        }
    }

    public bool IsPurchase {
        get {
            return _isPurchase;
        }

        set {
            _isPurchase = value;
        }
    }

    public Platform PlatformType {
        get {
            return _platformType;
        }
    }

    public int Season {
        get {
            return _indexSeason;
        }

        set {
            _indexSeason = value;
        }
    }

    public int Level {
        get {
            return _indexLevel;
        }

        set {
            _indexLevel = value;
        }
    }

    public int Bastion {
        get {
            // Five levels per season with a zero-based level: season 2, level 3 gives 2*5 + (3+1)
            // = 14.
            return (_indexSeason * 5) + (_indexLevel + 1);
        }
    }

    public int TopBastion {
        get {
            return _topBastion;
        }

        set {
            // Keeps the highest value seen: with 7 stored, 5 is ignored and 9 is stored, so a
            // lower value loaded from the file cannot lower it either.
            if (value > _topBastion) {
                _topBastion = value;
            }
        }
    }

		// Gestion du son.   

    public float VolumeMobile {
        get {
            return _volumeMobile;
        }

        set {
			// Only objects active and tagged AudioMobile when the value is set receive it.
			foreach (GameObject audioObj in GameObject.FindGameObjectsWithTag("AudioMobile")){
				if (audioObj.audio != null) {
					audioObj.audio.volume = value;
				}
			}
           _volumeMobile = value;

            if (ChangeVolume != null) {
                ChangeVolume(value, VolumeType.Mobile);
            }
        }
    }

    public int Quality {
        get {
            return _quality;
        }

        set {
            _quality = value;
            SetQuality();
        }
    }

    public int Score {
        get {
            return TDCreep.deadCreepCount;
        }
    }

    public bool ShowTutorial {
        get {
            // The key's presence marks the tutorial as seen; setting true deletes it, false stores
            // it.
            return !PlayerPrefs.HasKey("Lumnia");
        }
        set {
            if (value) {
                PlayerPrefs.DeleteKey("Lumnia");
            } else {
                PlayerPrefs.SetInt("Lumnia", 1);
            }
        }
    }

        // Gestion du langage.
    public Language SelectedLanguage {

        get {

            // Every read reopens or recreates the file and reloads all values through their
            // setters, so reading the language changes volume, quality and the file.
            CreateSaveFile();

            return _selectedLanguage;
        }

        set {
            _selectedLanguage = value;

            // Writes every field, not just the language.
            SaveDataToExtern();
        }
    }

    #endregion
    
    public void CreateSaveFile() {
        // An exception while opening or while reading any value in GetSavedDate lands in the
        // catch, which then writes whatever the fields hold at that moment, including values
        // already loaded.
        try{
            fileSettingsSave = new SaveFile("settings", false);

            GetSavedDate();

        } catch {
            // Seeded with addFlag under the same keys that SaveDataToExtern later updates with
            // setFlag.
            fileSettingsSave = new SaveFile("settings", true);

            fileSettingsSave.addFlag("volume", _volumeMobile);
            fileSettingsSave.addFlag("quality", _quality);


          fileSettingsSave.addFlag("topBastion", _topBastion);

            fileSettingsSave.addFlag("language", _selectedLanguage.ToString());
            fileSettingsSave.addFlag("purchase", _isPurchase);

            fileSettingsSave.write();
        }
    }

    public void GetSavedDate() {
        // Each value goes through its setter: volume reaches audio objects and listeners, quality
        // calls SetQuality, and TopBastion can only rise.
        VolumeMobile = fileSettingsSave.getValueAsFloat("volume");
        Quality = fileSettingsSave.getValueAsInt("quality");


        TopBastion = fileSettingsSave.getValueAsInt("topBastion");

        // Read before the language, whose setter writes every value back to the file.
        IsPurchase = fileSettingsSave.getValueAsBoolean("purchase");
        // This setter calls SaveDataToExtern, so each load rewrites the file.
        SelectedLanguage = GetLanguageByTxt(fileSettingsSave.getValueAsText("language"));

    }

    public void SaveDataToExtern() {

        fileSettingsSave.setFlag("volume", _volumeMobile);
        fileSettingsSave.setFlag("quality", _quality);

        fileSettingsSave.setFlag("topBastion", _topBastion);

        fileSettingsSave.setFlag("language", _selectedLanguage.ToString());
        fileSettingsSave.setFlag("purchase", _isPurchase);

        fileSettingsSave.write();

    }

    /// <summary>
    /// Compares case-sensitively with the enum names: "FR" gives FR, while "fr" or any unlisted
    /// text gives None.
    /// </summary>
    Language GetLanguageByTxt(string str) {
        if (str == Language.RO.ToString()) {
            return Language.RO;
        }
        if (str == Language.EN.ToString()) {
            return Language.EN;
        }
        if (str == Language.IT.ToString()) {
            return Language.IT;
        }

        if (str == Language.FR.ToString()) {
            return Language.FR;
        }
        if (str == Language.SP.ToString()) {
            return Language.SP;
        }
        if (str == Language.GR.ToString()) {
            return Language.GR;
        }
        if (str == Language.HUN.ToString()) {
            return Language.HUN;
        }
        if (str == Language.CZ.ToString()) {
            return Language.CZ;
        }

        return Language.None;
    }

    public void SetQuality() {

        // Returns when Unity already runs at this level, so the camera settings below are not
        // applied again.
        if (QualitySettings.GetQualityLevel() == _quality) {
            return;
        }
        // Only the WIN branch changes anything; other platforms leave quality untouched.
        switch (_platformType) {
			case Platform.Android:{
				
			}break;

			case Platform.iOS:{
				
			} break;

            case Platform.OSX:{
				
			}break;
			
			case Platform.WIN:{

	            QualitySettings.SetQualityLevel(_quality, true);

		        // Levels 0 and 1 use vertex-lit without fog (MSAA 0, 2), 2 and 3 forward with fog
		        // (MSAA 2, 4), 4 and 5 deferred with FXAA3 (MSAA 4, 8); other values only set
		        // Unity's level. Each case needs Camera.main with an AntialiasingAsPostEffect
		        // component.
		        switch (_quality) {
							case 0:{
																
												RenderSettings.fog = false;
												Camera.main.renderingPath = RenderingPath.VertexLit;

											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.Old;

												QualitySettings.antiAliasing = 0;

								} break;

							case 1:{

												RenderSettings.fog = false;
												Camera.main.renderingPath = RenderingPath.VertexLit;
											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.Old;

												QualitySettings.antiAliasing = 2;

								} break;
			case 2:{
												
												RenderSettings.fog = true;

												Camera.main.renderingPath = RenderingPath.Forward;
											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.Old;
												
												QualitySettings.antiAliasing = 2;
								} break;

			case 3:{
							
                QualitySettings.antiAliasing = 4;
												
												RenderSettings.fog = true;

												Camera.main.renderingPath = RenderingPath.Forward;
											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.Old;
								} break;

			case 4:{

												RenderSettings.fog = true;

												Camera.main.renderingPath = RenderingPath.DeferredLighting;
											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.FXAA3;
												
						                        QualitySettings.antiAliasing = 4;
								} break;

						case 5:{

							                    QualitySettings.antiAliasing = 8;
												
												RenderSettings.fog = true;

												Camera.main.renderingPath = RenderingPath.DeferredLighting;
											((AntialiasingAsPostEffect)Camera.main.gameObject.GetComponent("AntialiasingAsPostEffect")).mode = AAMode.FXAA3;
								} break;
				}

			} break;

        }
    }
}
